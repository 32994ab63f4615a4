/*
 * Wraps one SQL Server Compact connection that the constructor opens and that Vypis and Operace
 * share until Close. Each method runs the given command text as it is.
 */
using System;
using System.Text;
using System.Data.SqlServerCe;

namespace invoice_manager
{
    class Databaze
    {
        private SqlCeConnection con;

        /// <summary>
        /// Any failure while opening prints an error, waits for a key and ends the process with
        /// exit code 0.
        /// </summary>
        public Databaze(string conString)
        {
            try
            {
                this.con = new SqlCeConnection(conString);
                this.con.Open();
                Console.WriteLine("Spojení navázáno.");
            }
            catch
            {
                Console.WriteLine("Chyba databáze!");
                Console.ReadKey();
                System.Environment.Exit(0);
            }
        }
        /// <summary>
        /// Reads every row but keeps only column 0 of the last one, so it returns "" when the query
        /// yields no rows.
        /// </summary>
        public string Vypis(string prikaz)
        {
            string d = "";
            using (SqlCeCommand sqlPrikaz = new SqlCeCommand(prikaz, this.con)) 
            {
                SqlCeDataReader citac = sqlPrikaz.ExecuteReader();
                
                while (citac.Read())
                {
                    d = citac.GetString(0);
                }
                return d;
            }
        }

        /// <summary>
        /// Runs a statement that returns no rows, such as an insert or update.
        /// </summary>
        public void Operace(string prikaz)
        {
            SqlCeCommand sqlPrikaz = new SqlCeCommand(prikaz, this.con);
            sqlPrikaz.ExecuteNonQuery();
        }

        public void Close()
        {
            this.con.Close();
        }
    }
}
