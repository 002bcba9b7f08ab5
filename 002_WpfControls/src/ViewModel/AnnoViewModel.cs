/*
 * View-model types for an annotation popup menu. Each AnnotationPopupItem holds a Style, a name
 * and a background brush, and raises a change notification through ObservableObject whenever one
 * is set. AnnotationPopupToolViewModel keeps these items in an observable collection.
 */
using WpfControls.Helpers;
using System.Collections.ObjectModel;
using System.Windows;

namespace WpfControls.ViewModel
{
    public class AnnotationPopupItem : ObservableObject
    {
        private Style _style;
        private string _name;
		/// <summary>
		/// Each item gets its own brush, parsed from the ARGB hex string when the item is created,
		/// so every item starts with the same background until BackgroundColor is set.
		/// </summary>
		private System.Windows.Media.Brush _backgroundcolor = (System.Windows.Media.Brush)new System.Windows.Media.BrushConverter().ConvertFrom("#FF3F3F46");

		public Style Style
        {
            get => _style;
            set 
            {
                _style = value;
                OnPropertyChanged("Style"); 
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public System.Windows.Media.Brush BackgroundColor
        {
            get => _backgroundcolor;
            set
            {
                _backgroundcolor = value;
                OnPropertyChanged("BackgroundColor");
            }
        }
    }

    public class AnnotationPopupToolViewModel
    {
        /// <summary>
        /// The collection reports only added and removed items; changes to an item's properties
        /// come from that item's own notifications.
        /// </summary>
        public ObservableCollection<AnnotationPopupItem> MenuItems = new ObservableCollection<AnnotationPopupItem>();
    }
}
