/*
 * Queries order position rows (the ABPOS table) from Oracle through an AB05AV95Data helper, shows
 * them in a grid bound to the setUI dataset via the vwABPOS view, and can export that dataset to
 * Excel. SetUp must run before any button handler, because it reads the Oracle connection and
 * service proxy from the parameter dictionary, builds the criteria table and resolves the view and
 * dataset resources. A query fills one criteria row from the filter controls and picks one of
 * three lookups. It then leaves the results in setUI and raises one UI message per ABPOS row. The
 * report button hands setUI to AB05AV95Report together with the exAgent of a freshly built helper.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Data.OracleClient;
using System.Windows.Threading; 
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.ComponentModel;
using System.Collections.Generic;
using ReflectionStudio.Core;
using ReflectionStudio.Core.Controls;
using ReflectionStudio.Core.Helpers;
using ReflectionStudio.Core.Reports;
using ReflectionStudio.Core.Events;
using ReflectionStudio.Core.Database;
using ReflectionStudio.Components.UserControls;
using Labs.Filtering;
using System.Threading;
namespace WPFExcelReport
{
	public partial class AB05AV95 : DocumentBase
	{
		/// <summary>
		/// Incremented once for each ABPOS row message raised by btnQuery_Click; the query does not
		/// reset it, so it keeps growing across repeated queries.
		/// </summary>
		private int ThreadCount = 0;

		private int finishedcount = 0;

		/// <summary>
		/// Holds the ABPOS row count of setUI after the latest query, in both lookup modes.
		/// </summary>
		private int totalrecord = 0;

		private string myConnString = "";

		public OracleConnection OracleDB;

		public IntexReptServBLClient proxy;

		public OracleCommand orlReadCommand = new OracleCommand();

		public INTEXDataSet setWorker = new INTEXDataSet();

		private BackgroundWorker bWork = new BackgroundWorker();

		/// <summary>
		/// Criteria table with ten string columns; each query adds a row here, and the query does
		/// not clear earlier rows.
		/// </summary>
		private DataTable tableUI;

		private Dictionary<string, object> dicParamater;

		public INTEXDataSet setUI;

		private AB05AV95Data m_Data;

		private AB05AV95Data m_DataX;

		public DataSet setResult;

		private CollectionViewSource vwABPOS;
		/// <summary>
		/// The criteria row of the most recent query, passed as the filter to every AB05AV95Data
		/// lookup.
		/// </summary>
		private DataRow dwUI;

		private DatePicker dateChooser;

		public AB05AV95()
		{
            InitializeComponent();
            base.Name = "后整理生产浏览";
            Title = "后整理生产浏览"; 
        }
        /// <summary>
        /// The Dictionary indexer throws KeyNotFoundException if "OracleDB" or "proxy" is absent,
        /// and a wrong type throws InvalidCastException; the helper gets the same connection and
        /// proxy as the window.
        /// </summary>
        public override void SetUp(Dictionary<string, object> dicParamater)
        {
            base.SetUp(dicParamater); 
            InitializeComponent();
            this.dicParamater = dicParamater;
            OracleDB = (OracleConnection)dicParamater["OracleDB"];
            proxy = (IntexReptServBLClient)dicParamater["proxy"]; 
            m_Data = new AB05AV95Data();
            m_Data.OracleDB = OracleDB;
            m_Data.proxy = proxy;

            tableUI = new DataTable("UIData");
            tableUI.Columns.Add("ABPERLKZ", typeof(string));
            tableUI.Columns.Add("ABPAUFKRS", typeof(string));
            tableUI.Columns.Add("ABPAUFLFD", typeof(string));
            tableUI.Columns.Add("ABPAUFPOS", typeof(string));
            tableUI.Columns.Add("LSNAME1", typeof(string));
            tableUI.Columns.Add("WBBTP", typeof(string));
            tableUI.Columns.Add("ABPZUGET", typeof(string));
            tableUI.Columns.Add("ABPART", typeof(string));
            tableUI.Columns.Add("GISSUEDATE", typeof(string));
            tableUI.Columns.Add("FGETDATE", typeof(string));

            // TryFindResource returns null when the key is missing, in which case the query's
            // setUI.Clear or vwABPOS.View access throws and is logged by its catch block.
            vwABPOS = (System.Windows.Data.CollectionViewSource)this.TryFindResource("vwABPOS");
            setUI = (INTEXDataSet)this.TryFindResource("iNTEXDataSet");

        }

		private void btnQuery_Click(object sender, RoutedEventArgs e)
		{
			try
			{
                // A fresh row for every click, so criteria from an earlier query never leak into
                // this one.
                dwUI = tableUI.Rows.Add();

                finishedcount = 0;//读数据进度条回归0
                // Clearing and accepting changes empties the bound dataset before new rows arrive,
                // so results do not pile up across queries.
                setUI.Clear();
                zoneQueryCond.IsExpanded = false;
                this.setUI.AcceptChanges();
                string strKRS = txtKRS.Text.Trim();
                string strLFD = txtLFD.Text.Trim();
                string strPOS = txtPOS.Text.Trim();
                string strLOT = txtLOT.Text.Trim();
                // Checked sends "J" as the ABPERLKZ flag, otherwise a single space.
                if (this.txtERLKZ.IsChecked.Value)
                {
                    dwUI["ABPERLKZ"] = "J";
                }
                else
                {
                    dwUI["ABPERLKZ"] = " ";
                }
                
                dwUI["ABPAUFKRS"] = strKRS;

                // Empty order number and position stay empty strings; only non-blank input is
                // zero-filled, the number to width six and the position to width three, the same
                // way as the factory code below.
                dwUI["ABPAUFLFD"] = "";
                if (strLFD.Trim().Length > 0)
                {
                    dwUI["ABPAUFLFD"] = m_Data.Right("000000" + strLFD, 6);
                }
                
                dwUI["ABPAUFPOS"] = "";
                if (strPOS.Trim().Length > 0)
                {
                    dwUI["ABPAUFPOS"] = m_Data.Right("000" + strPOS, 3);
                }
                dwUI["ABPZUGET"] = "0";
                dwUI["ABPART"] = this.txtArticle.Text.Trim();
                string strLSNAME1 = this.txtFACTORY.Text.Trim();
                if (strLSNAME1.Trim().Length > 0)
                {
                    // The factory code gets eight zeros prepended and eight characters kept, so
                    // short inputs are zero-filled to width eight.
                    dwUI["LSNAME1"] = m_Data.Right("00000000" + strLSNAME1, 8);
                }
                // Blank date bounds fall back to 20000101 and 29990101, so an unset side of the
                // range does not narrow the query.
                string startdate = this.gsendstartdate.Text.Trim();
                string enddate = this.gsendenddate.Text.Trim();
                if (startdate == "")
                {
                    startdate = "20000101";
                }
                if (enddate == "")
                {
                    enddate = "29990101";
                }
                dwUI["GISSUEDATE"] = startdate;
                dwUI["FGETDATE"] = enddate;
                using (var longOperation = new LongOperation(this, "读取符合条件的记录"))
                {

              
                    // IsChecked is a nullable bool, so an indeterminate box compares unequal to
                    // false and takes the lot branch.
                    if (txtBYLOT.IsChecked == false)
                    {
                        // Without an order number the general lookup runs; with one, the lookup
                        // keyed by that number runs instead.
                        if (strLFD == "")
                        {
                            setResult = m_Data.GetABPOS(dwUI);
                        }
                        else
                        {
                            setResult = m_Data.GetABPOSBYABPLFD(dwUI);
                        }
                        setUI.Merge(setResult);
                    }
                    else
                    {
                        dwUI["WBBTP"] = strLOT;
                        // Lot mode passes setUI by ref so the rows land in the dataset the grid is
                        // bound to. The other two queries fill setResult, which is merged into setUI
                        // above, so the grid rows come from setUI either way.
                        setResult = m_Data.GetABPOSBYLOT(ref setUI, dwUI);
                    }

                     // Counted from setUI rather than setResult, which is correct for both
                     // branches because setUI holds the rows either way.
                     totalrecord = this.setUI.ABPOS.Rows.Count;
                }
                // Makes the first result row current in the bound view.
                vwABPOS.View.MoveCurrentToFirst();
                
                foreach (DataRow _row in this.setUI.ABPOS.Rows)
                {
                    ThreadCount++;
                    // Each row is handed on with the connection and proxy under the "AB05AV95Data"
                    // key.
                    EventDispatcher.Instance.RaiseUIMessage
                   ("AB05AV95Data", _row, OracleDB, proxy, null);
                }
			}
			catch (Exception ex)
			{
                // Errors are logged and swallowed, so setUI keeps whatever rows were loaded before
                // the failure.
                Tracer.Error(ex.StackTrace, ex);
            }
			
		}
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
                using (var longOperation = new LongOperation(this, "数据查询中"))
                {
                    this.dateChooser = (DatePicker)base.FindName("DateChooser");
                    if (this.setUI != null)
                    {
                    }
                }
            }
			catch (Exception ex)
			{
                Tracer.Error(ex.StackTrace, ex);
            }
		}
        private void gsendstartDateChooser_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // The picker's selection is turned into text by the helper and becomes the lower date
            // bound read at query time.
            gsendstartdate.Text = m_Data.GetDate(sender);
        }
        private void gsendendDateChooser_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
             gsendenddate.Text = m_Data.GetDate(sender);
       }
 

		private void btnReport_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// A new helper is built from the full parameter dictionary on each export; only
				// its exAgent is used by the report.
				m_DataX = new AB05AV95Data(dicParamater);
                m_DataX.OracleDB = OracleDB;
                m_DataX.proxy = proxy;

				AB05AV95Report report = new AB05AV95Report(dicParamater);
				// The report reads the dataset the grid shows, so it reflects the last query in
				// either lookup mode.
				report.dsSource = this.setUI;

				report.exAgent = m_DataX.exAgent;
				report.WriteExcelReport("EXCEL");
			}
			catch (Exception ex)
			{
                Tracer.Error(ex.StackTrace, ex);
            }
		}

        private void txt_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox sdr = sender as TextBox;
        }   
        private void dlgABPOS_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            DataRowView drvSource = null;
			 try{
                ItemsControl icSelection = sender as ItemsControl;
                ICollectionView CollectionViewGrid = CollectionViewSource.GetDefaultView(icSelection.ItemsSource);

                 if (e.AddedItems.Count > 0)
                {
                    drvSource = e.AddedItems[0] as DataRowView;
                    DataRow rowSource = drvSource.Row;
					
                    this.Dispatcher.BeginInvoke(
                    DispatcherPriority.Background, (ThreadStart)delegate()
                    {
						
                    });
                }
            }
                catch (Exception ex)
                {
                     Tracer.Error(ex.StackTrace, ex);
                    return;
                } 

        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
		{
		}
	}
}
