// Replacement for Excel's interop: an Excel that only opens workbooks for reading.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlPlatform { xlWindows = 2 }

    public enum XlCellType { xlCellTypeLastCell = 11 }

    public class Application
    {
        private readonly Workbooks _workbooks = new Workbooks();

        public bool Visible { get; set; }

        public string Version
        {
            get { return "16.0"; }
        }

        public Workbooks Workbooks
        {
            get { return _workbooks; }
        }

        public void Quit()
        {
        }
    }
}
