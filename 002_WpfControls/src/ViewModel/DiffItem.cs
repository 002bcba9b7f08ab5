/*
 * Holds bindable display values for a comparison toolbar: a width, total, current and compared
 * page numbers, a difference count and a zoom label. Pages and counts are kept as strings, and
 * each setter raises a change notification under its property's name.
 */
using WpfControls.Helpers;

namespace WpfControls.ViewModel
{
    public class DiffItem : ObservableObject
    {
        private int _toolwidth = 900;
        private string _totalPage = "50";
        private string _curPage = "0";
        private string _diffPage = "0";
        private string _diffCount = "0";
        private string _curZoom = "100%";

        public int ToolWidth
        {
            get => _toolwidth;
            set
            {
                _toolwidth = value;
                OnPropertyChanged("ToolWidth");
            }
        }

        public string TotalPage
        {
            get => _totalPage;
            set
            {
                _totalPage = value;
                OnPropertyChanged("TotalPage");
            }
        }

        public string CurPage
        {
            get => _curPage;
            set
            {
                _curPage = value;
                OnPropertyChanged("CurPage");
            }
        }

        public string DiffPage
        {
            get => _diffPage;
            set
            {
                _diffPage = value;
                OnPropertyChanged("DiffPage");
            }
        }

        public string DiffCount
        {
            get => _diffCount;
            set
            {
                _diffCount = value;
                OnPropertyChanged("DiffCount");
            }
        }

        public string CurZoom
        {
            get => _curZoom;
            set
            {
                // Callers pass the bare number and the setter appends the percent sign, so setting
                // "150" stores "150%". The default "100%" is already in display form.
                _curZoom = value + "%";
                OnPropertyChanged("CurZoom");
            }
        }
    }
}
