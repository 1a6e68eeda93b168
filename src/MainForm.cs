/*
 * Supplies one static SqlConnection from the Areas connection string; a missing entry makes first
 * use throw.
 */
using System.Configuration;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace MIVITO
{
    public partial class MainForm : Form
    {
        public static SqlConnection con = new SqlConnection(ConfigurationManager.ConnectionStrings["Areas"].ConnectionString);
    }
}
