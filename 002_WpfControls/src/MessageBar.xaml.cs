using System;
using System.Windows;
using System.Windows.Controls;
using WpfControls.ViewModel;

namespace WpfControls
{
    /// <summary>
    /// A bar that shows _messageItem's message and link; the link and close buttons raise
    /// WPFControlEvent with their x:Name.
    /// </summary>
    public partial class MessageBar : Grid
    {
        public event EventHandler<WPFControlEventArgs> WPFControlEvent;
        public MessageItem _messageItem = new MessageItem();

        public MessageBar()
        {
            InitializeComponent();
            DataContext = _messageItem;
        }

        protected virtual void FireWPFControlEvent(WPFControlEventArgs args)
        {
            WPFControlEvent?.Invoke(this, args);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var btn = (Button)sender;
            FireWPFControlEvent(new WPFControlEventArgs(btn.Name));
        }
    }
}
