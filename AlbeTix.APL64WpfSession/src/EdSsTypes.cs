using System.ComponentModel;
using System.Runtime.CompilerServices;
using SpreadsheetGear;

namespace AlbeTix.APL64WpfSession
{
    /// <summary>
    /// One worksheet of the spreadsheet editor's workbook, with whether the user picked it.
    /// </summary>
    public class EdSsWorksheetSelection : INotifyPropertyChanged
    {
        private string _WorksheetName;
        private bool _WorksheetSelected;

        public string WorksheetName
        {
            get => _WorksheetName;
            set { _WorksheetName = value; OnPropertyChanged(); }
        }

        public bool WorksheetSelected
        {
            get => _WorksheetSelected;
            set { _WorksheetSelected = value; OnPropertyChanged(); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    /// <summary>
    /// One level of the spreadsheet editor's sort: the column (by name, such as "B") and its order.
    /// </summary>
    public class EdSsSortLevel
    {
        public string colName { get; set; }
        public SortOrder sortOrder { get; set; }
    }
}
