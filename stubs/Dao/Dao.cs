// Stand-in for Microsoft.Office.Interop.Access.Dao (DAO needs Windows' Access engine): the .mdb
// path names an SQLite file, and Recordset.Update writes the new row into that table of the file,
// its values as parameters.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Mono.Data.Sqlite;

namespace Microsoft.Office.Interop.Access.Dao
{
    public enum UpdateTypeEnum
    {
        dbUpdateRegular = 1,
    }

    public class DBEngine
    {
        /// <summary>Opens the file at name; the other arguments are accepted as DAO takes them.</summary>
        public Database OpenDatabase(string name, object options, object readOnly, object connect)
        {
            if (!System.IO.File.Exists(name))
                throw new System.IO.FileNotFoundException("Could not find file '" + name + "'.", name);
            // options, readOnly and connect are ignored, so the file always opens for writing,
            // unlike DAO, which opens it read-only when readOnly is true.
            var builder = new SqliteConnectionStringBuilder { DataSource = name, FailIfMissing = true };
            var conn = new SqliteConnection(builder.ConnectionString);
            conn.Open();
            return new Database(conn);
        }
    }

    public class Database
    {
        private readonly SqliteConnection m_conn;

        internal Database(SqliteConnection conn)
        {
            m_conn = conn;
        }

        /// <summary>A table-type recordset for adding rows to table name.</summary>
        public Recordset OpenRecordset(string name, object type = null, object options = null, object lockEdit = null)
        {
            // type, options and lockEdit are ignored, and only the column names are read. The
            // recordset can therefore add rows but cannot read, move through or edit them, unlike
            // a DAO recordset.
            var columns = new List<string>();
            using (var cmd = m_conn.CreateCommand())
            {
                cmd.CommandText = "SELECT name FROM pragma_table_info(@t)";
                cmd.Parameters.AddWithValue("@t", name);
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read()) columns.Add(reader.GetString(0));
            }
            if (columns.Count == 0)
                throw new InvalidOperationException("The Microsoft Access database engine cannot find the input table '" + name + "'.");
            return new Recordset(m_conn, name, columns);
        }

        public void Close()
        {
            m_conn.Dispose();
        }
    }

    public class Recordset
    {
        private readonly SqliteConnection m_conn;
        private readonly string m_table;
        private readonly Fields m_fields;
        private bool m_adding;

        internal Recordset(SqliteConnection conn, string table, IEnumerable<string> columns)
        {
            m_conn = conn;
            m_table = table;
            m_fields = new Fields(columns);
        }

        public Fields Fields { get { return m_fields; } }

        public void AddNew()
        {
            m_fields.Clear();
            m_adding = true;
        }

        /// <summary>
        /// UpdateType and Force are ignored, and the row is inserted at once. With no field set,
        /// DEFAULT VALUES inserts a row of the columns' defaults.
        /// </summary>
        public void Update(int UpdateType = (int)UpdateTypeEnum.dbUpdateRegular, bool Force = false)
        {
            if (!m_adding) throw new InvalidOperationException("Update or CancelUpdate without AddNew or Edit.");
            Field[] set = m_fields.Assigned().ToArray();
            using (var cmd = m_conn.CreateCommand())
            {
                if (set.Length == 0)
                {
                    cmd.CommandText = "INSERT INTO [" + m_table + "] DEFAULT VALUES";
                }
                else
                {
                    cmd.CommandText = "INSERT INTO [" + m_table + "] (" + string.Join(", ", set.Select(f => "[" + f.Name + "]"))
                        + ") VALUES (" + string.Join(", ", set.Select((f, i) => "@p" + i)) + ")";
                    for (int i = 0; i < set.Length; i++)
                        cmd.Parameters.AddWithValue("@p" + i, ToParameter(set[i].Value));
                }
                cmd.ExecuteNonQuery();
            }
            m_adding = false;
        }

        // Dates are written as the text SQLite keeps them in; everything else as it is.
        private static object ToParameter(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss");
            return value;
        }

        public void Close()
        {
            m_adding = false;
        }
    }

    public class Fields
    {
        private readonly Dictionary<string, Field> m_items = new Dictionary<string, Field>(StringComparer.OrdinalIgnoreCase);

        internal Fields(IEnumerable<string> columns)
        {
            foreach (string c in columns) m_items[c] = new Field(c);
        }

        public Field this[string name]
        {
            get
            {
                Field f;
                // An unknown name throws ArgumentException here; DAO reports it as a COM error
                // instead.
                if (!m_items.TryGetValue(name, out f))
                    throw new ArgumentException("Item not found in this collection: " + name);
                return f;
            }
        }

        internal void Clear()
        {
            foreach (Field f in m_items.Values) f.Reset();
        }

        internal IEnumerable<Field> Assigned()
        {
            return m_items.Values.Where(f => f.IsAssigned);
        }
    }

    public class Field
    {
        private object m_value;

        internal Field(string name)
        {
            Name = name;
        }

        internal string Name { get; private set; }
        internal bool IsAssigned { get; private set; }

        public object Value
        {
            get { return m_value; }
            set { m_value = value; IsAssigned = true; }
        }

        internal void Reset()
        {
            m_value = null;
            IsAssigned = false;
        }
    }
}
