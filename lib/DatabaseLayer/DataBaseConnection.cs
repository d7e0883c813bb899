using System;
using System.Data.Common;
using System.IO;
using Npgsql;

namespace DatabaseLayer
{
    /// <summary>
    /// The program's one database connection (PostgreSQL). The connection string is a setting:
    /// the environment variable XEN_DB_CONNECTION, else a server on this machine.
    /// </summary>
    public static class DataBaseConnection
    {
        public const string DefaultConnectionString = "Host=localhost;Port=5432;Username=xen;Password=xen;Database=xen";

        public static string ConnectionString_ =
            Environment.GetEnvironmentVariable("XEN_DB_CONNECTION") ?? DefaultConnectionString;

        public static DbConnection SqlConnection_ = new NpgsqlConnection(ConnectionString_);

        /// <summary>Opens the connection (if closed) and applies the schema that ships with this library.</summary>
        public static void Connect()
        {
            if (SqlConnection_.ConnectionString != ConnectionString_)
            {
                SqlConnection_.Dispose();
                SqlConnection_ = new NpgsqlConnection(ConnectionString_);
            }
            if (SqlConnection_.State != System.Data.ConnectionState.Open)
                SqlConnection_.Open();

            string schema;
            using (Stream s = typeof(DataBaseConnection).Assembly.GetManifestResourceStream("DatabaseLayer.schema.sql"))
            using (StreamReader r = new StreamReader(s))
                schema = r.ReadToEnd();
            using (DbCommand cmd = SqlConnection_.CreateCommand())
            {
                cmd.CommandText = schema;
                cmd.ExecuteNonQuery();
            }
        }
    }
}
