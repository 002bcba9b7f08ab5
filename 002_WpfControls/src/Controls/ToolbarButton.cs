using System.Windows;

namespace WpfControls.Controls
{
    /// <summary>
    /// Push button of the toolbars, with the image properties of ImageButton and a theme style of
    /// its own, as ToolbarToggleButton is to ImageToggleButton.
    /// </summary>
    class ToolbarButton : ImageButton
    {
        static ToolbarButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ToolbarButton), new FrameworkPropertyMetadata(typeof(ToolbarButton)));
        }
    }
}
