using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Npgsql;

namespace DatabaseLayer
{
    /// <summary>
    /// Common part of every table class cls&lt;TABLE&gt;_TB: the columns are the public properties of the
    /// class (in declaration order, which is also the column order of the table in schema.sql).
    /// A property that was assigned takes part in the filters of Select/SelectOwn/Delete, so a filter on
    /// 0 or on a default value works; Insert writes every column (unassigned ones with their default).
    /// Values always go in as parameters; a SQL fragment given by the caller is appended as it is.
    /// </summary>
    public abstract class clsTB_Base<T> where T : clsTB_Base<T>, new()
    {
        static List<PropertyInfo> columns_;
        static string tableName_;

        // assigned columns and their values
        readonly Dictionary<string, object> values_ = new Dictionary<string, object>();

        /// <summary>The last SQL text run by this object.</summary>
        public string QuaryLog_ { get; set; }

        /// <summary>Table name: the class name without "cls" and "_TB", unless a class names it.</summary>
        protected virtual string table_name()
        {
            string n = typeof(T).Name;
            return n.Substring(3, n.Length - 6);
        }

        protected static string TableName_
        {
            get
            {
                if (tableName_ == null)
                    tableName_ = new T().table_name();
                return tableName_;
            }
        }

        /// <summary>Column properties of the table class, in declaration order.</summary>
        protected static List<PropertyInfo> Columns_
        {
            get
            {
                if (columns_ == null)
                {
                    columns_ = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                        .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0
                                    && p.DeclaringType != typeof(clsTB_Base<T>) && is_column_type(p.PropertyType))
                        .OrderBy(p => p.MetadataToken)
                        .ToList();
                }
                return columns_;
            }
        }

        static bool is_column_type(Type t)
        {
            Type u = Nullable.GetUnderlyingType(t) ?? t;
            return u == typeof(string) || u == typeof(int) || u == typeof(double);
        }

        static PropertyInfo column(string name)
        {
            PropertyInfo p = Columns_.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
            if (p == null)
                throw new ArgumentException("no column " + name + " in " + TableName_);
            return p;
        }

        protected V Get<V>([CallerMemberName] string col = null)
        {
            object v;
            if (values_.TryGetValue(col, out v) && v != null)
                return (V)v;
            return default(V);
        }

        protected void Set(object value, [CallerMemberName] string col = null)
        {
            values_[col] = value;
        }

        List<string> assigned_columns()
        {
            return Columns_.Select(c => c.Name).Where(n => values_.ContainsKey(n)).ToList();
        }

        object value_of(string col)
        {
            PropertyInfo p = column(col);
            return p.GetValue(this, null);
        }

        // ---------------------------------------------------------------- SQL helpers

        protected static DbCommand command(string sql)
        {
            DbCommand cmd = DataBaseConnection.SqlConnection_.CreateCommand();
            cmd.CommandText = sql;
            return cmd;
        }

        protected static void add_parameter(DbCommand cmd, string name, object value)
        {
            DbParameter p = cmd.CreateParameter();
            p.ParameterName = name;
            p.Value = value ?? DBNull.Value;
            if (value == null)
                ((NpgsqlParameter)p).NpgsqlDbType = NpgsqlTypes.NpgsqlDbType.Unknown;
            cmd.Parameters.Add(p);
        }

        /// <summary>Runs a query whose values are @p0, @p1, ... in the order given.</summary>
        protected DataTable query(string sql, params object[] args)
        {
            QuaryLog_ = log_text(sql, args);
            return run_query(sql, args);
        }

        static string log_text(string sql, object[] args)
        {
            if (args.Length == 0)
                return sql;
            return sql + " -- " + string.Join(", ", args.Select((a, i) => "@p" + i + "=" + (a ?? "NULL")));
        }

        protected static DataTable run_query(string sql, params object[] args)
        {
            using (DbCommand cmd = command(sql))
            {
                for (int i = 0; i < args.Length; i++)
                    add_parameter(cmd, "p" + i, args[i]);
                DataTable dt = new DataTable(TableName_);
                using (DbDataReader r = cmd.ExecuteReader())
                {
                    for (int i = 0; i < r.FieldCount; i++)
                        dt.Columns.Add(r.GetName(i), r.GetFieldType(i));
                    object[] vals = new object[r.FieldCount];
                    while (r.Read())
                    {
                        r.GetValues(vals);
                        dt.Rows.Add(vals);
                    }
                }
                return dt;
            }
        }

        protected int execute(string sql, params object[] args)
        {
            QuaryLog_ = log_text(sql, args);
            return run_execute(sql, args);
        }

