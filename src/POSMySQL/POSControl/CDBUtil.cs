/*
 * Opens a MySQL connection from the ConnectionString app setting and returns it open; the caller
 * must close it.
 */
using MySql.Data.MySqlClient;

namespace POSMySQL.POSControl
{
    public class CDBUtil
    {
        public MySqlConnection EstablishConnection()
        {
            MySqlConnection conn = new MySqlConnection(System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"]);
            conn.Open();
            return conn;
        }
    }
}
