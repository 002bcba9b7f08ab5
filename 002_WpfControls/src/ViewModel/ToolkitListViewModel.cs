/*
 * Describes one toolkit entry for binding: its submenu group, name, WPF Style, checked and enabled
 * flags, visibility of a "more" element, background brush, margin and order. Each setter raises
 * PropertyChanged. ToolkitViewModel exposes a single static collection of these items, shared by
 * all code that reaches the class.
 */
namespace WpfControls.ViewModel;

using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;

using WpfControls.Helpers;

public class ToolkitItem : ObservableObject
{
    private SubMenuItem.SUBMENU_GROUP _group;
    public SubMenuItem.SUBMENU_GROUP Group
    {
        get => this._group;
        set { this._group = value; this.OnPropertyChanged(nameof(this.Group)); }
    }

    private string _name;
    public string Name
    {
        get => this._name;
        set { this._name = value; this.OnPropertyChanged(nameof(this.Name)); }
    }

    private Style _style;
    public Style Style
    {
        get => this._style;
        set { this._style = value; this.OnPropertyChanged(nameof(this.Style)); }
    }

    private bool _isChecked = false;
    public bool IsChecked
    {
        get => this._isChecked;
        set { this._isChecked = value; this.OnPropertyChanged(nameof(this.IsChecked)); }
    }

    private Visibility _visibilityMore = Visibility.Visible;
    public Visibility VisibilityMore
    {
        get => this._visibilityMore;
        set { this._visibilityMore = value; this.OnPropertyChanged(nameof(this.VisibilityMore)); }
    }

    /// <summary>
    /// BrushConverter parses the default brush from a hex string once per new item. Each item
    /// therefore starts with its own brush object rather than a shared one.
    /// </summary>
    private Brush _backgroundcolor = (Brush)new BrushConverter().ConvertFrom("#FF3F3F46");
    public Brush BackgroundColor
    {
        get => this._backgroundcolor;
        set { this._backgroundcolor = value; this.OnPropertyChanged(nameof(this.BackgroundColor)); }
    }

    private int _margin = 2;
    public int Margin
    {
        get => this._margin;
        set { this._margin = value; this.OnPropertyChanged(nameof(this.Margin)); }
    }

    private bool _isEnabled = true;
    public bool IsEnabled
    {
        get => this._isEnabled;
        set { this._isEnabled = value; this.OnPropertyChanged(nameof(this.IsEnabled)); }
    }

    /// <summary>
    /// Order starts at 1 for every item, and nothing in this file sorts by it.
    /// </summary>
    private int _order = 1;
    public int Order
    {
        get => this._order;
        set { this._order = value; this.OnPropertyChanged(nameof(this.Order)); }
    }
}

public class ToolkitViewModel
{
    /// <summary>
    /// Because it is public and static, all code sees one list for the life of the process, and
    /// nothing here clears it.
    /// </summary>
    public static ObservableCollection<ToolkitItem> _toolkitItems = new();
}
