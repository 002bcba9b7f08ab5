using System;
using System.Windows;

namespace WpfControls
{
    /// <summary>
    /// Asks for a serial number. OK raises WPFControlEvent "CheckSerial" with the serial; the host
    /// checks it and answers through SetCheckSerialResult: nonzero closes the window, zero keeps it
    /// open. serialInput holds the serial after the window closes when the host accepted it, or ""
    /// when the window closes otherwise.
    /// </summary>
    public partial class SerialWindow : Window
    {
        public event EventHandler<WPFControlEventArgs> WPFControlEvent;
        public string serialInput = "";

        public SerialWindow()
        {
            InitializeComponent();
        }

        protected virtual void FireWPFControlEvent(WPFControlEventArgs args)
        {
            WPFControlEvent?.Invoke(this, args);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            tbSerial.Text = serialInput;
            serialInput = "";
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            WPFControlEventArgs args = new WPFControlEventArgs("CheckSerial");
            args.Value = tbSerial.Text;
            FireWPFControlEvent(args);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        public void SetCheckSerialResult(int nResult)
        {
            if (nResult != 0)
            {
                serialInput = tbSerial.Text;
                Close();
            }
            else
                tbResult.Text = "시리얼 번호가 올바르지 않습니다.";
        }
    }
}
