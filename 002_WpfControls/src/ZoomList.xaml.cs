using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WpfControls
{
    /// <summary>
    /// The zoom drop-down: a chosen level raises "setzoom" with the percentage without its '%'.
    /// </summary>
    public partial class ZoomList : Grid
    {
        public event EventHandler<WPFControlEventArgs> WPFControlEvent;

        public ZoomList()
        {
            InitializeComponent();
        }

        protected virtual void FireWPFControlEvent(WPFControlEventArgs args)
        {
            WPFControlEvent?.Invoke(this, args);
        }

        /// <summary>Reports the list's size as "width/height" so the host can size the popup.</summary>
        private void lbZoom_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            WPFControlEventArgs args = new WPFControlEventArgs("Child_SizeChanged");
            args.Value = lbZoom.ActualWidth + "/" + lbZoom.ActualHeight;
            FireWPFControlEvent(args);
        }

        private void lbZoom_MouseUp(object sender, MouseButtonEventArgs e)
        {
            ListBoxItem item = lbZoom.SelectedItem as ListBoxItem;
            if (item == null)
                return;
            WPFControlEventArgs args = new WPFControlEventArgs("setzoom");
            args.Value = ((string)item.Content).TrimEnd('%');
            FireWPFControlEvent(args);
        }
    }
}
