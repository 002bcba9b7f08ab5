/*
 * Checks that StickerlistViewModel lays out a folder's PNG stickers in a grid and points each item
 * at its own file.
 */
using System;
using System.IO;
using System.Linq;
using WpfControls.ViewModel;
using Xunit;

namespace WpfControls.Tests
{
    public class StickerListTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public StickerListTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void FolderStickersPointAtTheirFilesFiveToARow()
        {
            // Six files, one more than a row holds: index i lands at column i % 5 and row i / 5,
            // so the sixth file (index 5) wraps to column 0, row 1.
            for (int i = 1; i <= 6; i++)
                File.WriteAllText(Path.Combine(_folder, i + ".png"), "");

            var viewModel = new StickerlistViewModel();
            viewModel.SetStickerList(_folder);

            Assert.Equal(new[] { 0, 1, 2, 3, 4, 0 }, viewModel.MenuItems.Select(item => item.ItemCol));
            Assert.Equal(new[] { 0, 0, 0, 0, 0, 1 }, viewModel.MenuItems.Select(item => item.ItemRow));
            Assert.All(viewModel.MenuItems, item => Assert.True(File.Exists(item.IconUri.LocalPath), item.IconUri.LocalPath));
        }
    }
}
