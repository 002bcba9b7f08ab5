/*
 * Holds one color as a string and raises a ColorValue change notification on every set, even when
 * the value is unchanged.
 */
using WpfControls.Helpers;

namespace WpfControls.ViewModel
{
    public class ColorItem : ObservableObject
    {
        private string _colorValue;
        public string ColorValue
        {
            get => _colorValue;
            set
            {
                _colorValue = value;
                OnPropertyChanged("ColorValue");
            }
        }
    }
}
