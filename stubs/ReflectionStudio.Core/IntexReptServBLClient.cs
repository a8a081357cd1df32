// Stand-in for the host's report-service client: where the real one has the report service run a query on
// the company database, this one runs the command's text and parameters on a local PostgreSQL database.
using System;
using System.Data;
using System.Data.OracleClient;
using Npgsql;

namespace ReflectionStudio.Core
{
    public class IntexReptServBLClient
    {
        public string ConnectionString;

        // The connection setting: environment variable INTEX_DB, else the local database.
        public IntexReptServBLClient()
        {
            ConnectionString = Environment.GetEnvironmentVariable("INTEX_DB")
                ?? "Host=127.0.0.1;Username=intex;Password=intex;Database=intex";
        }

        public DataSet GetData(OracleCommand orlCommand)
        {
            DataSet setReturn = new DataSet();
            using (NpgsqlConnection connection = new NpgsqlConnection(ConnectionString))
            {
                NpgsqlCommand command = new NpgsqlCommand(orlCommand.CommandText, connection);
                foreach (OracleParameter parameter in orlCommand.Parameters)
                {
                    command.Parameters.AddWithValue(parameter.ParameterName.TrimStart(':'), parameter.Value);
                }
                new NpgsqlDataAdapter(command).Fill(setReturn);
            }
            foreach (DataTable table in setReturn.Tables)
            {
                foreach (DataColumn column in table.Columns)
                {
                    column.ColumnName = column.ColumnName.ToUpper();
                }
            }
            return setReturn;
        }
    }
}
