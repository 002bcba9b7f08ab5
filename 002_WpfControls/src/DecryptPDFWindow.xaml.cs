/*
 * Prompts for a PDF password, showing the given file name when non-empty. OK stores the typed
 * password in _password and Cancel stores an empty string; both then close the window.
 */
using System.Windows;
using System.Windows.Controls;

namespace WpfControls
{
	/// <summary>
	/// DecryptPDFWindow.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class DecryptPDFWindow : Window
	{
		/// <summary>
		/// Stays null if the window is closed without either button.
		/// </summary>
		public string _password;

		public DecryptPDFWindow(string filename)
		{
			InitializeComponent();
			if(filename.Length > 0)
				lbFileName.Content = filename;
		}

		private void btnok_Click(object sender, RoutedEventArgs e)
		{
			this._password = tbPass.Password;
			this.Close();
		}

		private void btncancel_Click(object sender, RoutedEventArgs e)
		{
			this._password = "";
			this.Close();
		}
	}
}
