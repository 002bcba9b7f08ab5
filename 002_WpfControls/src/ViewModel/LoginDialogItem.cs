/*
 * Holds a bindable WebWidth and WebHeight, defaulting to 700 and 500, with each setter raising a
 * change notification under its property's name.
 */
using WpfControls.Helpers;

namespace WpfControls.ViewModel
{
    public class LoginDialogItem : ObservableObject
    {
        private int _webwidth = 700;
        private int _webheight = 500;

        public int WebWidth
        {
            get => _webwidth;
            set
            {
                _webwidth = value;
                OnPropertyChanged("WebWidth");
            }
        }

        public int WebHeight
        {
            get => _webheight;
            set
            {
                _webheight = value;
                OnPropertyChanged("WebHeight");
            }
        }
    }
}
