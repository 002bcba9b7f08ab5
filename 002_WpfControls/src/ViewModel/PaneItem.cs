/*
 * Holds bindable state for one pane entry: a name, a WPF Style to apply, and checked and enabled
 * flags. Each setter stores the value and raises PropertyChanged with the property's name so bound
 * controls refresh. New items start unchecked and enabled.
 */
namespace WpfControls.ViewModel;

using System.Windows;

using WpfControls.Helpers;

public class PaneItem : ObservableObject
{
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

    private bool _isEnabled = true; // 기본값 true
    public bool IsEnabled
    {
        get => this._isEnabled;
        set { this._isEnabled = value; this.OnPropertyChanged(nameof(this.IsEnabled)); }
    }

}
