// Stand-in for the maker's MjLibWinform library: the database class that ValtaVex calls.
// MySQL hands on to MySqlConnector. MicrosoftAccess is a plain stand-in for the Windows-only
// Access engine: the .mdb path names an SQLite file, opened through Mono.Data.Sqlite, that runs
// the SQL ValtaVex sends to Access (see AccessSql).
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text;
using Mono.Data.Sqlite;
using MySqlConnector;

namespace MjLibWinform.DB
{
    public enum SqlLogWriteType
    {
        File = 1,
    }

    public class Database
    {
        public enum DbTypes
        {
            MySQL,
            MicrosoftAccess,
        }

        private readonly string m_connectionString;
        private DbConnection m_conn;
        private SqlLogWriteType? m_logWriteType;
        private bool m_logEverySql;

        /// <summary>For MySQL a connection string; for MicrosoftAccess the path of the file.</summary>
        public Database(DbTypes kind, string connectionString)
        {
            DataBaseKind = kind;
            m_connectionString = connectionString;
        }

        public DbTypes DataBaseKind { get; private set; }

        /// <summary>Opens the connection; throws with the reason when it can't.</summary>
        public void Open()
        {
            GetConnection();
        }

        public void Close()
        {
            if (m_conn == null) return;
            m_conn.Dispose();
            m_conn = null;
        }

        // A closed connection opens again at the next call.
        private DbConnection GetConnection()
        {
            if (m_conn != null && m_conn.State == ConnectionState.Open) return m_conn;
            Close();
            if (DataBaseKind == DbTypes.MySQL)
            {
                m_conn = new MySqlConnection(m_connectionString);
                m_conn.Open();
            }
            else
            {
                if (!File.Exists(m_connectionString))
                    throw new FileNotFoundException("DB file not found", m_connectionString);
                m_conn = AccessSql.Open(m_connectionString);
            }
            return m_conn;
        }

        private DbCommand CreateCommand(string sql)
        {
            DbCommand cmd = GetConnection().CreateCommand();
            cmd.CommandText = DataBaseKind == DbTypes.MicrosoftAccess ? AccessSql.Translate(sql) : sql;
            cmd.CommandTimeout = 0;
            return cmd;
        }

        #region Queries

        public DataTable GetDataTable(string sql, bool showError = true)
        {
            try
            {
                using (DbCommand cmd = CreateCommand(sql))
                using (DbDataReader reader = cmd.ExecuteReader())
                {
                    WriteLog(sql, null);
                    return ReadTable(reader);
                }
            }
            catch (Exception ex)
            {
                OnError(sql, ex, showError);
                return null;
            }
        }

        public DataRow GetDataRow(string sql)
        {
            DataTable dt = GetDataTable(sql, true);
            if (dt == null || dt.Rows.Count == 0) return null;
            return dt.Rows[0];
        }

        public int GetRowCount(string table, string where = "")
        {
            string sql = "SELECT COUNT(*) FROM " + table;
            if (!string.IsNullOrEmpty(where)) sql += " WHERE " + where;
            object count = ExecuteScalarObject(sql);
            if (count == null || count == DBNull.Value) return -1;
            return Convert.ToInt32(count);
        }

        public bool IsExistRow(string table, string where)
        {
            return GetRowCount(table, where) > 0;
        }

        /// <summary>The first column of the first row; null when no row comes back or on failure.</summary>
        public object ExecuteScalarObject(string sql)
        {
            try
            {
                using (DbCommand cmd = CreateCommand(sql))
                {
                    object value = cmd.ExecuteScalar();
                    WriteLog(sql, null);
                    return value;
                }
            }
            catch (Exception ex)
            {
                OnError(sql, ex, true);
                return null;
            }
        }

        /// <summary>Rows affected; -1 and an error message on failure.</summary>
        public int ExecuteNonQuery(string sql)
        {
            return Execute(sql, true);
        }

        /// <summary>As ExecuteNonQuery, without the message.</summary>
        public int ExecuteNonQuerySilent(string sql)
        {
            return Execute(sql, false);
        }

        private int Execute(string sql, bool showError)
        {
            try
            {
                using (DbCommand cmd = CreateCommand(sql))
                {
                    int affected = cmd.ExecuteNonQuery();
                    WriteLog(sql, null);
                    return affected;
                }
            }
            catch (Exception ex)
            {
                OnError(sql, ex, showError);
                return -1;
            }
        }

        // Reads every row; a Long comes back as Int32, as Jet gives it.
        private DataTable ReadTable(DbDataReader reader)
        {
            var dt = new DataTable();
            for (int i = 0; i < reader.FieldCount; i++)
            {
                Type type = reader.GetFieldType(i) ?? typeof(object);
                if (DataBaseKind == DbTypes.MicrosoftAccess && type == typeof(long)) type = typeof(int);
                string name = reader.GetName(i);
                string unique = name;
                for (int n = 1; dt.Columns.Contains(unique); n++) unique = name + n;
                dt.Columns.Add(unique, type);
            }
            var values = new object[reader.FieldCount];
            dt.BeginLoadData();
            while (reader.Read())
            {
                reader.GetValues(values);
                dt.Rows.Add(values);
            }
            dt.EndLoadData();
            return dt;
        }

        #endregion

        #region Schema

