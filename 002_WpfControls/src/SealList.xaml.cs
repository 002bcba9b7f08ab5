/*
 * Shows a list of seal items from SealListViewModel and turns user actions into WPFControlEvent
 * notifications for the host. The host loads a path through SetSealList. It then receives
 * "Child_SizeChanged" with the list's "width/height" on resize and layout passes, and each click
 * on a selected item's command id.
 */
using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WpfControls.ViewModel;
using Application = System.Windows.Application;

namespace WpfControls
{
    public partial class SealList : WrapPanel
    {
        public event EventHandler<WPFControlEventArgs> WPFControlEvent;
        public SealListViewModel _SealListViewModel = new SealListViewModel();

        public SealList()
        {
            InitializeComponent();
            // The source is bound before the first SetSealList("") call, so whatever that call
            // puts in SealItems shows up in the list.
            lbSeal.ItemsSource = _SealListViewModel.SealItems;
            _SealListViewModel.SetSealList("");
        }

        public virtual void FireWPFControlEvent(WPFControlEventArgs args)
        {
            EventHandler<WPFControlEventArgs> eventHandler = WPFControlEvent;
            eventHandler?.Invoke(this, args);
        }

        private void lbSeal_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            var controlName = "Child_SizeChanged";
            var resizeVal = "";
            // The exact type is compared, so a ListBox subclass as sender yields an empty value.
            if (sender.GetType() == typeof(System.Windows.Controls.ListBox))
            {
                System.Windows.Controls.ListBox item = (System.Windows.Controls.ListBox)sender;
                resizeVal = item.ActualWidth + "/" + item.ActualHeight;
            }
            
            WPFControlEventArgs args = new WPFControlEventArgs(controlName);
            args.Value = resizeVal;
            FireWPFControlEvent(args);
        }
        
        /// <summary>
        /// LayoutUpdated fires on every layout pass, so the host can get this size event far more
        /// often than on real resizes, each time with the same "width/height" format.
        /// </summary>
        private void lbSeal_LayoutUpdated(object sender, EventArgs e)
        {
            var controlName = "Child_SizeChanged";
            var resizeVal = lbSeal.ActualWidth + "/" + lbSeal.ActualHeight;
            
            WPFControlEventArgs args = new WPFControlEventArgs(controlName);
            args.Value = resizeVal;
            FireWPFControlEvent(args);
        }

        public void SetSealList(string path)
        {
            _SealListViewModel.SetSealList(path);
        }

        /// <summary>
        /// Uses the selected item's CmdId as the control name, with an empty value. Nothing is
        /// fired when no item is selected.
        /// </summary>
        private void lbSeal_MouseUp(object sender, MouseButtonEventArgs e)
        {
            SealItem model = (SealItem)lbSeal.SelectedItem;
            if (model == null) return;
            var controlName = model.CmdId;
            var value = "";
            WPFControlEventArgs args = new WPFControlEventArgs(controlName);
            args.Value = value;
            FireWPFControlEvent(args);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
