/*
 * Wraps one string in a bindable object that raises a Text change notification on every
 * assignment, even when the value is unchanged.
 */
using System.Windows;
using WpfControls.Helpers;

namespace WpfControls.ViewModel
{
    public class TextRange : ObservableObject
    {
        #region Properties
        private string _text;
        #endregion

        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
                OnPropertyChanged("Text");
            }
        }
    }
}
