using System;
using System.Windows;
using System.Windows.Controls;

namespace WpfControls
{
    /// <summary>
    /// Asks for a licence key. The host checks it: this window only hands on what was typed, in
    /// LicenseInput ("" when cancelled), and raises WPFControlEvent with the button's x:Name.
    /// </summary>
    public partial class RegisterLicenseWindow : Window
    {
        public event EventHandler<WPFControlEventArgs> WPFControlEvent;
        public string WindowTitle = "";
        public string Msg = "";
        public string LicenseInput = "";

        public RegisterLicenseWindow()
        {
            InitializeComponent();
        }

        protected virtual void FireWPFControlEvent(WPFControlEventArgs args)
        {
            WPFControlEvent?.Invoke(this, args);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Title = WindowTitle;
            tbMsg.Text = Msg;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var btn = (Button)sender;
            LicenseInput = btn == btnOk ? tbLicense.Text : "";
            WPFControlEventArgs args = new WPFControlEventArgs(btn.Name);
            args.Value = LicenseInput;
            FireWPFControlEvent(args);
            Close();
        }
    }
}
