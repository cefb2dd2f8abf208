/*
 * Sets up and reads MariaDB test databases, using connection details from the CsDb settings.
 * Create connects without choosing a database, drops and recreates the named one, then runs each
 * SQL file found under the project root. Execute, Query and Scalar each open a fresh connection to
 * the named database, so calls share no connection state.
 */
using System;
using System.Data;
using System.IO;
using MySqlConnector;

namespace ValtaVex.Tests
{
    /// <summary>Makes and reads the MariaDB databases of the tests, as the CsDb settings name them.</summary>
    static class TestDb
    {
        public static readonly string Root = FindRoot();

        private static string FindRoot()
        {
            // Walks up from the output directory until a folder holds ValtaVex.csproj; the trimmed
            // trailing slash keeps GetDirectoryName from returning the same folder.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "ValtaVex.csproj"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        private static string ConnectionString(string database)
        {
            var s = Properties.Settings.Default;
            // AllowUserVariables lets the SQL files use @variables without them being read as
            // command parameters.
            return new MySqlConnectionStringBuilder
            {
                Server = s.CsDbIP, Port = (uint)s.CsDbPort, UserID = s.CsDbUser, Password = s.CsDbPasswd,
                Database = database, CharacterSet = "utf8mb4", AllowUserVariables = true,
            }.ConnectionString;
        }

        /// <summary>Drops and makes the database, then runs the SQL files (relative to the checkout) in it.</summary>
        public static void Create(string database, params string[] sqlFiles)
        {
            using (var conn = new MySqlConnection(ConnectionString(string.Empty)))
            {
                conn.Open();
                // USE is needed because the connection string named no database, so the SQL files
                // that follow run in the new one.
                Execute(conn, string.Format("DROP DATABASE IF EXISTS `{0}`; CREATE DATABASE `{0}` CHARACTER SET utf8mb4; USE `{0}`;", database));
                foreach (string file in sqlFiles) Execute(conn, File.ReadAllText(Path.Combine(Root, file)));
            }
        }

        public static void Execute(string database, string sql)
        {
            using (var conn = new MySqlConnection(ConnectionString(database)))
            {
                conn.Open();
                Execute(conn, sql);
            }
        }

        private static void Execute(MySqlConnection conn, string sql)
        {
            using (var cmd = new MySqlCommand(sql, conn)) cmd.ExecuteNonQuery();
        }

        public static DataTable Query(string database, string sql)
        {
            using (var conn = new MySqlConnection(ConnectionString(database)))
            using (var adapter = new MySqlDataAdapter(sql, conn))
            {
                var dt = new DataTable();
                // Fill opens and closes the connection itself, so no Open call is needed.
                adapter.Fill(dt);
                return dt;
            }
        }

        public static object Scalar(string database, string sql)
        {
            DataTable dt = Query(database, sql);
            // A SQL NULL in the first cell comes back as DBNull.Value, not null.
            return dt.Rows.Count == 0 ? null : dt.Rows[0][0];
        }
    }
}
