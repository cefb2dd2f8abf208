// Stand-in for the Windows-only Access engine (part of the MjLibWinform stand-in): the SQLite file
// at the .mdb path runs the SQL that ValtaVex sends to Access. TRUNCATE deletes every row, & joins
// text, LEFT(text, n) takes the first n characters, an UPDATE of a join runs as SQLite's
// UPDATE ... FROM, and NOW, FORMAT, LEN and ISDATE work as in Access.
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace MjLibWinform.DB
{
    internal static class AccessSql
    {
        static AccessSql()
        {
            SqliteFunction.RegisterFunction(typeof(NowFunction));
            SqliteFunction.RegisterFunction(typeof(LenFunction));
            SqliteFunction.RegisterFunction(typeof(IsDateFunction));
            SqliteFunction.RegisterFunction(typeof(FormatFunction));
        }

        /// <summary>Opens the file at exactly the path string that File.Exists sees.</summary>
        public static SqliteConnection Open(string path)
        {
            var builder = new SqliteConnectionStringBuilder { DataSource = path, FailIfMissing = true };
            var conn = new SqliteConnection(builder.ConnectionString);
            conn.Open();
            return conn;
        }

        private static readonly Regex Truncate = new Regex(@"^\s*TRUNCATE\s+(TABLE\s+)?", RegexOptions.IgnoreCase);

        private static readonly Regex UpdateJoin = new Regex(
            @"^\s*UPDATE\s+(\w+)\s+(?:AS\s+)?(\w+)\s+INNER\s+JOIN\s+(\w+)\s+(?:AS\s+)?(\w+)\s+ON\s+(.+?)\s+SET\s+(.+?)(?:\s+WHERE\s+(.+))?$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        // LEFT is a keyword in SQLite, so LEFT(text, n) can't be a function there.
        private static readonly Regex Left = new Regex(@"\bLEFT\s*\(\s*([^(),]+?)\s*,\s*(\d+)\s*\)", RegexOptions.IgnoreCase);

        public static string Translate(string sql)
        {
            sql = Truncate.Replace(sql, "DELETE FROM ");
            sql = Left.Replace(sql, "SUBSTR($1, 1, $2)");
            Match join = UpdateJoin.Match(sql);
            if (join.Success)
            {
                // SET takes the target's columns unqualified; the join's condition joins the WHERE.
                string target = join.Groups[2].Value + ".";
                string set = Regex.Replace(join.Groups[6].Value, @"(^|,)\s*" + Regex.Escape(target), "$1 ", RegexOptions.IgnoreCase);
                sql = string.Format("UPDATE {0} AS {1} SET{2} FROM {3} AS {4} WHERE ({5})", join.Groups[1].Value, join.Groups[2].Value,
                    set, join.Groups[3].Value, join.Groups[4].Value, join.Groups[5].Value);
                if (join.Groups[7].Success) sql += " AND (" + join.Groups[7].Value + ")";
            }
            // & outside quoted text joins strings.
            var sb = new StringBuilder(sql.Length);
            bool quoted = false;
            foreach (char c in sql)
            {
                if (c == '\'') quoted = !quoted;
                if (c == '&' && !quoted) sb.Append("||");
                else sb.Append(c);
            }
            return sb.ToString();
        }

        [SqliteFunction(Name = "NOW", Arguments = 0, FuncType = FunctionType.Scalar)]
        private class NowFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
        }

        [SqliteFunction(Name = "LEN", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class LenFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[0] == null || args[0] is DBNull) return DBNull.Value;
                return Convert.ToString(args[0], CultureInfo.InvariantCulture).Length;
            }
        }

        [SqliteFunction(Name = "ISDATE", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class IsDateFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                DateTime date;
                if (args[0] == null || args[0] is DBNull) return 0;
                return DateTime.TryParse(Convert.ToString(args[0], CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? 1 : 0;
            }
        }

        /// <summary>Access's FORMAT: a number by a .NET-like pattern ('0000'), a date by y, m, d, h, n, s.</summary>
        [SqliteFunction(Name = "FORMAT", Arguments = 2, FuncType = FunctionType.Scalar)]
        private class FormatFunction : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                object value = args[0];
                string format = Convert.ToString(args[1], CultureInfo.InvariantCulture);
                if (value == null || value is DBNull) return DBNull.Value;
                if (value is long || value is double)
                    return Convert.ToDecimal(value).ToString(format, CultureInfo.InvariantCulture);
                DateTime date;
                if (DateTime.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                    return date.ToString(format.Replace('m', 'M').Replace('n', 'm').Replace('h', 'H'), CultureInfo.InvariantCulture);
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }
}
