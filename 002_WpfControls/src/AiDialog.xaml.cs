/*
 * Shows the shared chat list from ChatViewModel._chats in lvMessages and keeps it scrolled to the
 * newest message. The host reaches this control through WPFControlEvent, which carries a command
 * string and a Value. Typed characters for the search box are inserted by hand, from WPF KeyDown
 * or from Windows Forms key codes passed to TransferKeyMessage. Command buttons are told apart by
 * the text of the TextBlock inside them. Some buttons call ChatViewModel statics directly, and
 * others raise a host command with an empty Value.
 */
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using WpfControls.Helpers;
using WpfControls.ViewModel;

namespace WpfControls
{
    /// <summary>
    /// AiDialog.xaml에 대한 상호작용 논리
    /// </summary>
    public partial class AiDialog : Grid
    {
        public event EventHandler<WPFControlEventArgs> WPFControlEvent;
        public AiDialog()
        {
            InitializeComponent();

            // The static collection keeps a reference to this handler, so the control stays
            // subscribed for as long as that collection lives.
            ChatViewModel._chats.CollectionChanged += Chats_CollectionChanged;
        }

        public virtual void FireWPFControlEvent(WPFControlEventArgs args)
        {
            WPFControlEvent?.Invoke(this, args);
        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            if (ChatViewModel._chats != null)
                lvMessages.ItemsSource = ChatViewModel._chats;
        }

