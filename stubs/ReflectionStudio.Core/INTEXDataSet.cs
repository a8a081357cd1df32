// Stand-in for the host application's typed dataset: table ABPOS with the columns and types of src/ABPOS.sql.
using System.Data;

namespace ReflectionStudio.Core.Database
{
    public class INTEXDataSet : DataSet
    {
        public INTEXDataSet()
        {
            DataSetName = "INTEXDataSet";
            DataTable tbABPOS = Tables.Add("ABPOS");
            string strNumeric = " GPCNUM GMETER FNGRDIFF FPCNUM FMETER FGWASTAGE ";
            foreach (string strColumn in ("ABPAUFKRS ABPAUFLFD ABPAUFPOS ABPERLKZ ABPZUGET ABPART LSNAME1 FPRODUCER GPRODUCER"
                + " GISSUEDATE ARTICLE SIZEBATCHNO ABPLOT GPCNUM GMETER ABPLIEFDAT FGETDATE FNGRDIFF FPCNUM FMETER FGWASTAGE ABPBESCHICH").Split(' '))
            {
                tbABPOS.Columns.Add(strColumn, strNumeric.Contains(" " + strColumn + " ") ? typeof(decimal) : typeof(string));
            }
        }

        public DataTable ABPOS
        {
            get { return Tables["ABPOS"]; }
        }
    }
}
