// Stand-in for the host's Excel agent: where the real one drives Excel, this one writes .xls workbooks with NPOI.
using System;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace ReflectionStudio.Core.Reports
{
    public class DExcelAgent
    {
        public string Company;

        public string strExcelFile;

        private HSSFWorkbook template;

        private HSSFWorkbook workbook;

        private ISheet sheet;

        private string strFileFolder;

        public void Open(string strFile)
        {
            using (FileStream stream = File.OpenRead(LocalPath(strFile)))
            {
                template = new HSSFWorkbook(stream);
            }
        }

        // Adds a copy of templateSheet named sheetName to the day's workbook, or to the template when there is none yet.
        public void CreateNewSheet(string fileFolder, string templateSheet, string sheetName, string strArg4, string strArg5)
        {
            strFileFolder = LocalPath(fileFolder);
            workbook = template;
            if (File.Exists(strFileFolder))
            {
                using (FileStream stream = File.OpenRead(strFileFolder))
                {
                    workbook = new HSSFWorkbook(stream);
                }
            }
            sheet = workbook.CloneSheet(workbook.GetSheetIndex(templateSheet));
            workbook.SetSheetName(workbook.GetSheetIndex(sheet), sheetName);
        }

        // Row and column are numbered from 1, as Excel's cells are.
        public void SetCellValue(int row, int col, object value)
        {
            IRow sheetRow = sheet.GetRow(row - 1) ?? sheet.CreateRow(row - 1);
            ICell cell = sheetRow.CreateCell(col - 1);
            if (value is decimal || value is double || value is int)
            {
                cell.SetCellValue(Convert.ToDouble(value));
            }
            else
            {
                cell.SetCellValue(value.ToString());
            }
        }

        public void Save(string strFile)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(strFileFolder)));
            using (FileStream stream = File.Create(strFileFolder))
            {
                workbook.Write(stream);
            }
        }

        public void Close()
        {
            template = null;
            workbook = null;
            sheet = null;
        }

        // C:\intex.w\ is the host's install folder: here the program's own folder. Backslashes become the local separator.
        private static string LocalPath(string strPath)
        {
            if (strPath.StartsWith(@"C:\intex.w\", StringComparison.OrdinalIgnoreCase))
            {
                strPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, strPath.Substring(11));
            }
            return strPath.Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
