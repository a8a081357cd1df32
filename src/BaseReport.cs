using System.Collections.Generic;
using System.Data;
using ReflectionStudio.Core.Reports;

namespace WPFExcelReport
{
    public class BaseReport
    {
        public List<string> columns = new List<string>();

        public DataSet dsSource;

        public DExcelAgent exAgent;

        public BaseReport()
        {
        }

        public BaseReport(Dictionary<string, object> dicParamater)
        {
        }

        // Each data row on its own sheet row from startRow on, the listed columns in list order from startCol on.
        public void FillInData(List<string> columns, DataTable tbData, int startRow, int startCol)
        {
            int row = startRow;
            foreach (DataRow dwData in tbData.Rows)
            {
                for (int i = 0; i < columns.Count; i++)
                {
                    exAgent.SetCellValue(row, startCol + i, dwData[columns[i]]);
                }
                row++;
            }
        }
    }
}
