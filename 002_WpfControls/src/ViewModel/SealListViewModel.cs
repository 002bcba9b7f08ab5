/*
 * Builds the list of seal entries a view binds to. SetSealList splits a '|'-separated string of
 * "caption,absolute icon URI" pairs into SealItem objects with command ids Seal_0, Seal_1 and so
 * on. It then always appends a fixed management entry whose icon is a relative resource URI.
 * SealItem is a bindable record of caption, command id, icon, visibility, enabled flag, grid
 * position and foreground brush.
 */
namespace WpfControls.ViewModel;

using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

using WpfControls.Helpers;

public class SealItem : ObservableObject
{
    private string _cmdId;
    public string CmdId
    {
        get => this._cmdId;
        set { this._cmdId = value; this.OnPropertyChanged(nameof(this.CmdId)); }
    }

    private string _caption;
    public string Caption
    {
        get => this._caption;
        set { this._caption = value; this.OnPropertyChanged(nameof(this.Caption)); }
    }

    private Visibility _itemVisibility;
    public Visibility ItemVisibility
    {
        get => this._itemVisibility;
        set { this._itemVisibility = value; this.OnPropertyChanged(nameof(this.ItemVisibility)); }
    }

    private Uri _iconUri;
    public Uri IconUri
    {
        get => this._iconUri;
        set { this._iconUri = value; this.OnPropertyChanged(nameof(this.IconUri)); }
    }

    private bool _isEnable = true;
    public bool IsEnable
    {
        get => this._isEnable;
        set { this._isEnable = value; this.OnPropertyChanged(nameof(this.IsEnable)); }
    }

    private int _itemRow;
    public int ItemRow
    {
        get => this._itemRow;
        set { this._itemRow = value; this.OnPropertyChanged(nameof(this.ItemRow)); }
    }

    private int _itemCol;
    public int ItemCol
    {
        get => this._itemCol;
        set { this._itemCol = value; this.OnPropertyChanged(nameof(this.ItemCol)); }
    }

    private Brush _foregroundColor = Brushes.White;
    public Brush ForegroundColor
    {
        get => this._foregroundColor;
        set { this._foregroundColor = value; this.OnPropertyChanged(nameof(this.ForegroundColor)); }
    }
}

public class SealListViewModel
{
    /// <summary>
    /// This is a public field. As an ObservableCollection, its Clear and Add calls raise
    /// collection-change events for any bound list.
    /// </summary>
    public ObservableCollection<SealItem> SealItems = new();

    public void SetSealList(string path)
    {
        // Clearing first makes each call replace the list. With a null or blank path, the result
        // is just the management entry.
        this.SealItems.Clear();
        SealItem item;

        if (!string.IsNullOrWhiteSpace(path))
        {
            var infos = path.Split('|');

            if (infos.Count() > 0)
            {
                int idx = 0;
                foreach (var info in infos)
                {
                    item = new SealItem();
                    var infoMap = info.Split(',');
                    item.Caption = infoMap[0];
                    // Ids follow segment order, so the third segment becomes Seal_2.
                    item.CmdId   = "Seal_" + idx;
                    item.IconUri = new Uri(infoMap[1], UriKind.Absolute);

                    this.SealItems.Add(item);
                    idx++;
                }
            }
        }

        // The management entry is added after the parsed seals, so it is always last, and it is
        // added even when path is blank.
        item = new();
        item.Caption = "디지털도장 관리";
        item.CmdId   = "ID_SEAL_MANAGE";
        item.IconUri = new Uri("/WpfControls;component/Resources/Images/lp09_stamp_nor.png", UriKind.Relative);
        this.SealItems.Add(item);
    }
}
