/*
 * Returns a 16x16 folder icon from a packaged image assembly for any path that is an existing
 * directory, and null for files, missing paths or null.
 */
using DevExpress.Xpf.Editors;
using System;
using System.IO;
using System.Windows.Media;

namespace WpfControls
{
    public class IconSelector : IPathIconSelector
    {
        public ImageSource Select(string path)
        {
            if (Directory.Exists(path))
                return new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/DevExpress.Images.v22.2;component/Images/Business Objects/BOFolder_16x16.png"));
            else
                return null;
        }
    }
}
