using System;
using System.Windows;

namespace WpfControls.Controls
{
    /// <summary>
    /// Push button that shows an image for each of its states; the image properties are those of
    /// ToolbarToggleButton.
    /// </summary>
    class ToolbarButton : System.Windows.Controls.Button
    {
        static ToolbarButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ToolbarButton), new FrameworkPropertyMetadata(typeof(ToolbarButton)));
        }

        public static readonly DependencyProperty ImageWidthProperty = ToolbarToggleButton.ImageWidthProperty.AddOwner(typeof(ToolbarButton),
            new FrameworkPropertyMetadata((double)30, FrameworkPropertyMetadataOptions.AffectsRender));
        public double ImageWidth
        {
            get { return (double)GetValue(ImageWidthProperty); }
            set { SetValue(ImageWidthProperty, value); }
        }

        public static readonly DependencyProperty ImageHeightProperty = ToolbarToggleButton.ImageHeightProperty.AddOwner(typeof(ToolbarButton),
            new FrameworkPropertyMetadata((double)30, FrameworkPropertyMetadataOptions.AffectsRender));
        public double ImageHeight
        {
            get { return (double)GetValue(ImageHeightProperty); }
            set { SetValue(ImageHeightProperty, value); }
        }

        public static readonly DependencyProperty NormalImageProperty = ToolbarToggleButton.NormalImageProperty.AddOwner(typeof(ToolbarButton),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsRender, ImageSourceChanged));
        public string NormalImage
        {
            get { return (string)GetValue(NormalImageProperty); }
            set { SetValue(NormalImageProperty, value); }
        }

        public static readonly DependencyProperty HoverImageProperty = ToolbarToggleButton.HoverImageProperty.AddOwner(typeof(ToolbarButton),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsRender, ImageSourceChanged));
        public string HoverImage
        {
            get { return (string)GetValue(HoverImageProperty); }
            set { SetValue(HoverImageProperty, value); }
        }

        public static readonly DependencyProperty PressedImageProperty = ToolbarToggleButton.PressedImageProperty.AddOwner(typeof(ToolbarButton),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.AffectsRender, ImageSourceChanged));
        public string PressedImage
        {
            get { return (string)GetValue(PressedImageProperty); }
            set { SetValue(PressedImageProperty, value); }
        }

        public static readonly DependencyProperty DisabledImageProperty = ToolbarToggleButton.DisabledImageProperty.AddOwner(typeof(ToolbarButton),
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

        public static readonly DependencyProperty BorderVisibilityProperty = ToolbarToggleButton.BorderVisibilityProperty.AddOwner(typeof(ToolbarButton),
            new FrameworkPropertyMetadata(Visibility.Hidden, FrameworkPropertyMetadataOptions.AffectsRender));
        public Visibility BorderVisibility
        {
            get { return (Visibility)GetValue(BorderVisibilityProperty); }
            set { SetValue(BorderVisibilityProperty, value); }
        }
    }
}
