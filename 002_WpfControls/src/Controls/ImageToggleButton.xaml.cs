/*
 * Defines a ToggleButton subclass whose look comes from a theme style keyed by its own type. It
 * exposes dependency properties for image width and height, border visibility, and eight image
 * paths: normal, hover, pressed and disabled, each in an untoggled and a toggled form. All eight
 * path properties share one change callback. That callback resolves the new path as a pack URI,
 * opens the application resource and disposes its stream at once, storing nothing on the control.
 * Every property is registered with AffectsRender, so setting any of them schedules a new render
 * pass.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Resources;

namespace WpfControls.Controls
{
    /// <summary>
    /// Toggle button that shows an image for each of its states.
    /// </summary>
    internal class ImageToggleButton : System.Windows.Controls.Primitives.ToggleButton
    {
        static ImageToggleButton()
        {
            // Overriding the default style key makes WPF look for a style keyed by
            // ImageToggleButton instead of ToggleButton, so the control's own template, which can
            // use the image properties, is picked up rather than the base ToggleButton template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageToggleButton), new FrameworkPropertyMetadata(typeof(ImageToggleButton)));
        }

        /// <summary>
        /// Image width in device-independent units, default 30.
        /// </summary>
        public static readonly DependencyProperty ImageWidthProperty =
            DependencyProperty.Register("ImageWidth", typeof(double), typeof(ImageToggleButton),
            new FrameworkPropertyMetadata((double)30, FrameworkPropertyMetadataOptions.AffectsRender));
        public double ImageWidth
        {
            get { return (double)GetValue(ImageWidthProperty); }
            set { SetValue(ImageWidthProperty, value); }
        }

        /// <summary>
        /// Image height in device-independent units, default 30, independent of ImageWidth.
        /// </summary>
        public static readonly DependencyProperty ImageHeightProperty =
            DependencyProperty.Register("ImageHeight", typeof(double), typeof(ImageToggleButton),
            new FrameworkPropertyMetadata((double)30, FrameworkPropertyMetadataOptions.AffectsRender));
        public double ImageHeight
        {
            get { return (double)GetValue(ImageHeightProperty); }
            set { SetValue(ImageHeightProperty, value); }
        }

        public static readonly DependencyProperty NormalImageProperty =
            DependencyProperty.Register("NormalImage", typeof(string), typeof(ImageToggleButton),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsRender, ImageSourceChanged));
        public string NormalImage
        {
            get { return (string)GetValue(NormalImageProperty); }
            set { SetValue(NormalImageProperty, value); }
        }

        /// <summary>
        /// Untoggled image while the pointer is over the button; same path rules as NormalImage.
        /// </summary>
        public static readonly DependencyProperty HoverImageProperty =
            DependencyProperty.Register("HoverImage", typeof(string), typeof(ImageToggleButton),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsRender, ImageSourceChanged));
        public string HoverImage
        {
            get { return (string)GetValue(HoverImageProperty); }
            set { SetValue(HoverImageProperty, value); }
        }

        /// <summary>
        /// Untoggled image while the button is being pressed.
        /// </summary>
        public static readonly DependencyProperty PressedImageProperty =
            DependencyProperty.Register("PressedImage", typeof(string), typeof(ImageToggleButton),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsRender, ImageSourceChanged));
        public string PressedImage
        {
            get { return (string)GetValue(PressedImageProperty); }
            set { SetValue(PressedImageProperty, value); }
        }

        /// <summary>
        /// Untoggled image while IsEnabled is false.
        /// </summary>
        public static readonly DependencyProperty DisabledImageProperty =
            DependencyProperty.Register("DisabledImage", typeof(string), typeof(ImageToggleButton),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsRender, ImageSourceChanged));
        public string DisabledImage
        {
            get { return (string)GetValue(DisabledImageProperty); }
            set { SetValue(DisabledImageProperty, value); }
        }

        /// <summary>
        /// Counterpart of NormalImage used once IsChecked is true; the next three properties mirror
        /// hover, pressed and disabled for that toggled state.
        /// </summary>
        public static readonly DependencyProperty ToggledImageProperty =
            DependencyProperty.Register("ToggledImage", typeof(string), typeof(ImageToggleButton),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsRender, ImageSourceChanged));
        public string ToggledImage
        {
            get { return (string)GetValue(ToggledImageProperty); }
            set { SetValue(ToggledImageProperty, value); }
        }

        public static readonly DependencyProperty ToggledHoverImageProperty =
            DependencyProperty.Register("ToggledHoverImage", typeof(string), typeof(ImageToggleButton),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsRender, ImageSourceChanged));
        public string ToggledHoverImage
        {
            get { return (string)GetValue(ToggledHoverImageProperty); }
            set { SetValue(ToggledHoverImageProperty, value); }
        }

        public static readonly DependencyProperty ToggledPressedImageProperty =
            DependencyProperty.Register("ToggledPressedImage", typeof(string), typeof(ImageToggleButton),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsRender, ImageSourceChanged));
        public string ToggledPressedImage
        {
            get { return (string)GetValue(ToggledPressedImageProperty); }
            set { SetValue(ToggledPressedImageProperty, value); }
        }

        public static readonly DependencyProperty ToggledDisabledImageProperty =
            DependencyProperty.Register("ToggledDisabledImage", typeof(string), typeof(ImageToggleButton),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsRender, ImageSourceChanged));
        public string ToggledDisabledImage
        {
            get { return (string)GetValue(ToggledDisabledImageProperty); }
            set { SetValue(ToggledDisabledImageProperty, value); }
        }

        private static void ImageSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            StreamResourceInfo sri = Application.GetResourceStream(new Uri("pack://application:,,," + (e.NewValue as string)));
            // The null-conditional skips disposal when GetResourceStream hands back no resource
            // info.
            sri?.Stream.Dispose();
        }

        /// <summary>
        /// Default Hidden keeps the border's layout space while not drawing it, unlike Collapsed.
        /// </summary>
        public static readonly DependencyProperty BorderVisibilityProperty =
            DependencyProperty.Register("BorderVisibility", typeof(Visibility), typeof(ImageToggleButton),
            new FrameworkPropertyMetadata(Visibility.Hidden, FrameworkPropertyMetadataOptions.AffectsRender));
        public Visibility BorderVisibility
        {
            get { return (Visibility)GetValue(BorderVisibilityProperty); }
            set { SetValue(BorderVisibilityProperty, value); }
        }
    }
}
