// Does the host application's part: hands AB05AV95 its parameters, sets it up and shows it. Runs on Windows only.
using System;
using System.Collections.Generic;
using System.Data.OracleClient;
using System.Windows;
using ReflectionStudio.Core;
using WPFExcelReport;

namespace AB05AV95Example
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Dictionary<string, object> dicParamater = new Dictionary<string, object>();
            dicParamater["OracleDB"] = new OracleConnection();
            dicParamater["proxy"] = new IntexReptServBLClient();
            dicParamater["Company"] = "ZENVAREL";
            dicParamater["ExcelFile"] = @"ZENVAREL\ZENVARELPlanningReport.xls";
            AB05AV95 document = new AB05AV95();
            document.SetUp(dicParamater);
            new Application().Run(new Window { Title = document.Title, Content = document });
        }
    }
}