        private void Chats_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only additions scroll the view, so removals, moves and resets leave the scroll
            // position where it is.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                ScrollToBottom();
            }
        }

        /// <summary>
        /// Sets the first column's width and the first row's height in device-independent pixels.
        /// If the grid has no column or row definitions, the exception is swallowed and the size
        /// stays as it was.
        /// </summary>
        public void UpdateSize(int cx, int cy)
        {
            try
            {
                this.ColumnDefinitions[0].Width = new GridLength(cx);
                this.RowDefinitions[0].Height = new GridLength(cy);
            }
            catch (ArgumentOutOfRangeException)
            {
            }
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox tbCur = null;
            // Only tbSearch is handled; with any other focus the key is ignored.
            if (tbSearch.IsFocused)
                tbCur = tbSearch;

            if (tbCur == null)
                return;

            string text = tbCur.Text;
            char c = CommonHelpers.GetCharFromKey(e.Key);
            // When the helper maps the key to a space, nothing is inserted.
            if (c == ' ') return;
            int cursorPosition = tbCur.SelectionStart;

            int selectionLength = tbCur.SelectionLength;
            // A selected range is replaced by the typed character. For example, "abcd" with
            // SelectionStart 1, SelectionLength 2 and key 'x' becomes "axd" with the caret at 2.
            if (selectionLength > 0)
            {
                text = text.Remove(cursorPosition, selectionLength);
            }

            text = text.Insert(cursorPosition, c.ToString());
            tbCur.Text = text;
            tbCur.Select(++cursorPosition, 0);
        }

        public void TransferKeyMessage(int key)
        {
            TextBox tbCur = null;
            if (tbSearch.IsFocused)
                tbCur = tbSearch;

            if (tbCur == null)
                return;

            // Only Left and Right do anything here. They move the caret by one without changing
            // the selection length, and Enter and Up are accepted but ignored.
            switch (key)
            {
                case (int)System.Windows.Forms.Keys.Enter:
                    break;
                case (int)System.Windows.Forms.Keys.Left:
                case (int)System.Windows.Forms.Keys.Right:
                    int pos = tbCur.SelectionStart;
                    if (key == (int)System.Windows.Forms.Keys.Left)
                        pos--;
                    if (key == (int)System.Windows.Forms.Keys.Right)
                        pos++;
 
                    // Clamps at the start, so Left at position 0 gives -1, which becomes 0.
                    if (pos < 0)
                        pos = 0;
                    tbCur.Select(pos, 0);
                    break;
                case (int)System.Windows.Forms.Keys.Up:
                    break;
            }
        }

        public void AddTexts(string text)
        {
            // Appends rather than replaces, so successive calls build up the range text.
            ChatViewModel._textRange.Text += text;
        }
        private void OnListViewItem_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Focuses the ListViewItem that contains the clicked element, so the row under the
            // pointer takes focus before the context menu acts.
            if (e.Handled) return;

            ListViewItem item = MyVisualTreeHelper.FindParent<ListViewItem>(e.OriginalSource as DependencyObject);
            if (item == null) return;

            if (item.Focusable && !item.IsFocused) item.Focus();
        }
 
        private void menuMessageCopy_Click(object sender, RoutedEventArgs e)
        {
            // Copies the selected chat's Message; nothing happens when no row is selected.
            Chat msg = lvMessages.SelectedItem as Chat;
            if(msg != null)
            {
                Clipboard.SetText(msg.Message);
            }
        }

        private void lvMessages_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void lvMessages_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
        }

        public void ScrollToBottom()
        {
            try
            {
                // Uses the first ScrollViewer found inside the list's template. Before the
                // template exists it is null, and any exception is swallowed so a failed scroll
                // never reaches the caller.
                var scrollViewer = CommonHelpers.FindVisualChild<ScrollViewer>(lvMessages);
                if (scrollViewer != null)
                    scrollViewer.ScrollToBottom();
            }
            catch (Exception)
            {
                
            }
        }
       
        private void cbPage_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void cbPage_Initialized(object sender, EventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            // Fills the combo box only if it is visible when initialized. Items run from 1 to
            // DocumentInfo.NumPages; with 3 pages they are "1","2","3", cbPageFrom selects index 0
            // and cbPageTo selects index 2. With 0 pages, cbPageTo gets -1, meaning no selection.
            if (cb != null && cb.Visibility == Visibility.Visible)
            {
                cb.Items.Clear();
                for (int idx = 1; idx <= DocumentInfo.NumPages; idx++)
                {
                    cb.Items.Add(idx.ToString());
                }

                if (cb.Name == "cbPageFrom")
                    cb.SelectedIndex = 0;
                if (cb.Name == "cbPageTo")
                    cb.SelectedIndex = cb.Items.Count - 1;
            }
        }

        #region Event Handlers
        private void btnCommand_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;
            if (btn != null)
            {
                var txtBlock = CommonHelpers.FindVisualChild<TextBlock>(btn);
                if (txtBlock != null)
                {
                    // Matching uses Contains in this order, so the first branch whose text occurs
                    // in the label wins.
                    if (txtBlock.Text.Contains("요약")) ChatViewModel.CommandSummary();
                    else if (txtBlock.Text.Contains("번역")) ChatViewModel.CommandTranslate();
                    else if (txtBlock.Text.Contains("문서 전체"))
                    {
                        // Clears the text range before the host is asked to set it to the whole
                        // document. RangeAllDocument then runs only after that request and the
                        // editor window.
                        ChatViewModel._textRange.Text = "";
                        string cmd = "SetTextRangeToDocument";
                        string msg = "";
                        WPFControlEventArgs args = new WPFControlEventArgs(cmd);
                        args.Value = msg;
                        FireWPFControlEvent(args);

                        // 마크다운을 보여줄 때 창이 안뜰 수 있으니 미리 에디터를 열어둔다.
                        WindowTextEditor dlg = new WindowTextEditor();
                        dlg.Show();

                        ChatViewModel.RangeAllDocument();
                    }
                    else if (txtBlock.Text.Contains("페이지 지정")) ChatViewModel.RangeSelectPages();
                    else if (txtBlock.Text.Contains("직접 선택하기"))
                    {
                        // The view model is switched first, and then the host is told to enter
                        // text selection mode.
                        ChatViewModel.RangeSelectTexts();

                        string cmd = "ChangeToTextSelectMode";
                        string msg = "";
                        WPFControlEventArgs args = new WPFControlEventArgs(cmd);
                        args.Value = msg;
                        FireWPFControlEvent(args);
                    }
                    else if(txtBlock.Text.Contains("에디터온 클라우드 열기"))
                    {
                        // Each of these branches only forwards a fixed command name with an empty
                        // Value; the host does the work.
                        string cmd = "OpenCloud";
                        string msg = "";
                        WPFControlEventArgs args = new WPFControlEventArgs(cmd);
                        args.Value = msg;
                        FireWPFControlEvent(args);
                    }
                    else if (txtBlock.Text.Contains("현재 문서를 클라우드에 올리고 자동 저장하기"))
                    {
                        string cmd = "SyncCloudForCurDoc";
                        string msg = "";
                        WPFControlEventArgs args = new WPFControlEventArgs(cmd);
                        args.Value = msg;
                        FireWPFControlEvent(args);
                    }
                    else if (txtBlock.Text.Contains("PC에서 문서를 열어서 클라우드에 올리고 자동 저장하기"))
                    {
                        string cmd = "OpenDocAndSyncCloud";
                        string msg = "";
                        WPFControlEventArgs args = new WPFControlEventArgs(cmd);
                        args.Value = msg;
                        FireWPFControlEvent(args);
                    }
                }
            }
        }
        #endregion
    }
}
