using System.Configuration;
using System.Data;
using MySql.Data.MySqlClient;

namespace POSMySQL
{
    // The program's database helper: connections come from Web.config's "POSMySQL" connection
    // string, and failures throw to the caller.
    public class CDBUtil
    {
        public MySqlConnection EstablishConnection()
        {
            MySqlConnection con = new MySqlConnection(ConfigurationManager.ConnectionStrings["POSMySQL"].ConnectionString);
            con.Open();
            return con;
        }

        public DataTable List(string sql, MySqlConnection con)
        {
            DataTable table = new DataTable();
            new MySqlDataAdapter(sql, con).Fill(table);
            return table;
        }

        public void sqlExecute(string sql, MySqlConnection con)
        {
            new MySqlCommand(sql, con).ExecuteNonQuery();
        }
    }
}

namespace POSMySQL.POSControl
{
}
