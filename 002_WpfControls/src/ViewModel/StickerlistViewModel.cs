/*
 * Fills a bindable sticker grid from the files of one folder. SetStickerList makes one StickerItem
 * per file, with an absolute icon URI and a row and column that place items five per row.
 * StickerItem holds only the icon URI and grid position, and each raises PropertyChanged when set.
 */
namespace WpfControls.ViewModel;


using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;

using WpfControls.Helpers;

public class StickerItem : ObservableObject
{
    private Uri _iconUri;
    public Uri IconUri
    {
        get => this._iconUri;
        set { this._iconUri = value; this.OnPropertyChanged(nameof(this.IconUri)); }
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
        set { this._itemCol = value; this.OnPropertyChanged(nameof(ItemCol)); }
    }
}

public class StickerlistViewModel
{
    public ObservableCollection<StickerItem> MenuItems = new();

    public void SetStickerList(string path)
    {
        // The list is cleared before the path is checked, so an empty path or a missing folder
        // leaves it empty.
        this.MenuItems.Clear();
        StickerItem item;

        if (path.Length > 0)
        {
            DirectoryInfo directoryInfo = new(path);
            if (!directoryInfo.Exists) return;

            int row = 0;
            int col = 0;
            // Every file in the folder is taken, whatever its type, in the order GetFiles returns
            // them.
            foreach (FileInfo file in directoryInfo.GetFiles())
            {
                item = new();
                var filename    = file.Name;
                var imgFullPath = path + "\\" + filename;
                item.IconUri = new Uri(imgFullPath, UriKind.Absolute);

                // Lays items out five to a row: index 7 gives row 1, column 7 % 5 = 2.
                row = col / 5;
                item.ItemRow = row;
                item.ItemCol = col % 5;
                col++;

                this.MenuItems.Add(item);
            }
        }

    }
}
