/*
 * Fills two ABPOS rows for every column the report lists and writes them with WriteExcelReport
 * through the NPOI agent. It then reopens the day's .xls and checks the last sheet: row 0 must
 * hold the names of the first 15 columns, and rows 1 and 2 the two rows' values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using ReflectionStudio.Core.Database;
using Xunit;

namespace WPFExcelReport.Tests
{
    public class ReportTests
    {
        [Fact]
        public void WriteExcelReportPutsTheRowsUnderTheTemplateHeader()
        {
            Dictionary<string, object> dicParamater = new Dictionary<string, object>
            {
                { "Company", "ZENVAREL" }, { "ExcelFile", @"ZENVAREL\ZENVARELPlanningReport.xls" }
            };
            AB05AV95Report report = new AB05AV95Report(dicParamater);
            report.dsSource = new INTEXDataSet();
            for (int r = 1; r <= 2; r++)
            {
                System.Data.DataRow dwData = report.dsSource.Tables["ABPOS"].Rows.Add();
                foreach (string strColumn in report.columns)
                {
                    // Decimal columns get 1.5 and 2.5; other columns get the column's name with
                    // the row number appended. Every listed column must exist in the stub's ABPOS
                    // table.
                    dwData[strColumn] = dwData.Table.Columns[strColumn].DataType == typeof(decimal) ? (object)(r + 0.5m) : strColumn + r;
                }
            }
            // The path is relative to the working directory and dated with today's yyyyMMdd.
            string strFile = Path.Combine("Planning", "后整理", "FB" + DateTime.Now.ToString("yyyyMMdd") + ".xls");
            report.exAgent = new AB05AV95Data(dicParamater).exAgent;

            report.WriteExcelReport("EXCEL");

            ISheet sheet;
            using (FileStream stream = File.OpenRead(strFile))
            {
                HSSFWorkbook workbook = new HSSFWorkbook(stream);
                // The sheet the report adds is read as the last one.
                sheet = workbook.GetSheetAt(workbook.NumberOfSheets - 1);
            }
            for (int c = 0; c < 15; c++)
            {
                string strColumn = report.columns[c];
                Assert.Equal(strColumn, sheet.GetRow(0).GetCell(c).StringCellValue);
                for (int r = 1; r <= 2; r++)
                {
                    ICell cell = sheet.GetRow(r).GetCell(c);
                    // Numbers compare as text, so 1.5m and the cell's 1.5 both print as "1.5".
                    Assert.Equal(report.dsSource.Tables["ABPOS"].Rows[r - 1][strColumn].ToString(),
                        cell.CellType == CellType.Numeric ? cell.NumericCellValue.ToString() : cell.StringCellValue);
                }
            }
        }
    }
}
