/*
 * Toolbar strip for a diff view that binds to a DiffItem and passes user actions to its host as
 * WPFControlEvent notifications. Button clicks send the button's Name, size changes send
 * "Child_SizeChanged" with "width/height", and Enter in the zoom box sends "setzoom" with the text
 * minus any trailing '%'. The host can also forward key codes through TransferKeyMessage to drive
 * the zoom box. It calls UpdateEnableBtn after changing the page numbers in _diffItem.
 */
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WpfControls.Helpers;
using WpfControls.ViewModel;
using System.Runtime.CompilerServices;

namespace WpfControls
{
    /// <summary>
    /// DiffSubToolbar.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class DiffSubToolbar : Grid
    {
        public event EventHandler<WPFControlEventArgs> WPFControlEvent;

        /// <summary>
        /// Becomes the DataContext on Loaded, so replacing this field afterwards leaves the
        /// bindings on the old instance.
        /// </summary>
        public DiffItem _diffItem = new DiffItem();

        public DiffSubToolbar()
        {
            InitializeComponent();
        }

        public void SetZoomSize(int zoom)
        {
        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {   
            DataContext = _diffItem;
        }

        protected virtual void FireWPFControlEvent(WPFControlEventArgs args)
        {
            // The delegate is copied first so that an unsubscribe between the null check and the
            // call cannot leave a null to invoke.
            EventHandler<WPFControlEventArgs> handler = this.WPFControlEvent;

            if (handler != null)
            {
                handler(this, args);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            WPFControlEventArgs args = new WPFControlEventArgs(button.Name);
            if (button.Name == "btnPrevpage")
            {
            }
            if (button.Name == "btnNextpage")
            {
            }
            if (button.Name == "btnComboZoom")
            {
                
            }

            FireWPFControlEvent(args);
        }

        private void Toolbar_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var controlName = "Child_SizeChanged";
            // Value is width and height joined by a slash, e.g. 320 by 28 gives "320/28".
            var curSize = spDiffSubTool.ActualWidth.ToString() + "/" + spDiffSubTool.ActualHeight.ToString();
            WPFControlEventArgs args = new WPFControlEventArgs(controlName);
            args.Value = curSize;
            FireWPFControlEvent(args);
        }

        private void textPage_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void textZoom_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.Key ==Key.Return)
            {
                var controlName = "setzoom";
                var zoom = textZoom.Text;
                // Only trailing percent signs are stripped, so "150%" and "150%%" are both sent as
                // "150", and other text goes through unchecked.
                zoom = zoom.TrimEnd('%');
                WPFControlEventArgs args = new WPFControlEventArgs(controlName);
                args.Value = zoom;
                FireWPFControlEvent(args);
            }

            // This runs after the Return branch as well, so every key, Return included, goes on to
            // the manual insertion below.
            var zoomvalue = textZoom.Text;
            char ch = CommonHelpers.GetCharFromKey(e.Key);

            // A space from the helper means there is no character to type; any other character is
            // written in at the caret.
            if(ch != ' ')
            {
                int pos = textZoom.SelectionStart;
                int selLength = textZoom.SelectionLength;

                // A selection is deleted first so the typed character replaces it: "125%" with
                // "12" selected and key 3 becomes "35%", with the caret left at 1.
                if (selLength > 0)
                {
                    zoomvalue = zoomvalue.Remove(pos, selLength);
                }
               
                zoomvalue = zoomvalue.Insert(pos, ch.ToString());
                textZoom.Text = zoomvalue;

                textZoom.Select(++pos, 0);
            }
        }

     

        /// <summary>
        /// key is a System.Windows.Forms.Keys code, so a host can forward keys. Enter sends the
        /// same "setzoom" event as the zoom box, and Left or Right moves its caret.
        /// </summary>
        public void TransferKeyMessage(int key)
        {
            switch (key)
            {
                case (int)System.Windows.Forms.Keys.Enter:
                    {
                        var controlName = "setzoom";
                        var zoom = textZoom.Text;
                        zoom = zoom.TrimEnd('%');

                        WPFControlEventArgs args = new WPFControlEventArgs(controlName);
                        args.Value = zoom;
                        FireWPFControlEvent(args);
                        break;
                    }

                case (int)System.Windows.Forms.Keys.Left:
                case (int)System.Windows.Forms.Keys.Right:
                    {
                        // The caret moves one place and stops at zero on the left, e.g. start 0
                        // with Left stays 0.
                        int start = textZoom.SelectionStart;
                        if (key == (int)System.Windows.Forms.Keys.Left)
                            --start;

                        if (key == (int)System.Windows.Forms.Keys.Right)
                            ++start;

                        if (start < 0)
                            start = 0;

                        textZoom.Select(start, 0);
                        break;
                    }
                case (int)System.Windows.Forms.Keys.Up:
                    {
                        break;
                    }
            }
        }

        private void cbZoom_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {           
        }

        /// <summary>
        /// Sets the paging buttons from _diffItem: at 3 of 3 Next is off and Previous on, at 1 of 1
        /// both are off, at 1 of 5 only Next is on, and at 2 of 5 both are on.
        /// </summary>
        public void UpdateEnableBtn()
        {
            int curPage = Convert.ToInt32(_diffItem.CurPage);
            int totalPage = Convert.ToInt32(_diffItem.TotalPage);

            if (curPage == totalPage)
            {
                btnNextpage.IsEnabled = false;
                btnPrevpage.IsEnabled = curPage > 1;
            }
            else if (curPage == 1)
            {
                btnNextpage.IsEnabled = true;
                btnPrevpage.IsEnabled = false;
            }
            else
            {
                btnNextpage.IsEnabled = true;
                btnPrevpage.IsEnabled = true;
            }
        }
    }
}
