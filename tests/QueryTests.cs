using System.Data;
using System.Data.OracleClient;
using System.Linq;
using Npgsql;
using ReflectionStudio.Core;
using ReflectionStudio.Core.Database;
using Xunit;

namespace WPFExcelReport.Tests
{
    // Runs on the PostgreSQL database of the report-service stand-in; the tests of one class run one after another.
    public class QueryTests
    {
        /// <summary>
        /// exAgent stays null here. The OracleConnection needs no connection string because it only
        /// creates commands.
        /// </summary>
        private AB05AV95Data m_Data = new AB05AV95Data { OracleDB = new OracleConnection(), proxy = new IntexReptServBLClient() };

        // Each row: ABPAUFKRS ABPAUFLFD ABPAUFPOS ABPERLKZ ABPZUGET ABPART LSNAME1 GISSUEDATE FGETDATE ABPLOT, '_' for a blank.
        private static void Load(params string[] rows)
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(new IntexReptServBLClient().ConnectionString))
            {
                connection.Open();
                new NpgsqlCommand("DELETE FROM ABPOS", connection).ExecuteNonQuery();
                foreach (string row in rows)
                {
                    NpgsqlCommand command = new NpgsqlCommand("INSERT INTO ABPOS (ABPAUFKRS, ABPAUFLFD, ABPAUFPOS, ABPERLKZ, ABPZUGET, ABPART,"
                        + " LSNAME1, GISSUEDATE, FGETDATE, ABPLOT, GPCNUM) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, 12.5)", connection);
                    // Each row needs ten space-separated tokens, one for each placeholder p0 to
                    // p9. '_' stores a single space, as in a blank ABPERLKZ flag, and every row
                    // gets GPCNUM 12.5.
                    string[] values = row.Split(' ');
                    for (int i = 0; i < values.Length; i++)
                    {
                        command.Parameters.AddWithValue("p" + i, values[i].Replace('_', ' '));
                    }
                    command.ExecuteNonQuery();
                }
            }
        }

        // The criteria row as btnQuery_Click fills it when only the defaults are given.
        private static DataRow Criteria()
        {
            DataTable tableUI = new DataTable("UIData");
            foreach (string strColumn in "ABPERLKZ ABPAUFKRS ABPAUFLFD ABPAUFPOS LSNAME1 WBBTP ABPZUGET ABPART GISSUEDATE FGETDATE".Split(' '))
            {
                tableUI.Columns.Add(strColumn, typeof(string));
            }
            // Values follow the column order: a blank flag, ABPZUGET "0", and dates from 20000101
            // to 29990101. The empty strings and nulls (stored as DBNull) make GetABPOS skip order
            // key, article and factory.
            return tableUI.Rows.Add(" ", "", "", "", null, null, "0", "", "20000101", "29990101");
        }

        private static string[] Keys(DataSet setResult)
        {
            // The keys are sorted, so the database's row order does not matter; a key reads like
            // "000042-002".
            return setResult.Tables["ABPOS"].Rows.Cast<DataRow>().Select(dw => dw["ABPAUFLFD"] + "-" + dw["ABPAUFPOS"]).OrderBy(s => s).ToArray();
        }

        [Fact]
        public void BroadQueryKeepsRowsMatchingFlagDatesAndFactory()
        {
            Load("T1 000001 001 J 0 ART 00000012 20260105 20260110 L1",
                "T2 000002 001 J 0 ART 00000012 20260101 20260131 L1",
                "T1 000003 001 _ 0 ART 00000012 20260105 20260110 L1",
                "T1 000004 001 J 1 ART 00000012 20260105 20260110 L1",
                "T1 000005 001 J 0 ART 00000012 20251231 20260110 L1",
                "T1 000006 001 J 0 ART 00000012 20260105 20260201 L1",
                "T1 000007 001 J 0 ART 00000013 20260105 20260110 L1");
            DataRow dwUI = Criteria();
            dwUI["ABPERLKZ"] = "J";
            dwUI["GISSUEDATE"] = "20260101";
            dwUI["FGETDATE"] = "20260131";
            // "0000000012" cut to eight characters gives the factory "00000012".
            dwUI["LSNAME1"] = m_Data.Right("00000000" + "12", 8);

            // Rows 3 to 7 fail in turn on the blank flag, ABPZUGET 1, issue date 20251231, get
            // date 20260201 and factory 00000013. Row 2 passes with both of its dates on the
            // bounds.
            Assert.Equal(new[] { "000001-001", "000002-001" }, Keys(m_Data.GetABPOS(dwUI)));
            dwUI["ABPAUFKRS"] = "T2";
            Assert.Equal(new[] { "000002-001" }, Keys(m_Data.GetABPOS(dwUI)));
        }

        [Fact]
        public void KeyedQueryFiltersByOrderAndPositionWhenGiven()
        {
            Load("T1 000042 001 J 0 ART 00000012 20260105 20260110 L1",
                "T1 000042 002 J 0 ART 00000012 20260105 20260110 L1",
                "T1 000043 001 J 0 ART 00000012 20260105 20260110 L1",
                "T2 000042 001 J 0 ART 00000012 20260105 20260110 L1");
            DataRow dwUI = Criteria();
            dwUI["ABPAUFKRS"] = "T1";
            // Pads 42 to "000042". ABPAUFPOS is still empty, so both positions of T1's order come
            // back, while 000043 and the T2 row are left out.
            dwUI["ABPAUFLFD"] = m_Data.Right("000000" + "42", 6);

            Assert.Equal(new[] { "000042-001", "000042-002" }, Keys(m_Data.GetABPOSBYABPLFD(dwUI)));
            dwUI["ABPAUFPOS"] = m_Data.Right("000" + "2", 3);
            Assert.Equal(new[] { "000042-002" }, Keys(m_Data.GetABPOSBYABPLFD(dwUI)));
        }

        [Fact]
        public void LotQueryLeavesItsRowsInTheGivenDataSet()
        {
            Load("T1 000001 001 J 0 ART 00000012 20260105 20260110 L1",
                "T1 000002 001 _ 1 ART 00000012 20260105 20260110 L1",
                "T1 000003 001 J 0 ART 00000012 20260105 20260110 L2");
            DataRow dwUI = Criteria();
            // The lot query takes its lot from WBBTP and has no flag or ABPZUGET filter, so row 2,
            // with a blank flag and ABPZUGET 1, is kept; the L2 row is not.
            dwUI["WBBTP"] = "L1";
            INTEXDataSet setUI = new INTEXDataSet();

            m_Data.GetABPOSBYLOT(ref setUI, dwUI);
            Assert.Equal(new[] { "000001-001", "000002-001" }, Keys(setUI));
            // GPCNUM arrives as the decimal 12.5 that Load writes for every row.
            Assert.Equal(12.5m, setUI.ABPOS.Rows[0]["GPCNUM"]);
        }
    }
}
