using System.Windows;

namespace WpfControls
{
	/// <summary>
	/// Asks for the password to encrypt the document with: _result holds it after OK, "" after
	/// cancel.
	/// </summary>
	public partial class SetPasswordWindow : Window
	{
		public string _result;

		public SetPasswordWindow()
		{
			InitializeComponent();
		}

		private void btnok_Click(object sender, RoutedEventArgs e)
		{
			this._result = tbPass.Password;
			this.Close();
		}

		private void btncancel_Click(object sender, RoutedEventArgs e)
		{
			this._result = "";
			this.Close();
		}
	}
}