        protected static int run_execute(string sql, params object[] args)
        {
            using (DbCommand cmd = command(sql))
            {
                for (int i = 0; i < args.Length; i++)
                    add_parameter(cmd, "p" + i, args[i]);
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>select list naming every column in upper case, in table order.</summary>
        protected static string select_list()
        {
            return string.Join(", ", Columns_.Select(c => c.Name + " AS \"" + c.Name + "\""));
        }

        /// <summary>WHERE clause on the given columns (their current values), with parameters from @p{start}.</summary>
        string where_clause(IList<string> cols, List<object> args)
        {
            if (cols.Count == 0)
                return "";
            List<string> parts = new List<string>();
            foreach (string c in cols)
            {
                object v = value_of(c);
                if (v == null)
                    parts.Add(c + " IS NULL");
                else
                {
                    parts.Add(c + " = @p" + args.Count);
                    args.Add(v);
                }
            }
            return " WHERE " + string.Join(" AND ", parts);
        }

        /// <summary>Rows matching the given key columns (default: the assigned columns), then the suffix.</summary>
        protected DataTable select_by(string[] keys, string sqlSuffix)
        {
            List<object> args = new List<object>();
            string sql = "SELECT " + select_list() + " FROM " + TableName_
                         + where_clause(keys ?? assigned_columns().ToArray(), args);
            if (!string.IsNullOrEmpty(sqlSuffix))
                sql += " " + sqlSuffix;
            return query(sql, args.ToArray());
        }

        /// <summary>Deletes the rows matching the given key columns (default: the assigned columns).</summary>
        protected int delete_by(params string[] keys)
        {
            List<object> args = new List<object>();
            string sql = "DELETE FROM " + TableName_ + where_clause(keys.Length == 0 ? assigned_columns().ToArray() : keys, args);
            return execute(sql, args.ToArray());
        }

        /// <summary>
        /// Updates the rows matching the key columns; sets the given columns, or (null) every assigned
        /// column that is not a key.
        /// </summary>
        protected int update_by(string[] keys, string[] sets)
        {
            if (sets == null)
                sets = assigned_columns().Where(c => !keys.Contains(c)).ToArray();
            if (sets.Length == 0)
                return 0;
            List<object> args = new List<object>();
            List<string> parts = new List<string>();
            foreach (string c in sets)
            {
                parts.Add(c + " = @p" + args.Count);
                args.Add(value_of(c));
            }
            string sql = "UPDATE " + TableName_ + " SET " + string.Join(", ", parts) + where_clause(keys, args);
            return execute(sql, args.ToArray());
        }

        /// <summary>Copies the columns present in the row into this object (DBNull leaves a column unassigned).</summary>
        protected void read_row(DataRow row)
        {
            foreach (PropertyInfo p in Columns_)
            {
                if (!row.Table.Columns.Contains(p.Name))
                    continue;
                object v = row[p.Name];
                if (v == DBNull.Value)
                {
                    values_.Remove(p.Name);
                    continue;
                }
                Type u = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                values_[p.Name] = Convert.ChangeType(v, u, System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        // ---------------------------------------------------------------- the common members

        /// <summary>Rows matching the assigned columns.</summary>
        public DataTable Select()
        {
            return select_by(null, null);
        }

        /// <summary>Rows matching the assigned columns, with a SQL fragment (such as "order by TENOR_SEQ") appended.</summary>
        public DataTable Select(string sqlSuffix)
        {
            return select_by(null, sqlSuffix);
        }

        /// <summary>Number of rows matching the assigned columns; the first one is copied into this object.</summary>
        public int SelectOwn()
        {
            return select_own(Select());
        }

        /// <summary>Copies the first row of the result into this object; returns the row count.</summary>
        protected int select_own(DataTable dt)
        {
            if (dt.Rows.Count > 0)
                read_row(dt.Rows[0]);
            return dt.Rows.Count;
        }

        /// <summary>Inserts this object as one row (unassigned columns take their default value).</summary>
        public bool Insert()
        {
            List<string> names = Columns_.Select(c => c.Name).ToList();
            List<object> args = names.Select(n => value_of(n)).ToList();
            string sql = "INSERT INTO " + TableName_ + " (" + string.Join(", ", names) + ") VALUES ("
                         + string.Join(", ", names.Select((n, i) => "@p" + i)) + ")";
            return execute(sql, args.ToArray()) == 1;
        }

        /// <summary>Deletes the rows matching the assigned columns.</summary>
        public int Delete()
        {
            return delete_by();
        }

        /// <summary>Deletes every row of the table.</summary>
        public int DeleteAll()
        {
            return execute("DELETE FROM " + TableName_);
        }

        public static T Create(DataRow row)
        {
            T t = new T();
            t.read_row(row);
            return t;
        }

        public T Clone()
        {
            T t = new T();
            foreach (KeyValuePair<string, object> kv in values_)
                t.values_[kv.Key] = kv.Value;
            return t;
        }

        public static void TableClear()
        {
            run_execute("DELETE FROM " + TableName_);
        }

        /// <summary>yyyyMMdd text of a date, as every date column stores it.</summary>
        protected static string dt8(DateTime d)
        {
            return d.ToString("yyyyMMdd");
        }
    }
}
