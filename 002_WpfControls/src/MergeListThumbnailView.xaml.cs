using System.IO;
using System.Windows;
using WpfControls.ViewModel;

namespace WpfControls
{
    /// <summary>
    /// Picks a merge template: the folder of the chosen thumbnail is in selecttemplate after the
    /// dialog closes, or "" when none was chosen.
    /// </summary>
    public partial class MergeListThumbnailView : Window
    {
        public string selecttemplate = "";
        private MergeListThumbnailViewModel _viewModel = new MergeListThumbnailViewModel();

        public MergeListThumbnailView()
        {
            InitializeComponent();
            lbThumbnail.ItemsSource = _viewModel.ThumbnailItems;
        }

        public void SetTemplatePath(string path)
        {
            _viewModel.SetThumbnailList(path);
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            ThumbnailItem item = lbThumbnail.SelectedItem as ThumbnailItem;
            if (item == null)
                return;
            selecttemplate = Path.GetDirectoryName(item.ThumbnailImg.LocalPath);
            DialogResult = true;
        }
    }
}
