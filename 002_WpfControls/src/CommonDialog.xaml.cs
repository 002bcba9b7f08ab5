/*
 * Backs a Grid-based dialog that reports its own size to listeners as a "Child_SizeChanged"
 * message with a "width/height" Value, sent through an instance event.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WpfControls
{
    /// <summary>
    /// Interaction logic for CommonDialog.xaml
    /// </summary>
    public partial class CommonDialog : Grid
    {
        public CommonDialog()
        {
            InitializeComponent();
        }

        public event EventHandler<WPFControlEventArgs> WPFControlEvent;
        public virtual void FireWPFControlEvent(WPFControlEventArgs args)
        {
            EventHandler<WPFControlEventArgs> evt = WPFControlEvent;
            if (evt != null) evt(this, args);
        }

        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            string arg1 = "Child_SizeChanged";
            string arg2 = "";
            Grid grid;
            // This is an exact type check, so a sender of a Grid-derived type leaves Value empty.
            // Unlike AnnotProperties, zero sizes are not filtered out and are sent as well.
            if (sender.GetType() == typeof(Grid))
            {
                grid = (Grid)sender;
                arg2 = grid.ActualWidth.ToString() + "/" + grid.ActualHeight.ToString();
            }

            WPFControlEventArgs args = new WPFControlEventArgs(arg1 );
            args.Value = arg2;
            this.FireWPFControlEvent(args);

        }
    }
}
