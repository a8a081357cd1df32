/*
 * Builds a planning workbook from the ABPOS table of the inherited data set. The parameter
 * constructor stores the company, the file and the ordered column list. WriteExcelReport then
 * opens a fixed template and adds a sheet, named by the current time, to a workbook path carrying
 * today's date. It fills the sheet's rows from ABPOS and saves.
 */
using System.Collections;
using System.Collections.Generic;

namespace WPFExcelReport
{
    public class AB05AV95Report : BaseReport
    {
        string strCompany = "ZENVAREL";
        string strExcelFile = "";

        public AB05AV95Report()
        { }

        public AB05AV95Report(Dictionary<string, object> dicParamater)
            : base(dicParamater)
        {
            strCompany = dicParamater["Company"].ToString().Trim();
            strExcelFile = dicParamater["ExcelFile"].ToString().Trim();

            // Clearing first leaves only these fields, and the list is passed in this order to
            // FillInData.
            columns.Clear();
            columns.Add("FPRODUCER");
            columns.Add("GPRODUCER");
            columns.Add("GISSUEDATE");
            columns.Add("ARTICLE");
            columns.Add("SIZEBATCHNO");
            columns.Add("ABPLOT");
            columns.Add("GPCNUM");
            columns.Add("GMETER");
            columns.Add("ABPLIEFDAT");
            columns.Add("FGETDATE");
            columns.Add("FNGRDIFF");
            columns.Add("FPCNUM");
            columns.Add("FMETER");
            columns.Add("FGWASTAGE");
            columns.Add("ABPBESCHICH");
        }

        public void WriteExcelReport(string fileType)
        {
            Queue intexQueue = new Queue();
            string strFileFolder = "";
            string strSheet = "";
            string strProg = "AB05AV95";

            // This replaces the ExcelFile value read in the constructor, so the template path is
            // fixed.
            strExcelFile = @"ZENVAREL\ZENVARELPlanningReport.xls";
            string strFile = @"C:\intex.w\Report\" + strExcelFile;

            exAgent.Open(strFile);
            exAgent.Company = strCompany;
            exAgent.strExcelFile = strExcelFile;

            string strYMD = System.DateTime.Now.ToString("yyyyMMdd");

            strFileFolder = "Planning\\后整理\\FB" + strYMD + ".xls";
            // Runs on the same day share one dated file, and each gets its own sheet unless two
            // runs start within the same second.
            strSheet = System.DateTime.Now.ToString("HHmmss");
            exAgent.CreateNewSheet(strFileFolder, strProg, strSheet, "", "");

            FillInData(columns, dsSource.Tables["ABPOS"], 2, 1);

            if (exAgent != null)
            {
                exAgent.Save("");
                exAgent.Close();
            }
        }
    }
}
