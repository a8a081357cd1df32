/*
 * Builds and runs the parameterised ABPOS queries that a criteria row drives, plus helpers for
 * cutting strings and reading a DatePicker date. Each Get method starts a command with NewQuery,
 * adds one AND condition and one bound parameter per filter with AddFilter, and passes the command
 * to Query, which runs it through proxy and names the result table ABPOS. OracleDB and proxy must
 * be assigned before any query.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Windows.Controls;
using ReflectionStudio.Core;
using ReflectionStudio.Core.Database;
using ReflectionStudio.Core.Reports;

namespace WPFExcelReport
{
    public class AB05AV95Data
    {
        public OracleConnection OracleDB;

        public IntexReptServBLClient proxy;

        public DExcelAgent exAgent;

        public AB05AV95Data()
        {
        }

        /// <summary>
        /// Sets only exAgent; OracleDB and proxy stay null until assigned.
        /// </summary>
        public AB05AV95Data(Dictionary<string, object> dicParamater)
        {
            exAgent = new DExcelAgent();
        }

        public string Right(string str, int length)
        {
            // Right("0000000012", 8) gives "00000012"; a string no longer than length comes back
            // whole.
            return str.Length > length ? str.Substring(str.Length - length) : str;
        }

        public string GetDate(object sender)
        {
            // A sender that is not a DatePicker throws here; 5 January 2026 gives "20260105", and
            // no selection gives "".
            DatePicker dateChooser = (DatePicker)sender;
            return dateChooser.SelectedDate == null ? "" : dateChooser.SelectedDate.Value.ToString("yyyyMMdd");
        }

        // The broad query: flag, ABPZUGET and the date bounds always, order key, article and factory when given.
        public DataSet GetABPOS(DataRow dwUI)
        {
            OracleCommand orlReadCommand = NewQuery();
            AddFilter(orlReadCommand, "ABPERLKZ", "=", dwUI["ABPERLKZ"]);
            AddFilter(orlReadCommand, "ABPZUGET", "=", dwUI["ABPZUGET"]);
            AddFilter(orlReadCommand, "GISSUEDATE", ">=", dwUI["GISSUEDATE"]);
            AddFilter(orlReadCommand, "FGETDATE", "<=", dwUI["FGETDATE"]);
            foreach (string strColumn in new string[] { "ABPAUFKRS", "ABPART", "LSNAME1" })
            {
                // Blank values add no condition, and so does DBNull, whose ToString is empty; the
                // untrimmed value is what gets bound.
                if (dwUI[strColumn].ToString().Trim().Length > 0)
                {
                    AddFilter(orlReadCommand, strColumn, "=", dwUI[strColumn]);
                }
            }
            return Query(orlReadCommand);
        }

        public DataSet GetABPOSBYABPLFD(DataRow dwUI)
        {
            OracleCommand orlReadCommand = NewQuery();
            AddFilter(orlReadCommand, "ABPAUFKRS", "=", dwUI["ABPAUFKRS"]);
            AddFilter(orlReadCommand, "ABPAUFLFD", "=", dwUI["ABPAUFLFD"]);
            // The value is not trimmed here, so a position of " " still filters; an empty one
            // keeps all positions of the order.
            if (dwUI["ABPAUFPOS"].ToString().Length > 0)
            {
                AddFilter(orlReadCommand, "ABPAUFPOS", "=", dwUI["ABPAUFPOS"]);
            }
            return Query(orlReadCommand);
        }

        // The rows of the lot are merged into setUI, the dataset the grid shows, and returned as well.
        public DataSet GetABPOSBYLOT(ref INTEXDataSet setUI, DataRow dwUI)
        {
            OracleCommand orlReadCommand = NewQuery();
            AddFilter(orlReadCommand, "ABPLOT", "=", dwUI["WBBTP"]);
            DataSet setReturn = Query(orlReadCommand);
            // Because Query named the table ABPOS, Merge adds the rows to setUI's ABPOS table.
            setUI.Merge(setReturn);
            return setReturn;
        }

        private OracleCommand NewQuery()
        {
            OracleCommand orlReadCommand = OracleDB.CreateCommand();
            // "1 = 1" lets every filter start with " AND". The command is only handed to proxy and
            // is not run on OracleDB here.
            orlReadCommand.CommandText = "SELECT * FROM ABPOS WHERE 1 = 1";
            return orlReadCommand;
        }

        private void AddFilter(OracleCommand orlReadCommand, string strColumn, string strOperator, object value)
        {
            // ("FGETDATE", "<=", v) appends " AND FGETDATE <= :FGETDATE" with v bound. Each
            // parameter takes the column's name, so a column is filtered once per command.
            orlReadCommand.CommandText += " AND " + strColumn + " " + strOperator + " :" + strColumn;
            orlReadCommand.Parameters.Add(new OracleParameter(strColumn, value));
        }

        private DataSet Query(OracleCommand orlReadCommand)
        {
            DataSet setReturn = proxy.GetData(orlReadCommand);
            setReturn.Tables[0].TableName = "ABPOS";
            return setReturn;
        }
    }
}
