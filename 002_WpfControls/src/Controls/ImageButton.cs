/*
 * Declares a WPF Button subclass that draws itself from four state image paths plus an image size
 * and border visibility. Each property reuses the identity registered on ImageToggleButton through
 * AddOwner and gives it ImageButton defaults. The theme style for this type supplies the look. Any
 * change to an image path passes through ImageSourceChanged.
 */
using System;
using System.Windows;

namespace WpfControls.Controls
{
    /// <summary>
    /// Push button that shows an image for each of its states; the image properties are those of
    /// ImageToggleButton.
    /// </summary>
    internal class ImageButton : System.Windows.Controls.Button
    {
        static ImageButton()
        {
            // Without this, WPF would pick the plain Button style instead of the ImageButton one
            // in the theme dictionary.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageButton), new FrameworkPropertyMetadata(typeof(ImageButton)));
        }

        /// <summary>
        /// AddOwner shares the property with ImageToggleButton, so one style setter or binding
        /// works for both. The metadata here gives ImageButton a default of 30. AffectsRender means
        /// a change causes a redraw.
        /// </summary>
        public static readonly DependencyProperty ImageWidthProperty = ImageToggleButton.ImageWidthProperty.AddOwner(typeof(ImageButton),
            new FrameworkPropertyMetadata((double)30, FrameworkPropertyMetadataOptions.AffectsRender));
        public double ImageWidth
        {
            get { return (double)GetValue(ImageWidthProperty); }
            set { SetValue(ImageWidthProperty, value); }
        }

        /// <summary>
        /// Same default of 30 and redraw on change as ImageWidth.
        /// </summary>
        public static readonly DependencyProperty ImageHeightProperty = ImageToggleButton.ImageHeightProperty.AddOwner(typeof(ImageButton),
            new FrameworkPropertyMetadata((double)30, FrameworkPropertyMetadataOptions.AffectsRender));
        public double ImageHeight
        {
            get { return (double)GetValue(ImageHeightProperty); }
            set { SetValue(ImageHeightProperty, value); }
        }

        /// <summary>
        /// An empty string means no image for the state. The same default applies to the other
        /// three images.
        /// </summary>
        public static readonly DependencyProperty NormalImageProperty = ImageToggleButton.NormalImageProperty.AddOwner(typeof(ImageButton),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsRender, ImageSourceChanged));
        public string NormalImage
        {
            get { return (string)GetValue(NormalImageProperty); }
            set { SetValue(NormalImageProperty, value); }
        }

        public static readonly DependencyProperty HoverImageProperty = ImageToggleButton.HoverImageProperty.AddOwner(typeof(ImageButton),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsRender, ImageSourceChanged));
        public string HoverImage
        {
            get { return (string)GetValue(HoverImageProperty); }
            set { SetValue(HoverImageProperty, value); }
        }

        public static readonly DependencyProperty PressedImageProperty = ImageToggleButton.PressedImageProperty.AddOwner(typeof(ImageButton),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsRender, ImageSourceChanged));
        public string PressedImage
        {
            get { return (string)GetValue(PressedImageProperty); }
            set { SetValue(PressedImageProperty, value); }
        }

        public static readonly DependencyProperty DisabledImageProperty = ImageToggleButton.DisabledImageProperty.AddOwner(typeof(ImageButton),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsRender, ImageSourceChanged));
        public string DisabledImage
        {
            get { return (string)GetValue(DisabledImageProperty); }
            set { SetValue(DisabledImageProperty, value); }
        }

        private static void ImageSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            Application.GetResourceStream(new Uri("pack://application:,,," + (e.NewValue as string)));
        }

        /// <summary>
        /// The border stays hidden unless a style or caller sets it.
        /// </summary>
        public static readonly DependencyProperty BorderVisibilityProperty = ImageToggleButton.BorderVisibilityProperty.AddOwner(typeof(ImageButton),
            new FrameworkPropertyMetadata(Visibility.Hidden, FrameworkPropertyMetadataOptions.AffectsRender));
        public Visibility BorderVisibility
        {
            get { return (Visibility)GetValue(BorderVisibilityProperty); }
            set { SetValue(BorderVisibilityProperty, value); }
        }
    }
}
