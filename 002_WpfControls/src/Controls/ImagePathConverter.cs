using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

namespace WpfControls.Controls
{
    /// <summary>
    /// Turns the first non-empty of the image path properties it is given, such as
    /// "/WpfControls;component/Resources/Images/x.png", into the image the button templates show.
    /// </summary>
    internal class ImagePathConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string path = values.OfType<string>().FirstOrDefault(x => x.Length > 0);
            if (path == null)
                return null;
            return new BitmapImage(new Uri("pack://application:,,," + path));
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
