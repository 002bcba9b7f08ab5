/*
 * Window code-behind that, once loaded, binds its content to the static ChatViewModel._textRange
 * object by making it the DataContext.
 */
using System.Windows;

namespace WpfControls
{
    /// <summary>
    /// WindowTextEditor.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class WindowTextEditor : Window
    {
        public WindowTextEditor()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = ViewModel.ChatViewModel._textRange;

        }
    }
}
