/*
 * Turns toolbar clicks, keys and search text into named WPFControlEvent notifications for a host,
 * using each button's Name as the event name. Two static event sources shape the buttons: login
 * info enables or disables the feature controls, and document permissions toggle print visibility
 * and swap the encrypt button's style. A host that captures keys itself can forward Windows Forms
 * key codes to TransferKeyMessage to drive the search box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using WpfControls.Helpers;

namespace WpfControls
{
    /// <summary>
    /// TopToolbar.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class TopToolbar : Grid
    {
        public event EventHandler<WPFControlEventArgs> WPFControlEvent;

        public TopToolbar()
        {
            InitializeComponent();

            LoginInfo.PelnoVanLoginEvent += new EventHandler<WPFControlEventArgs>(LoginInfoUpdated);
            // Login state drives IsEnabled, while permissions drive print Visibility and the
            // encrypt style; the two are set independently.
            Permissions.PermissionEvent += new EventHandler<WPFControlEventArgs>(PermissionsChanged);
        }

        protected virtual void FireWPFControlEvent(WPFControlEventArgs args)
        {
            WPFControlEvent?.Invoke(this, args);
        }

        private void LoginInfoUpdated(object sender, WPFControlEventArgs e)
        {
            // Any Value other than "subscribe" disables every listed control, including search,
            // print, undo and redo.
            bool isSubscribed = e.Value == "subscribe";
            btnEncryptPDF.IsEnabled = isSubscribed;
            btnSetRedact.IsEnabled = isSubscribed;
            btnSetWatermark.IsEnabled = isSubscribed;
            btnSetHeaderFooter.IsEnabled = isSubscribed;
            btnConvertPDF.IsEnabled = isSubscribed;
            btnMergePDF.IsEnabled = isSubscribed;
            btnDiffPDF.IsEnabled = isSubscribed;
            textSearch.IsEnabled = isSubscribed;
            btnFullScreen.IsEnabled = isSubscribed;
            btnPrint.IsEnabled = isSubscribed;
            btnRedo.IsEnabled = isSubscribed;
            btnSearch.IsEnabled = isSubscribed;
            btnUndo.IsEnabled = isSubscribed;
        }

        private void PermissionsChanged(object sender, WPFControlEventArgs e)
        {
            if (e.Name == "OkToPrint")
            {
                int OkToPrint = 0;
                // A missing or non-numeric value parses to 0 and collapses print; any non-zero
                // value, such as "1", shows it.
                int.TryParse(e.Value, out OkToPrint);
                if (OkToPrint == 0)
                    btnPrint.Visibility = Visibility.Collapsed;
                else
                    btnPrint.Visibility = Visibility.Visible;
            }
            if (e.Name == "IsEncrypted")
            {
                bool IsEncrypted = false;
                // A failed parse leaves false, so the encrypt style is shown.
                bool.TryParse(e.Value, out IsEncrypted);
                if (!IsEncrypted)
                    btnEncryptPDF.Style = this.Resources["ToolbarEncryptPDF"] as Style;
                else
                    btnEncryptPDF.Style = this.Resources["ToolbarDecryptPDF"] as Style;
            }
        }

        public void SetLoginState(int nLoginState, int okToPrint)
        {

        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            WPFControlEventArgs args = new WPFControlEventArgs(btn.Name);
            if (btn.Name == "btnSearch")
            {
                // A blank or whitespace-only query raises nothing and returns focus to the box.
                if (String.IsNullOrWhiteSpace(textSearch.Text))
                {
                    textSearch.Focus();
                    return;
                }
                args.Value = textSearch.Text;
            }
            FireWPFControlEvent(args);
        }

        private void ToggleButton_Click(object sender, RoutedEventArgs e)
        {
            ToggleButton btn = (ToggleButton)sender;
            if (btn != null)
            {
                // Only the name is sent; the host reads no checked state from these args.
                WPFControlEventArgs args = new WPFControlEventArgs(btn.Name);
                FireWPFControlEvent(args);
            }
        }

        private void spToolbar_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            string name = "Child_SizeChanged";
            string val = spToolbar.ActualWidth.ToString() + "/" + spToolbar.ActualHeight.ToString();
            WPFControlEventArgs args = new WPFControlEventArgs(name);
            args.Value = val;
            FireWPFControlEvent(args);
        }

        private void textSearch_KeyDown(object sender, KeyEventArgs e)
        {
            string name, val;
            WPFControlEventArgs args;
            // Enter raises the same "btnSearch" event as the button but skips the blank check.
            if (e.Key == Key.Return)
            {
                name = "btnSearch";
                val = textSearch.Text;
                args = new WPFControlEventArgs(name);
                args.Value = val;
                FireWPFControlEvent(args);
            }

            string text = textSearch.Text;
            // A result of ' ' means the key gives no character. Otherwise the selection is
            // replaced and the caret moves past the new character. For example, "abc" with caret 1
            // and selection 1 plus 'x' gives "axc" with caret 2.
            char c = CommonHelpers.GetCharFromKey(e.Key);
            if (c != ' ')
            {
                int nCur = textSearch.SelectionStart;
                int nSel = textSearch.SelectionLength;
                if (nSel > 0)
                    text = text.Remove(nCur, nSel);
                text = text.Insert(nCur, c.ToString());
                textSearch.Text = text;
                nCur++;
                textSearch.Select(nCur, 0);
            }
        }

        public void TransferKeyMessage(int key)
        {
            switch (key)
            {
                case (int)System.Windows.Forms.Keys.Enter:
                    string name = "btnSearch";
                    string val = textSearch.Text;
                    WPFControlEventArgs args = new WPFControlEventArgs(name);
                    args.Value = val;
                    FireWPFControlEvent(args);
                    break;
                case (int)System.Windows.Forms.Keys.Left:
                case (int)System.Windows.Forms.Keys.Right:
                    int nCur = textSearch.SelectionStart;
                    // The caret moves one place, and moving left is clamped at 0; Up and Down are
                    // accepted but do nothing.
                    if (key == (int)System.Windows.Forms.Keys.Left)
                        nCur--;
                    if (key == (int)System.Windows.Forms.Keys.Right)
                        nCur++;
                    if (nCur < 0) nCur = 0;
                    textSearch.Select(nCur, 0);
                    break;
                case (int)System.Windows.Forms.Keys.Up:
                case (int)System.Windows.Forms.Keys.Down:
                    break;

            }
        }

        public void UpdateSize(int cx, int cy)
        {
            try
            {
                // If the grid has no first column, the exception is ignored and the width stays
                // unchanged.
                this.ColumnDefinitions[0].Width = new System.Windows.GridLength(cx);
            }
            catch (System.ArgumentOutOfRangeException)
            {
            }
        }

    }
}
