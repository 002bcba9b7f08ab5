/*
 * Defines a toolbar toggle button whose look is driven by dependency properties: two image sizes,
 * eight image paths and a border visibility. The paths cover the normal, hover, pressed and
 * disabled states, once untoggled and once toggled. Nothing in this class chooses among them, so
 * the style applied to the control has to read them. Every path property shares one change
 * callback that opens the named application resource, so each new path is checked when it is
 * assigned. All of these properties are flagged AffectsRender, so any change invalidates
 * rendering.
 */
using DevExpress.Xpf.Core;
using System;
using System.Windows;

namespace WpfControls.Controls
{
    class ToolbarToggleButton : System.Windows.Controls.Primitives.ToggleButton
    {
        /// <summary>
        /// Overriding the default style key makes WPF look up a style keyed by ToolbarToggleButton
        /// instead of reusing the ToggleButton style, so a template that uses the image properties
        /// below can be applied to this type.
        /// </summary>
        static ToolbarToggleButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ToolbarToggleButton), new FrameworkPropertyMetadata(typeof(ToolbarToggleButton)));
        }

        public double ImageWidth
        {
            get { return (double)GetValue(ImageWidthProperty); }
            set { SetValue(ImageWidthProperty, value); }
        }
        /// <summary>
        /// Registered with a default of 30.0, and ImageHeight below mirrors it; both are only
        /// stored here and take effect through whatever binds to them.
        /// </summary>
        public static readonly DependencyProperty ImageWidthProperty = DependencyProperty.Register("ImageWidth",
                 typeof(double), typeof(ToolbarToggleButton), new FrameworkPropertyMetadata(30.0, FrameworkPropertyMetadataOptions.AffectsRender));
        public double ImageHeight
        {
            get { return (double)GetValue(ImageHeightProperty); }
            set { SetValue(ImageHeightProperty, value); }
        }
        public static readonly DependencyProperty ImageHeightProperty = DependencyProperty.Register("ImageHeight",
                 typeof(double), typeof(ToolbarToggleButton), new FrameworkPropertyMetadata(30.0, FrameworkPropertyMetadataOptions.AffectsRender));
        public String NormalImage
        {
            get { return (String)GetValue(NormalImageProperty); }
            set { SetValue(NormalImageProperty, value); }
        }
        /// <summary>
        /// WPF runs the callback only when the value changes, so the registered default is never
        /// passed through ImageSourceChanged.
        /// </summary>
        public static readonly DependencyProperty NormalImageProperty = DependencyProperty.Register("NormalImage", typeof(String), typeof(ToolbarToggleButton), new FrameworkPropertyMetadata("",
            FrameworkPropertyMetadataOptions.AffectsRender, ImageSourceChanged));
        public String HoverImage
        {
            get { return (String)GetValue(HoverImageProperty); }
            set { SetValue(HoverImageProperty, value); }
        }
        public static readonly DependencyProperty HoverImageProperty = DependencyProperty.Register("HoverImage", typeof(String), typeof(ToolbarToggleButton), new FrameworkPropertyMetadata("",
            FrameworkPropertyMetadataOptions.AffectsRender, ImageSourceChanged));
        public String PressedImage
        {
            get { return (String)GetValue(PressedImageProperty); }
            set { SetValue(PressedImageProperty, value); }
        }
        public static readonly DependencyProperty PressedImageProperty = DependencyProperty.Register("PressedImage", typeof(String), typeof(ToolbarToggleButton), new FrameworkPropertyMetadata("",
            FrameworkPropertyMetadataOptions.AffectsRender, ImageSourceChanged));
        public String DisabledImage
        {
            get { return (String)GetValue(DisabledImageProperty); }
            set { SetValue(DisabledImageProperty, value); }
        }
        public static readonly DependencyProperty DisabledImageProperty = DependencyProperty.Register("DisabledImage", typeof(String), typeof(ToolbarToggleButton), new FrameworkPropertyMetadata("",
            FrameworkPropertyMetadataOptions.AffectsRender, ImageSourceChanged));

        /// <summary>
        /// The four Toggled paths repeat the normal, hover, pressed and disabled set for the
        /// checked state, registered the same way and with the same callback.
        /// </summary>
        public String ToggledImage
        {
            get { return (String)GetValue(ToggledImageProperty); }
            set { SetValue(ToggledImageProperty, value); }
        }
        public static readonly DependencyProperty ToggledImageProperty = DependencyProperty.Register("ToggledImage", typeof(String), typeof(ToolbarToggleButton), new FrameworkPropertyMetadata("",
            FrameworkPropertyMetadataOptions.AffectsRender, ImageSourceChanged));
        public String ToggledHoverImage
        {
            get { return (String)GetValue(ToggledHoverImageProperty); }
            set { SetValue(ToggledHoverImageProperty, value); }
        }
        public static readonly DependencyProperty ToggledHoverImageProperty = DependencyProperty.Register("ToggledHoverImage", typeof(String), typeof(ToolbarToggleButton), new FrameworkPropertyMetadata("",
            FrameworkPropertyMetadataOptions.AffectsRender, ImageSourceChanged));
        public String ToggledPressedImage
        {
            get { return (String)GetValue(ToggledPressedImageProperty); }
            set { SetValue(ToggledPressedImageProperty, value); }
        }
        public static readonly DependencyProperty ToggledPressedImageProperty = DependencyProperty.Register("ToggledPressedImage", typeof(String), typeof(ToolbarToggleButton), new FrameworkPropertyMetadata("",
            FrameworkPropertyMetadataOptions.AffectsRender, ImageSourceChanged));
        public String ToggledDisabledImage
        {
            get { return (String)GetValue(ToggledDisabledImageProperty); }
            set { SetValue(ToggledDisabledImageProperty, value); }
        }
        public static readonly DependencyProperty ToggledDisabledImageProperty = DependencyProperty.Register("ToggledDisabledImage", typeof(String), typeof(ToolbarToggleButton), new FrameworkPropertyMetadata("",
            FrameworkPropertyMetadataOptions.AffectsRender, ImageSourceChanged));

        private static void ImageSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            Application.GetResourceStream(new Uri("pack://application:,,," + (String)e.NewValue))?.Stream.Dispose();
        }

        /// <summary>
        /// The default is Hidden, and in WPF a Hidden element still takes its layout space, unlike
        /// Collapsed.
        /// </summary>
        public static readonly DependencyProperty BorderVisibilityProperty = DependencyProperty.Register("BorderVisibility",
                 typeof(Visibility), typeof(ToolbarToggleButton), new FrameworkPropertyMetadata(Visibility.Hidden, FrameworkPropertyMetadataOptions.AffectsRender));
        public Visibility BorderVisibility
        {
            get { return (Visibility)GetValue(BorderVisibilityProperty); }
            set { SetValue(BorderVisibilityProperty, value); }
        }

    }
}
