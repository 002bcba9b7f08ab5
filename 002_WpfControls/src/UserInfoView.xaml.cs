/*
 * Code-behind for a Grid-based user info panel that binds to a UserInfoItem once loaded and
 * reports to its host through WPFControlEvent. The host sets the profile image and the subscribe
 * state through public methods. Button clicks send the clicked button's Name as the event
 * argument, and size changes send a "Child_SizeChanged" event carrying the panel's padded width
 * and height.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using WpfControls.ViewModel;

namespace WpfControls
{
    /// <summary>
    /// UserInfoView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UserInfoView : Grid
    {
                
        public event EventHandler<WPFControlEventArgs> WPFControlEvent;                
        public UserInfoItem _infoItem = new UserInfoItem();
        // PPT에서 라이브러리를 Xaml로 만들어서 사용하면 에러가 발생하므로 UserControl대신 Grid로 만들어 사용해야 함
        public UserInfoView()
        {
            InitializeComponent();            
        }
        void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            // The same _infoItem instance becomes the binding source here, so values set on it
            // before the panel loads still appear once it does.
            this.DataContext = _infoItem;
        }
        protected virtual void FireWPFControlEvent(WPFControlEventArgs args)
        {
            WPFControlEvent?.Invoke(this, args);
        }
        public void SetUserProfileImage(string img)
        {
            // The string must be an absolute URI; a relative path makes the Uri constructor throw.
            _infoItem.IconUri = new Uri(img, UriKind.Absolute);            
        }
        public void SetSubScribe(bool bSub)
        {            
            // When not subscribed, the refresh panel is Hidden and keeps its layout space. When
            // subscribed, the button is Collapsed and takes none.
            if (bSub == false)
            {
                btnSubscribe.Visibility = Visibility.Visible;
                spRefresh.Visibility = Visibility.Hidden;
            }
            else
            {
                btnSubscribe.Visibility = Visibility.Collapsed;
                spRefresh.Visibility = Visibility.Visible;
            }
        }
        void Button_Click(object sender, RoutedEventArgs e)
        {
            // The cast throws if a non-Button control is wired to this handler, and the button's
            // XAML Name is the only identifier the host receives.
            var btn = (System.Windows.Controls.Button)sender;
            var childEventArgs = new WPFControlEventArgs(btn.Name);
            FireWPFControlEvent(childEventArgs);
        }
        private void StackPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // WS에 컨테이너 Size을 전달 한다 (WPF초기 생성시 정확한 값을 얻기 위해)

            // 이벤트 기반으로 이벤트 발생
            var strType = "Child_SizeChanged";
            // ActualWidth + 2 is added as numbers before joining the strings, so a 100.5 by 40
            // panel gives "102.5/42".
            var strSize = spUserInfo.ActualWidth + 2 + "/" + (spUserInfo.ActualHeight + 2);

            var childEventArgs = new WPFControlEventArgs(strType);
            childEventArgs.Value = strSize;
            FireWPFControlEvent(childEventArgs);
        }
    }
}
