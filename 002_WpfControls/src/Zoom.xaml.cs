using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WpfControls.Helpers;

namespace WpfControls
{
    /// <summary>
    /// The zoom box: Return, typed or forwarded by the host, raises "setzoom" with the percentage
    /// without its '%'; the drop-down button raises its x:Name so the host can open ZoomList.
    /// </summary>
    public partial class Zoom : Grid
    {
        public event EventHandler<WPFControlEventArgs> WPFControlEvent;

        public Zoom()
        {
            InitializeComponent();
        }

        protected virtual void FireWPFControlEvent(WPFControlEventArgs args)
        {
            WPFControlEvent?.Invoke(this, args);
        }

        public void SetZoom(int zoom)
        {
            textZoom.Text = zoom + "%";
        }

        private void FireSetZoom()
        {
            WPFControlEventArgs args = new WPFControlEventArgs("setzoom");
            args.Value = textZoom.Text.TrimEnd('%');
            FireWPFControlEvent(args);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            FireWPFControlEvent(new WPFControlEventArgs(((Button)sender).Name));
        }

        private void textZoom_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                FireSetZoom();

            // The box gets its keys from the host, so it inserts the typed character itself.
            string zoomvalue = textZoom.Text;
            char ch = CommonHelpers.GetCharFromKey(e.Key);
            if (ch != ' ')
            {
                int pos = textZoom.SelectionStart;
                if (textZoom.SelectionLength > 0)
                    zoomvalue = zoomvalue.Remove(pos, textZoom.SelectionLength);
                textZoom.Text = zoomvalue.Insert(pos, ch.ToString());
                textZoom.Select(pos + 1, 0);
            }
        }

        /// <summary>
        /// Receives raw key codes forwarded by the host: enter sets the zoom, left and right move
        /// the caret one place.
        /// </summary>
        public void TransferKeyMessage(int key)
        {
            switch (key)
            {
                case (int)System.Windows.Forms.Keys.Enter:
                    FireSetZoom();
                    break;
                case (int)System.Windows.Forms.Keys.Left:
                case (int)System.Windows.Forms.Keys.Right:
                    int pos = textZoom.SelectionStart + (key == (int)System.Windows.Forms.Keys.Left ? -1 : 1);
                    textZoom.Select(Math.Max(pos, 0), 0);
                    break;
            }
        }
    }
}
