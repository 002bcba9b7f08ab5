/*
 * Holds the bindable state of one full-screen toolbar item: its name, style, checked and enabled
 * flags, and the visibility of its more element. Each setter stores the value and raises a change
 * notification under the property's name. Items start unchecked, enabled, with the more element
 * visible and with a null Style until one is assigned. The setters do no validation, so any value
 * passes straight to the bindings.
 */
using WpfControls.Helpers;
using System.Windows;

namespace WpfControls.ViewModel
{
    public class FullscreenToolItem : ObservableObject
    {
        private string _name;
        private bool _isChecked = false;
        private bool _isEnabled = true;
        private Visibility _visibilityMore = Visibility.Visible;
        private Style _style;

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public Style Style
        {
            get => _style;
            set
            {
                _style = value;
                OnPropertyChanged("Style");
            }
        }

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                _isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        public Visibility VisibilityMore
        {
            get => _visibilityMore;
            set
            {
                _visibilityMore = value;
                OnPropertyChanged("VisibilityMore");
            }
        }
    }
}
