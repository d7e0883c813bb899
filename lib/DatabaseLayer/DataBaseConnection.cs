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

        public static DbConnection SqlConnection_ = new_connection(ConnectionString_);

        // The schema is applied whenever the connection opens, also when a caller opens
        // SqlConnection_ itself instead of calling Connect().
        static string connectionStringInUse_;

        static DbConnection new_connection(string connectionString)
        {
            connectionStringInUse_ = connectionString;
            NpgsqlConnection c = new NpgsqlConnection(connectionString);
            c.StateChange += (sender, e) =>
            {
                if (e.CurrentState == System.Data.ConnectionState.Open && e.OriginalState != System.Data.ConnectionState.Open)
                    apply_schema((DbConnection)sender);
            };
            return c;
        }

        /// <summary>Opens the connection (if closed) and applies the schema that ships with this library.</summary>
        public static void Connect()
        {
            // (compared with the string it was made from: Npgsql hides the password once open)
            if (connectionStringInUse_ != ConnectionString_)
            {
                SqlConnection_.Dispose();
                SqlConnection_ = new_connection(ConnectionString_);
            }
            if (SqlConnection_.State != System.Data.ConnectionState.Open)
                SqlConnection_.Open();
            else
                apply_schema(SqlConnection_);
        }

        static void apply_schema(DbConnection connection)
        {
            string schema;
            using (Stream s = typeof(DataBaseConnection).Assembly.GetManifestResourceStream("DatabaseLayer.schema.sql"))
            using (StreamReader r = new StreamReader(s))
                schema = r.ReadToEnd();
            using (DbCommand cmd = connection.CreateCommand())
            {
                cmd.CommandText = schema;
                cmd.ExecuteNonQuery();
            }
        }
    }
}
