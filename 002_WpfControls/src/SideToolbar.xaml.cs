/*
 * Builds a strip of pane toggle buttons, plus previous/next buttons and a page-number box, and
 * turns every user action into a WPFControlEvent whose Name says what happened. The pane buttons
 * come from an ItemsControl bound to _paneItems, so checking, unchecking and enabling a pane is
 * done by changing its PaneItem rather than the button itself. The host drives the strip through
 * ShowPane, SetCheckValue, InitializePanes and SetEnablePageBtn. A static login event enables or
 * disables all panes at once.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using WpfControls.Helpers;
using WpfControls.ViewModel;

namespace WpfControls
{
    /// <summary>
    /// The host's pane ids, which ShowPane of both side toolbars takes.
    /// </summary>
    public enum PaneId
    {
        Pages = 365,
        OutLines = 366,
        BlackMarks = 367,
        BookMarks = 368,
        FileAttachment = 369,
        FindReplace = 370,
        Thumbnails = 371,
        Layers = 372,
        /// <summary>
        /// ShowPane receives these as plain ints and casts each member back for its switch, so a
        /// value here must stay in step with the case that looks up its pane name.
        /// </summary>
        AI = 770
    }

    /// <summary>
    /// SideToolbar.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class SideToolbar : Grid
    {
        /// <summary>
        /// Raised with a pane name on pane clicks, with a button's name on button clicks, or with
        /// "PageChanged" when Return is pressed in the page box.
        /// </summary>
        public event EventHandler<WPFControlEventArgs> WPFControlEvent;


        /// <summary>
        /// Becomes the Grid's DataContext in Grid_Loaded, so bindings against it resolve only after
        /// the control has loaded.
        /// </summary>
        public PageItem _pageItem = new();
        /// <summary>
        /// Backing list for the icPanes buttons; it is set as ItemsSource before the adds, so each
        /// Add shows up through the collection's change notifications.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<PaneItem>
            _paneItems =
                new();

        /// <summary>
        /// InitializeComponent must run first, because it creates icPanes and loads the Styles that
        /// each pane item looks up by key. The order of the adds is the order of the items in
        /// icPanes.
        /// </summary>
        public SideToolbar()
        {
            InitializeComponent();

            // Subscribes to a static event, so every SideToolbar instance receives each login
            // update.
            LoginInfo.PelnoVanLoginEvent += LoginInfoUpdated;

            icPanes.ItemsSource = _paneItems;
            // -----------------------------------------------------------------------------
            _paneItems.Add(new PaneItem
            {
                Name = "panePages",
                Style = (Style)Resources["itbPanePages"]
            });
            _paneItems.Add(new PaneItem
            {
                Name = "paneContents",
                Style = (Style)Resources["itbPaneContents"]
            });
            _paneItems.Add(new PaneItem
            {
                Name = "paneComments",
                Style = (Style)Resources["itbPaneComments"]
            });
            _paneItems.Add(new PaneItem
            {
                Name = "paneFileAttachments",
                Style = (Style)Resources["itbPaneFileAttachments"]
            });
            _paneItems.Add(new PaneItem
            {
                Name = "paneBookmarks",
                Style = (Style)Resources["itbPaneBookmarks"]
            });
            _paneItems.Add(new PaneItem
            {
                Name = "paneSearch",
                Style = (Style)Resources["itbPaneSearch"]
            });
            _paneItems.Add(new PaneItem
            {
                Name = "paneBlackmarks",
                Style = (Style)Resources["itbPaneBlackmarks"]
            });
            _paneItems.Add(new PaneItem
            {
                Name = "paneLayers",
                Style = (Style)Resources["itbPaneLayers"]
            });
        }

        private void LoginInfoUpdated(object sender, WPFControlEventArgs e)
        {
            // Only the exact string "subscribe" enables the panes; any other value, including
            // null, disables every one of them.
            bool bSub = (e.Value == "subscribe" ? true : false);

            foreach (var item in _paneItems)
            {
                item.IsEnabled = bSub;
            }
        }

        /// <summary>
        /// Sets the two buttons independently; nothing here checks the current page, so the caller
        /// decides both values.
        /// </summary>
        public void SetEnablePageBtn(bool prev, bool next)
        {
            btnPrev.IsEnabled = prev;
            btnNext.IsEnabled = next;
        }

        protected virtual void FireWPFControlEvent(WPFControlEventArgs args)
        {
            // With no subscribers the null-conditional call does nothing, so events fired before
            // the host attaches a handler are lost.
            WPFControlEvent?.Invoke(this, args);
        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            DataContext = _pageItem;
        }

        public void SetCheckValue(string btnname, bool bValue)
        {
            // Sets only the matching item and leaves the others as they are, unlike ShowPane; a
            // name with no matching item is ignored.
            var destinationPaneItem = _paneItems.Where(x => x.Name == btnname).FirstOrDefault();
            if (null != destinationPaneItem)
            {
                destinationPaneItem.IsChecked = bValue;
            }
        }

        private void ToggleButton_Click(object sender, RoutedEventArgs e)
        {
            var btn = (ToggleButton)sender;
            if (btn != null)
            {
                // Buttons generated for icPanes carry their PaneItem as DataContext, which is how
                // the click is tied back to a pane name.
                PaneItem destinationPaneItem = btn.DataContext as PaneItem;
                if (destinationPaneItem != null)
                {
                    // The chat greeting runs only when the AI pane is being checked, and before
                    // the host hears of the click.
                    if (destinationPaneItem.Name == "paneAI" && btn.IsChecked == true)
                        ViewModel.ChatViewModel.SayHello();
                    WPFControlEventArgs arg = new WPFControlEventArgs(destinationPaneItem.Name);
                    // Value is set to "Checked" only when the click left the button checked; on
                    // uncheck it is not set here.
                    if (btn.IsChecked == true)
                        arg.Value = "Checked";
                    FireWPFControlEvent(arg);
                }
            }
        }

        private void UncheckAllPanes()
        {
            foreach (var item in _paneItems)
                item.IsChecked = false;
        }

        /// <summary>
        /// Makes one pane the only checked one. For example, ShowPane(365) matches PaneId.Pages,
        /// finds "panePages", unchecks all items and then checks that one. An id with no case, or a
        /// name with no item, gives null and leaves every pane as it was.
        /// </summary>
        public void ShowPane(int paneId)
        {
            PaneItem destinationPaneItem = null;

            switch (paneId)
            {
                case (int)PaneId.Pages:
                    destinationPaneItem = _paneItems.Where(x => x.Name == "panePages").FirstOrDefault();
                    break;
                case (int)PaneId.BlackMarks:
                    destinationPaneItem = _paneItems.Where(x => x.Name == "paneBookmarks").FirstOrDefault();
                    break;
                case (int)PaneId.BookMarks:
                    destinationPaneItem = _paneItems.Where(x => x.Name == "paneBlackmarks").FirstOrDefault();
                    break;
                case (int)PaneId.FileAttachment:
                    destinationPaneItem = _paneItems.Where(x => x.Name == "paneSearch").FirstOrDefault();
                    break;
                case (int)PaneId.FindReplace:
                    destinationPaneItem = _paneItems.Where(x => x.Name == "paneContents").FirstOrDefault();
                    break;
                case (int)PaneId.Thumbnails:
                    destinationPaneItem = _paneItems.Where(x => x.Name == "paneFileAttachments").FirstOrDefault();
                    break;
                case (int)PaneId.Layers:
                    destinationPaneItem = _paneItems.Where(x => x.Name == "paneLayers").FirstOrDefault();
                    break;
                case (int)PaneId.OutLines:
                    destinationPaneItem = _paneItems.Where(x => x.Name == "paneComments").FirstOrDefault();
                    break;
                case (int)PaneId.AI:
                    destinationPaneItem = _paneItems.Where(x => x.Name == "paneAI").FirstOrDefault();
                    break;
                default:
                    destinationPaneItem = null;
                    break;
            }

            if (destinationPaneItem != null)
            {
                // Unchecking first keeps at most one pane checked; reversing these two lines would
                // clear the new selection as well.
                UncheckAllPanes();
                destinationPaneItem.IsChecked = true;
            }
        }

        public void InitializePanes()
        {
            // Resets the strip to no pane selected without raising any WPFControlEvent.
            UncheckAllPanes();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var btn = (Button)sender;

            // The button's own Name becomes the event Name, so renaming a button in XAML changes
            // what the host receives.
            WPFControlEventArgs arg = new(btn.Name);

            FireWPFControlEvent(arg);
        }

        private void textPage_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only Return sends the page. The text is passed on unparsed, so the host has to cope
            // with empty or non-numeric input.
            if (e.Key == System.Windows.Input.Key.Return)
            {
                string msg = "PageChanged";
                string value = textPage.Text;
                WPFControlEventArgs arg = new(msg);

                arg.Value = value;
                FireWPFControlEvent(arg);
            }
        }
    }
}
