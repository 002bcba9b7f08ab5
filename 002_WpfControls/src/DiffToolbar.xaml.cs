/*
 * Main diff toolbar that binds to a DiffItem and forwards button clicks and its own size changes
 * to the host through WPFControlEvent. Each event is named after the button's Name or
 * "Child_SizeChanged".
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WpfControls.Helpers;
using WpfControls.ViewModel;

namespace WpfControls
{
    /// <summary>
    /// DiffToolbar.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class DiffToolbar : Grid
    {
        public event EventHandler<WPFControlEventArgs> WPFControlEvent;

        /// <summary>
        /// Set as DataContext on Loaded, so the bindings do not see a later replacement of this
        /// field.
        /// </summary>
        public DiffItem _diffItem = new DiffItem();

        public DiffToolbar()
        {
            InitializeComponent();
        }

      
        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            DataContext = _diffItem;
        }

        protected virtual void FireWPFControlEvent(WPFControlEventArgs args)
        {
            // The local copy keeps the null check and the call on the same delegate even if
            // handlers change in between.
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

            FireWPFControlEvent(args);
        }

        private void Toolbar_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var controlName = "Child_SizeChanged";
            // Width is reported 20 larger than the panel's actual width, e.g. 300 by 40 gives
            // "320/40".
            var curSize = (spDiffTool.ActualWidth+20).ToString() + "/" + spDiffTool.ActualHeight.ToString();
            WPFControlEventArgs args = new WPFControlEventArgs(controlName);
            args.Value = curSize;
            FireWPFControlEvent(args);
        }

        private void textPage_KeyDown(object sender, KeyEventArgs e)
        {
         
        }

     

        public void TransferKeyMessage(int key)
        {
         
        }


    }
}
