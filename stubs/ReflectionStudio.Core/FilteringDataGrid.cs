// Stand-in for the host application's filtering grid: a plain DataGrid.
using System.Windows.Controls;

namespace Labs.Filtering
{
    public class FilteringDataGrid : DataGrid
    {
    }
}
