/*
 * Backs the backstage menu page. It turns its document command buttons on or off in three tiers
 * driven by the login state broadcast through Helpers.LoginInfo.PelnoVanLoginEvent: logout
 * disables them all, login enables only Open, and subscribe enables every one. Button clicks are
 * forwarded as CommandExecute events named after the clicked button.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using WpfControls.ViewModel;
using DevExpress.Xpf.Core;

namespace WpfControls
{
    /// <summary>
    /// Interaction logic for BackStagePage.xaml
    /// </summary>
    public partial class BackStagePage : Grid
    {
        public BackStagePage()
        {
            InitializeComponent();
            // Subscribing in the constructor means every page instance receives login updates from
            // the static event.
            Helpers.LoginInfo.PelnoVanLoginEvent += new EventHandler<WPFControlEventArgs>(LoginInfoUpdated);
            // The cloud button starts collapsed, and the login handler never changes it.
            this.btnCloud.Visibility = Visibility.Collapsed;            
        }

        private void LoginInfoUpdated(object sender, WPFControlEventArgs e)
        {
            Helpers.LoginInfo.LOGIN_TYPE loginType = Helpers.LoginInfo.LOGIN_TYPE.LOGOUT;
            // The comparison is exact and case-sensitive, so any other Value, including null or
            // "Login", is treated as a logout.
            if (e.Value == "login")
                loginType = Helpers.LoginInfo.LOGIN_TYPE.LOGIN;
            else if (e.Value == "subscribe")
                loginType = Helpers.LoginInfo.LOGIN_TYPE.SUBSCRIBE;

            if( loginType == Helpers.LoginInfo.LOGIN_TYPE.LOGOUT )
            {
                this.btnOpenPDF.IsEnabled = false;
                this.btnCreatePDF.IsEnabled = false;
                this.btnMergePDF.IsEnabled = false;
                this.btnConvertPDF.IsEnabled = false;
                this.btnOptimize.IsEnabled = false;
                this.btnStamp.IsEnabled = false;
                this.btnWatermark.IsEnabled = false;
                this.btnSecurity.IsEnabled = false;
                this.btnOCR.IsEnabled = false;
                this.btnAttatchPDF.IsEnabled = false;
            }
            else if (loginType == Helpers.LoginInfo.LOGIN_TYPE.LOGIN)
            {
                this.btnOpenPDF.IsEnabled = true;
                this.btnCreatePDF.IsEnabled = false;
                this.btnMergePDF.IsEnabled = false;
                this.btnConvertPDF.IsEnabled = false;
                this.btnOptimize.IsEnabled = false;
                this.btnStamp.IsEnabled = false;
                this.btnWatermark.IsEnabled = false;
                this.btnSecurity.IsEnabled = false;
                this.btnOCR.IsEnabled = false;
                this.btnAttatchPDF.IsEnabled = false;
            }
            else if (loginType == Helpers.LoginInfo.LOGIN_TYPE.SUBSCRIBE)
            {
                this.btnOpenPDF.IsEnabled = true;
                this.btnCreatePDF.IsEnabled = true;
                this.btnMergePDF.IsEnabled = true;
                this.btnConvertPDF.IsEnabled = true;
                this.btnOptimize.IsEnabled = true;
                this.btnStamp.IsEnabled = true;
                this.btnWatermark.IsEnabled = true;
                this.btnSecurity.IsEnabled = true;
                this.btnOCR.IsEnabled = true;
                this.btnAttatchPDF.IsEnabled = true;
            }

        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.Button btn = (System.Windows.Controls.Button)sender;
            if (btn != null)
            {
                // The command is identified by the button's XAML Name, and IsChecked takes the
                // button's IsPressed state at the moment of the click.
                CommandExecuteEventArgs args = new CommandExecuteEventArgs(btn.Name);
                args.IsChecked = btn.IsPressed;

                OnCommandExecute(args);
            }
        }

        public event EventHandler<CommandExecuteEventArgs> CommandExecute;

        protected virtual void OnCommandExecute(CommandExecuteEventArgs args)
        {
            // The delegate is copied to a local first, so a handler removed between the null check
            // and the call cannot cause a null invocation.
            var commandExecute = this.CommandExecute;
            if (commandExecute != null)
                commandExecute(this, args);
        }
    }
}
