using System;
using WpfControls.Helpers;

namespace WpfControls.ViewModel
{
    public class EditorCloudDialogItem : ObservableObject
    {
        private int _webwidth = 700;
        private int _webheight = 500;
        /// <summary>
        /// Built from PelnoVan.uriHost when the item is created, so a later change to the host does
        /// not reach an existing item.
        /// </summary>
        private Uri _pageuri = new Uri(PelnoVan.uriHost + "/mycloud");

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

        public Uri PageUri
        {
            get => _pageuri;
            set
            {
                // Rebuilt from the string form, so value must be absolute and non-null or this
                // throws.
                _pageuri = new Uri(value.ToString());
                OnPropertyChanged("PageUri");
            }
        }
    }
}
