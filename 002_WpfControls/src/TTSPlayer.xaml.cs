/*
 * Speaks document text page by page for a host that answers requests raised through
 * WPFControlEvent. Pressing play from Ready raises "getTextTTS", the host replies by calling
 * SetText, and each utterance that finishes without being cancelled raises "goNextTTS" and then
 * "getTextTTS", so reading moves through the pages on its own. Navigation, rate and voice changes
 * cancel current speech and ask for text again only if speech was playing. The sentinel "__EOF"
 * passed to SetText stops the loop through _isFinished. The volume slider and mute toggle drive
 * the system master volume through AudioHelper, with _prevVolume restoring the level after an
 * unmute.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Speech.Synthesis;
using System.Collections.ObjectModel;
using WpfControls.Helpers;

namespace WpfControls
{
    /// <summary>
    /// TTSPlayer.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class TTSPlayer : Grid
    {

        /// <summary>
        /// Each raised args carries a Name the host tells requests apart by, plus an optional
        /// string Value.
        /// </summary>
        public event EventHandler<WPFControlEventArgs> WPFControlEvent;

        protected virtual void FireWPFControlEvent(WPFControlEventArgs args)
        {
            WPFControlEvent?.Invoke(this, args);
        }

        /// <summary>
        /// One synthesizer for the control's lifetime; Grid_Unloaded disposes it.
        /// </summary>
        SpeechSynthesizer _synth = new SpeechSynthesizer();
        public TTSPlayer()
        {
            InitializeComponent();
            // SpeakCompleted is the handler that drives automatic page advance.
            _synth.SpeakCompleted += new EventHandler<SpeakCompletedEventArgs>(synth_SpeakCompleted);
            _synth.SpeakProgress += new EventHandler<SpeakProgressEventArgs>(_synth_SpeakProgress);
            _synth.StateChanged += new EventHandler<StateChangedEventArgs>(_synth_StateChanged);
            // DocumentInfo's event is static, so its delegate keeps this control referenced until
            // Grid_Unloaded detaches it.
            DocumentInfo.PelnoVanDocumentEvent += new EventHandler<WPFControlEventArgs>(DocumentInfo_PelnoVanDocumentEvent);
        }

        private void Grid_Initialized(object sender, EventArgs e)
        {
            WPFControlEventArgs args = new WPFControlEventArgs("openedTTS");
            FireWPFControlEvent(args);

            {
                // _prevVolume starts at the current system level, so an unmute before any slider
                // move restores it.
                int vol = (int)AudioHelper.GetMasterVolume();
                this.tbeVolume.Value = vol;
                this.tbVolume.Text = vol.ToString();
                _prevVolume = vol;
            }
            {
                // Maximum is set before Value, so CurPage is assigned against the document's page
                // range of 1 to NumPages.
                tbeProgress.Maximum = DocumentInfo.NumPages;
                tbeProgress.Minimum = 1;
                tbeProgress.Value = DocumentInfo.CurPage;
            }
        }

        private void Grid_Unloaded(object sender, RoutedEventArgs e)
        {
            WPFControlEventArgs args = new WPFControlEventArgs("finishTTS");
            FireWPFControlEvent(args);

            // Cancelling raises SpeakCompleted with Cancelled set, which synth_SpeakCompleted
            // ignores, so closing does not move to the next page. Paused speech is resumed first
            // so that the cancel clears the queue.
            if (_synth.State == SynthesizerState.Paused)
                _synth.Resume();
            _synth.SpeakAsyncCancelAll();
            _synth.SpeakCompleted -= new EventHandler<SpeakCompletedEventArgs>(synth_SpeakCompleted);
            DocumentInfo.PelnoVanDocumentEvent -= new EventHandler<WPFControlEventArgs>(DocumentInfo_PelnoVanDocumentEvent);
            _synth.Dispose();
        }

        private void DocumentInfo_PelnoVanDocumentEvent(object sender, WPFControlEventArgs e)
        {
            // Keeps the progress slider in step with page changes made outside this control.
            if (e.Name == "CurPageChanged")
            {
                tbeProgress.Value = DocumentInfo.CurPage;
            }
        }

        private void synth_SpeakCompleted(object sender, SpeakCompletedEventArgs e)
        {
            // Cancelled completions come from the SpeakAsyncCancelAll calls in navigation, rate,
            // voice, SetText and unload, so only a natural finish advances the page.
            if (!e.Cancelled)
            {
                // The order matters: "goNextTTS" moves the host to the next page before
                // "getTextTTS" asks for its text. The Value "SpeakCompleted" marks the advance as
                // automatic, unlike the one raised by btn_Click, which sets no Value.
                WPFControlEventArgs args = new WPFControlEventArgs("goNextTTS");
                args.Value = "SpeakCompleted";
                FireWPFControlEvent(args);
                args = new WPFControlEventArgs("getTextTTS");
                FireWPFControlEvent(args);
            }
        }

        int _prevVolume = 0;
        /// <summary>
        /// Set when SetText receives "__EOF"; while true, ordinary text is dropped until play
        /// starts again from Ready.
        /// </summary>
        bool _isFinished = false;

        private void _synth_SpeakProgress(object sender, SpeakProgressEventArgs e)
        {

        }

        private void _synth_StateChanged(object sender, StateChangedEventArgs e)
        {

        }

        private void btn_Click(object sender, RoutedEventArgs e)
        {
            // Captured before the cancel below, so the check at the end reflects whether speech
            // was playing when the button was pressed.
            SynthesizerState curState = _synth.State;

            Button btn = sender as Button;
            if (btn != null)
            {
                if (_synth.State == SynthesizerState.Paused)
                    _synth.Resume();
                _synth.SpeakAsyncCancelAll();
                string name = "";
                // An unrecognised button leaves name empty, so nothing is raised, although speech
                // has already been cancelled.
                if (btn.Name == "btnPrevTTS")
                    name = "goPrevTTS";
                else if (btn.Name == "btnNextTTS")
                    name = "goNextTTS";
                else if (btn.Name == "btnCurPageTTS")
                    name = "playCurPageTTS";
                else if (btn.Name == "btnClose")
                {
                    name = "finishTTS";
                    if (_synth.State == SynthesizerState.Paused)
                        _synth.Resume();
                    _synth.SpeakAsyncCancelAll();
                }
                if (!String.IsNullOrEmpty(name))
                {
                    WPFControlEventArgs args = new WPFControlEventArgs(name);
                    FireWPFControlEvent(args);
                    // New text is requested only if speech was playing. For example, when paused,
                    // "goNextTTS" is raised but nothing plays afterwards.
                    if (curState == SynthesizerState.Speaking)
                    {
                        args = new WPFControlEventArgs("getTextTTS");
                        FireWPFControlEvent(args);
                    }
                }
            }
        }

        private void btnPlayTTS_Click(object sender, RoutedEventArgs e)
        {
            SynthesizerState curState = _synth.State;


            // IsChecked is nullable, and a null state matches neither branch.
            if (btnPlayTTS.IsChecked == true)
            {
                // From Ready, playback starts indirectly: the host answers "getTextTTS" by calling
                // SetText. Clearing _isFinished here is the only way to leave the "__EOF" state.
                if (curState == SynthesizerState.Ready)
                {
                    _isFinished = false;
                    WPFControlEventArgs args = new WPFControlEventArgs("getTextTTS");
                    FireWPFControlEvent(args);
                }
                else if (curState == SynthesizerState.Paused)
                    _synth.Resume();
            }
            else if (btnPlayTTS.IsChecked == false)
            {
                // Unchecking while Ready or already paused does nothing to the synthesizer.
                if (curState == SynthesizerState.Speaking)
                    _synth.Pause();
            }

            if (btnPlayTTS.IsChecked == true)
                btnPlayTTS.ToolTip = "일시정지";
            else if (btnPlayTTS.IsChecked == false)
                btnPlayTTS.ToolTip = "재생";
        }

        private void btnVolume_Click(object sender, RoutedEventArgs e)
        {
            if (btnVolume.IsChecked == true)
            {
                AudioHelper.SetMasterVolumeMute(true);
            }
            else if (btnVolume.IsChecked == false)
            {
                // Unmuting re-applies the last non-zero level kept by tbeVolume_EditValueChanged
                // rather than whatever the system held while muted.
                AudioHelper.SetMasterVolumeMute(false);
                AudioHelper.SetMasterVolume(_prevVolume);
                this.tbeVolume.Value = _prevVolume;
            }

            if (btnVolume.IsChecked == true)
                btnVolume.ToolTip = "음소거 해제";
            else if (btnVolume.IsChecked == false)
                btnVolume.ToolTip = "음소거";
        }

        public void SetText(string text)
        {
            // "__ERROR" and "__SOF" only stop current speech. "__EOF" also unchecks play and sets
            // _isFinished, so any text the host still sends is not spoken.
            if (text == "__ERROR" || text == "__SOF" || text == "__EOF")
            {
                if (_synth.State == SynthesizerState.Paused)
                    _synth.Resume();
                _synth.SpeakAsyncCancelAll();
                if (text == "__EOF")
                {
                    this.btnPlayTTS.IsChecked = false;
                    this.btnPlayTTS.ToolTip = "재생";
                    _isFinished = true;
                }
            }
            else if (_isFinished)
                return;
            else
            {
                // The prompt uses the selected voice's culture. Its completion fires
                // synth_SpeakCompleted, which requests the next page.
                PromptBuilder pb = new PromptBuilder(_synth.Voice.Culture);
                pb.AppendText(text);
                _synth.SpeakAsync(pb);
            }
        }

        private void btnSetting_Click(object sender, RoutedEventArgs e)
        {
            if (!popupSetting.IsOpen)
                popupSetting.IsOpen = true;
        }

        private void popupSetting_Initialized(object sender, EventArgs e)
        {
            int nVoice = 0;

            // Voices are listed in GetInstalledVoices order, and cbeVoice_SelectedIndexChanged
            // relies on that order to map an index back to a voice.
            cbeVoice.Items.Clear();
            foreach (var voice in _synth.GetInstalledVoices())
            {
                var info = voice.VoiceInfo;
                System.Console.WriteLine(" Name:          " + info.Name);
                System.Console.WriteLine(" Culture:       " + info.Culture);
                System.Console.WriteLine(" Age:           " + info.Age);
                System.Console.WriteLine(" Gender:        " + info.Gender);
                System.Console.WriteLine(" Description:   " + info.Description);
                System.Console.WriteLine(" ID:            " + info.Id);
                DevExpress.Xpf.Editors.ComboBoxEditItem item = new DevExpress.Xpf.Editors.ComboBoxEditItem();
                item.Content = info.Description;
                int nIndex = cbeVoice.Items.Add(item);
                // If no installed voice matches the current one, the first entry stays selected.
                if (_synth.Voice.Id == info.Id)
                    nVoice = nIndex;
            }
            cbeVoice.SelectedIndex = nVoice;

            // Combo indices 0, 2, 3 and 4 match Rate -2, 2, 4 and 6, the same values
            // cbeRate_SelectedIndexChanged assigns. Any other rate shows index 1.
            int rate = _synth.Rate;
            if (rate == -2)
                cbeRate.SelectedIndex = 0;
            else if (rate == 2)
                cbeRate.SelectedIndex = 2;
            else if (rate == 4)
                cbeRate.SelectedIndex = 3;
            else if (rate == 6)
                cbeRate.SelectedIndex = 4;
            else
                cbeRate.SelectedIndex = 1;
        }

        private void tbeVolume_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            int nVal = (int)tbeVolume.Value;
            // Moving the slider always unmutes before applying the level.
            if (AudioHelper.GetMasterVolumeMute())
                AudioHelper.SetMasterVolumeMute(false);
            AudioHelper.SetMasterVolume(nVal);
            tbVolume.Text = nVal.ToString();

            // A value below 1 checks the mute toggle but leaves _prevVolume alone. For example,
            // dragging from 40 to 0 keeps 40, and unmuting restores 40.
            if (nVal < 1)
                btnVolume.IsChecked = true;
            else
            {
                if (btnVolume.IsChecked == true)
                    btnVolume.IsChecked = false;
                _prevVolume = nVal;
            }
        }

        /// <summary>
        /// Speech is cancelled and restarted with fresh text, so the new rate applies from the
        /// start of the re-requested text. For example, label "1.5" sets Rate 4, and a label not
        /// listed sets 0.
        /// </summary>
        private void cbeRate_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            SynthesizerState curState = _synth.State;
            if (curState == SynthesizerState.Paused)
                _synth.Resume();
            _synth.SpeakAsyncCancelAll();
            var item = (DevExpress.Xpf.Editors.ComboBoxEditItem)cbeRate.SelectedItem;
            var val = item.Content.ToString();
            if (val == "0.75")
                _synth.Rate = -2;
            else if (val == "1.25")
                _synth.Rate = 2;
            else if (val == "1.5")
                _synth.Rate = 4;
            else if (val == "2.0")
                _synth.Rate = 6;
            else
                _synth.Rate = 0;

            if (curState == SynthesizerState.Speaking)
            {
                WPFControlEventArgs args = new WPFControlEventArgs("getTextTTS");
                FireWPFControlEvent(args);
            }
        }

        private void cbeVoice_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            SynthesizerState curState = _synth.State;
            if (curState == SynthesizerState.Paused)
                _synth.Resume();
            _synth.SpeakAsyncCancelAll();
            int nIndex = this.cbeVoice.SelectedIndex;
            ReadOnlyCollection<InstalledVoice> voices = _synth.GetInstalledVoices();
            // The count check skips indices past the end of the installed list.
            if (voices.Count > nIndex)
                _synth.SelectVoice(voices[nIndex].VoiceInfo.Name);

            if (curState == SynthesizerState.Speaking)
            {
                WPFControlEventArgs args = new WPFControlEventArgs("getTextTTS");
                FireWPFControlEvent(args);
            }
        }

        private void tbeProgress_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            string name = "PageChanged";
            string val = tbeProgress.Value.ToString();
            WPFControlEventArgs args = new WPFControlEventArgs(name);
            args.Value = val;
            // The page number goes to the host as a string Value under "PageChanged".
            FireWPFControlEvent(args);


            // The label shows the position out of the maximum, for example " 3 / 10 페이지".
            this.tbProgress.Text = " " + tbeProgress.Value.ToString() + " / " + tbeProgress.Maximum.ToString() + " 페이지";
        }

        private void gridSub_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Grid grd = sender as Grid;
            if (grd != null)
            {
                string name = "Child_SizeChanged";
                // Size travels as "width/height", for example "320/48".
                string val = grd.ActualWidth.ToString() + "/" + grd.ActualHeight.ToString();
                WPFControlEventArgs args = new WPFControlEventArgs(name);
                args.Value = val;
                FireWPFControlEvent(args);
            }
        }
    }

}
