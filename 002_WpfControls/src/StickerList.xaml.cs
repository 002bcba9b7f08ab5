/*
 * Shows sticker images in six list boxes, each fed by its own StickerlistViewModel, and reports
 * picks and size changes to the host through WPFControlEvent. The constructor binds each list box
 * to its view model's MenuItems and calls each view model with an empty path. A tab's real folder
 * is loaded later, when its tab header gets a MouseUp, by joining the root from SetStickerRootPath
 * with that tab's subfolder. SetStickerRootPath therefore has to be called before the tabs are
 * clicked. Clicking an image raises ADD_STICKER with the image's source as text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WpfControls.ViewModel;

namespace WpfControls
{
    /// <summary>
    /// StickerList.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class StickerList : Grid
    {
        public event EventHandler<WPFControlEventArgs> WPFControlEvent;
        /// <summary>
        /// These six view models serve tabs 0 through 5 of SetStickerList and list boxes lbSticker
        /// through lbSticker6, in that order.
        /// </summary>
        public StickerlistViewModel _stickerListViewModel = new StickerlistViewModel();
        public StickerlistViewModel _stickerListViewModel2 = new StickerlistViewModel();
        public StickerlistViewModel _stickerListViewModel3 = new StickerlistViewModel();
        public StickerlistViewModel _stickerListViewModel4 = new StickerlistViewModel();
        public StickerlistViewModel _stickerListViewModel5 = new StickerlistViewModel();
        public StickerlistViewModel _stickerListViewModel6 = new StickerlistViewModel();

        /// <summary>
        /// Prefixed directly to the tab's subfolder with no separator added, so it needs a trailing
        /// backslash: root "R\\" and tab 1 give "R\\Sticker\\Dadda".
        /// </summary>
        private string stickerroot = "";
        /// <summary>
        /// One flag per tab; the tab handlers reload a tab's list only while its flag is false.
        /// </summary>
        private Boolean bintviewmodel = false;
        private Boolean bintviewmodel2 = false;
        private Boolean bintviewmodel3 = false;
        private Boolean bintviewmodel4 = false;
        private Boolean bintviewmodel5 = false;
        private Boolean bintviewmodel6 = false;
        public StickerList()
        {
            InitializeComponent();
            // Each list box is bound to the MenuItems of the view model with the same number
            // suffix, before any list is filled.
            lbSticker.ItemsSource = this._stickerListViewModel.MenuItems;
            lbSticker2.ItemsSource = this._stickerListViewModel2.MenuItems;
            lbSticker3.ItemsSource = this._stickerListViewModel3.MenuItems;
            lbSticker4.ItemsSource = this._stickerListViewModel4.MenuItems;
            lbSticker5.ItemsSource = this._stickerListViewModel5.MenuItems;
            lbSticker6.ItemsSource = this._stickerListViewModel6.MenuItems;

            // The root is still empty at this point, so every view model starts from an empty
            // path.
            _stickerListViewModel.SetStickerList("");
            _stickerListViewModel2.SetStickerList("");
            _stickerListViewModel3.SetStickerList("");
            _stickerListViewModel4.SetStickerList("");
            _stickerListViewModel5.SetStickerList("");
            _stickerListViewModel6.SetStickerList("");
        }

        public virtual void FireWPFControlEvent(WPFControlEventArgs args)
        {
            WPFControlEvent?.Invoke(this, args);
        }



        private void lbSticker_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Value is "width/height". For example, daddatab 40 wide, lbSticker 300 high and
            // tabheader1 24 high give "200/324". The width is five times daddatab's, and the
            // height always uses lbSticker, even when another list box raised the event. A sender
            // whose type is not exactly ListBox sends an empty Value.
            string msg = "Child_SizeChanged";
            string value = "";
            Double iwidth = daddatab.ActualWidth * 5;
            if (sender.GetType() == typeof(ListBox))
            {
                value = iwidth.ToString() + "/" + (lbSticker.ActualHeight + tabheader1.ActualHeight).ToString();
            }
            WPFControlEventArgs arg = new WPFControlEventArgs(msg);
            arg.Value = value;

            FireWPFControlEvent(arg);
        }
        private void lbSticker_LayoutUpdated(object sender, EventArgs e)
        {
            
        }

        public void SetStickerRootPath(string path)
        {
            this.stickerroot = path;
        }

        /// <summary>
        /// TabNum picks both the subfolder and the view model: 2 gives root + "Sticker\\Cherry",
        /// loaded into _stickerListViewModel3. A number outside 0 to 5 leaves menuname empty, and
        /// no view model branch matches, so nothing loads.
        /// </summary>
        public void SetStickerList(int TabNum)
        {
            string menuname = "";
            if (TabNum == 0)
                menuname = "Sticker";
            else if (TabNum == 1)
                menuname = "Sticker\\Dadda";
            else if (TabNum == 2)
                menuname = "Sticker\\Cherry";
            else if (TabNum == 3)
                menuname = "Sticker\\College";
            else if (TabNum == 4)
                menuname = "Sticker\\nyang";
            else if (TabNum == 5)
                menuname = "Sticker\\moji";
            string stickerpath = this.stickerroot + menuname;
            if (TabNum == 0)
                _stickerListViewModel.SetStickerList(stickerpath);
            else if (TabNum == 1)
                _stickerListViewModel2.SetStickerList(stickerpath);
            else if (TabNum == 2)
                _stickerListViewModel3.SetStickerList(stickerpath);
            else if (TabNum == 3)
                _stickerListViewModel4.SetStickerList(stickerpath);
            else if (TabNum == 4)
                _stickerListViewModel5.SetStickerList(stickerpath);
            else if (TabNum == 5)
                _stickerListViewModel6.SetStickerList(stickerpath);
            
        }

        private void lbSticker_MouseUp(object sender, MouseButtonEventArgs e)
        {
            ListBox lbTemp = sender as ListBox;
            int idataCnt = lbTemp.Items.Count;

            // Hit-tests at the current mouse position, so only a release directly over an Image
            // counts; a release that hits any other visual sends nothing.
            var hit = System.Windows.Media.VisualTreeHelper.HitTest(lbTemp, Mouse.GetPosition(lbTemp));

            if (hit != null)
            {
                var dd = hit.VisualHit;

                if (dd is Image)
                {
                    Image imgTemp = (Image)dd;
                    string strTemp = imgTemp.Source.ToString();
                    // Drops the first eight characters of the source's string form before passing
                    // the rest on as the event Value.
                    strTemp = strTemp.Substring(8);

                    string msg = "ADD_STICKER";
                    WPFControlEventArgs arg = new WPFControlEventArgs(msg);
                    arg.Value = strTemp;

                    FireWPFControlEvent(arg);
                }
            }
        }

        private void TabItem_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (bintviewmodel2 == false)
                SetStickerList(1);
            
            // Besides loading tab 1, each MouseUp on this header widens lbSticker by 10.
            lbSticker.Width = lbSticker.Width + 10;
        }

        private void TabItem_MouseUp_1(object sender, MouseButtonEventArgs e)
        {
            if (bintviewmodel3 == false)
                SetStickerList(2);
        }

        private void TabItem_MouseUp_2(object sender, MouseButtonEventArgs e)
        {
            if(bintviewmodel4 == false)
                SetStickerList(3);
        }

        private void TabItem_MouseUp_3(object sender, MouseButtonEventArgs e)
        {
            if(bintviewmodel5 == false)
                SetStickerList(4);
        }

        private void TabItem_MouseUp_4(object sender, MouseButtonEventArgs e)
        {
            // Tab numbers run one below the view model suffix: this header loads tab 5 into
            // _stickerListViewModel6.
            if (bintviewmodel6 == false)
                SetStickerList(5);
        }
    }

}