        /// <summary>Adds a column; with ifNotExists an existing column is left as it is.</summary>
        public bool AddColumn(bool ifNotExists, string table, string column, string type, bool allowNull, string defaultValue, string comment)
        {
            if (ifNotExists && ColumnExists(table, column)) return true;
            var sql = new StringBuilder();
            sql.AppendFormat("ALTER TABLE `{0}` ADD COLUMN `{1}` {2}", table, column, type);
            sql.Append(allowNull ? " NULL" : " NOT NULL");
            if (!string.IsNullOrEmpty(defaultValue)) sql.Append(" DEFAULT ").Append(defaultValue);
            if (DataBaseKind == DbTypes.MySQL && !string.IsNullOrEmpty(comment))
                sql.Append(" COMMENT ").Append(Quote(comment));
            return ExecuteNonQuery(sql.ToString()) >= 0;
        }

        private bool ColumnExists(string table, string column)
        {
            string sql = DataBaseKind == DbTypes.MySQL
                ? "SELECT COUNT(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @t AND COLUMN_NAME = @c"
                : "SELECT COUNT(*) FROM pragma_table_info(@t) WHERE name = @c";
            using (DbCommand cmd = GetConnection().CreateCommand())
            {
                cmd.CommandText = sql;
                AddParameter(cmd, "@t", table);
                AddParameter(cmd, "@c", column);
                return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            }
        }

        private static void AddParameter(DbCommand cmd, string name, object value)
        {
            DbParameter p = cmd.CreateParameter();
            p.ParameterName = name;
            p.Value = value;
            cmd.Parameters.Add(p);
        }

        public void CreateTablePrimaryKey(DataTable table, params string[] columns)
        {
            var keys = new DataColumn[columns.Length];
            for (int i = 0; i < columns.Length; i++) keys[i] = table.Columns[columns[i]];
            table.PrimaryKey = keys;
        }

        #endregion

        #region SQL text builders

        // Values are joined by commas: numbers bare, text and dates quoted, NULL for null.
        public void InsertAppendN(StringBuilder sb, object value) { AppendValue(sb, value, false); }
        public void InsertAppendA(StringBuilder sb, object value) { AppendValue(sb, value, true); }
        public void InsertAppendD(StringBuilder sb, object value) { AppendValue(sb, value, false); }

        private void AppendValue(StringBuilder sb, object value, bool asText)
        {
            if (sb.Length > 0) sb.Append(", ");
            sb.Append(ToSql(value, asText));
        }

        public void UpdateAppendN(StringBuilder sb, string column, object value) { AppendSet(sb, column, value, false); }
        public void UpdateAppendA(StringBuilder sb, string column, object value) { AppendSet(sb, column, value, true); }
        public void UpdateAppendD(StringBuilder sb, string column, object value) { AppendSet(sb, column, value, false); }

        /// <summary>column = the row's value of fromColumn (by default the same name).</summary>
        public void UpdateAppendN(StringBuilder sb, DataRow row, string column, string fromColumn = null) { AppendSet(sb, column, row[fromColumn ?? column], false); }
        public void UpdateAppendA(StringBuilder sb, DataRow row, string column, string fromColumn = null) { AppendSet(sb, column, row[fromColumn ?? column], true); }
        public void UpdateAppendD(StringBuilder sb, DataRow row, string column, string fromColumn = null) { AppendSet(sb, column, row[fromColumn ?? column], false); }

        private void AppendSet(StringBuilder sb, string column, object value, bool asText)
        {
            if (sb.Length > 0) sb.Append(", ");
            sb.Append(column).Append(" = ").Append(ToSql(value, asText));
        }

        private string ToSql(object value, bool asText)
        {
            if (value == null || value == DBNull.Value) return "NULL";
            if (value is string && (string)value == "NOW()") return "NOW()";
            if (value is DateTime) return "'" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
            if (value is bool) value = (bool)value ? 1 : 0;
            if (value is IConvertible && IsNumber(value))
            {
                string number = Convert.ToString(value, CultureInfo.InvariantCulture);
                return asText ? Quote(number) : number;
            }
            return Quote(Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        private static bool IsNumber(object value)
        {
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }

        private string Quote(string text)
        {
            if (DataBaseKind == DbTypes.MySQL) text = text.Replace("\\", "\\\\");
            return "'" + text.Replace("'", "''") + "'";
        }

        #endregion

        #region Errors and SQL log

        /// <summary>With File, failing SQL (and every SQL when logEverySql) goes to Log/sql_yyyyMMdd.log.</summary>
        public void InitLogWriter(SqlLogWriteType writeType, int reserved, bool logEverySql)
        {
            m_logWriteType = writeType;
            m_logEverySql = logEverySql;
        }

        private void OnError(string sql, Exception ex, bool showError)
        {
            WriteLog(sql, ex);
            if (!showError) return;
            string shown = sql.Length > 500 ? sql.Substring(0, 500) + " ..." : sql;
            MsgBox.ShowError(ex.Message + "\n\n" + shown, "SQL Error");
        }

        private void WriteLog(string sql, Exception ex)
        {
            if (m_logWriteType != SqlLogWriteType.File || (ex == null && !m_logEverySql)) return;
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            Directory.CreateDirectory(dir);
            string line = string.Format("{0:HH:mm:ss} {1}{2}\r\n", DateTime.Now, ex == null ? string.Empty : "[ERR] " + ex.Message + " | ", sql);
            System.IO.File.AppendAllText(Path.Combine(dir, "sql_" + DateTime.Now.ToString("yyyyMMdd") + ".log"), line);
        }

        #endregion
    }
}
