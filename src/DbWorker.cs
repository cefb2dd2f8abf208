using System;
using System.Data;
using MjLibWinform;
using MjLibWinform.DB;
using MySqlConnector;

namespace ValtaVex
{
    public enum WorkSides
    {
        From,
        To,
    }

    /// <summary>
    /// One side of a conversion: which app and database it is, and its open connection. The C/S
    /// apps' databases sit on the server that the CsDb settings name (standing in for the maker's
    /// servers) as j2_&lt;CS ID&gt; or j3_&lt;CS ID&gt;; the Access apps' database is the file that
    /// FrmMain.GetMdbPath names.
    /// </summary>
    public class DbWorker
    {
        /// <summary>Set when the conversion is from 천년경영 (J2) to 천년경영3 (J3).</summary>
        public static bool IsJ2J3Convert { get; set; }

        private readonly WorkSides m_side;
        private readonly FrmMain m_frmMain;

        public DbWorker(WorkSides side, FrmMain frmMain)
        {
            m_side = side;
            m_frmMain = frmMain;
        }

        public Database Conn { get; private set; }
        public Database.DbTypes DbKind { get; private set; }
        public MjApps AppID { get; private set; }
        /// <summary>The database server for the C/S apps; the file's path for the Access apps.</summary>
        public string DbIP { get; private set; }
        public string DbName { get; private set; }
        public string UserID { get; private set; }
        public string Passwd { get; private set; }
        /// <summary>Whether only some of the tables are being converted.</summary>
        public bool IsPartSelected { get; set; }

        private string SideName
        {
            get { return m_side == WorkSides.From ? "원본" : "대상"; }
        }

        public bool Init(string csId, MjApps app, bool isPosDb)
        {
            Close();
            AppID = app;
            if (app == MjApps.천년경영CS || app == MjApps.천년경영3CS)
            {
                if (string.IsNullOrWhiteSpace(csId))
                {
                    MsgBox.ShowError(SideName + " CS ID가 없습니다.");
                    return false;
                }
                DbKind = Database.DbTypes.MySQL;
                DbIP = Properties.Settings.Default.CsDbIP;
                DbName = (app == MjApps.천년경영CS ? "j2_" : "j3_") + csId.Trim();
                UserID = csId.Trim();
                Passwd = Properties.Settings.Default.CsDbPasswd;
            }
            else
            {
                DbKind = Database.DbTypes.MicrosoftAccess;
                DbIP = m_frmMain.GetMdbPath(app);
                if (DbIP == string.Empty) return false;
                DbName = string.Empty;
                UserID = string.Empty;
                Passwd = string.Empty;
            }
            return true;
        }

        public bool OpenDB()
        {
            Close();
            string connectionString = DbIP;
            if (DbKind == Database.DbTypes.MySQL)
            {
                var builder = new MySqlConnectionStringBuilder
                {
                    Server = DbIP,
                    Port = (uint)Properties.Settings.Default.CsDbPort,
                    Database = DbName,
                    UserID = Properties.Settings.Default.CsDbUser,
                    Password = Passwd,
                    CharacterSet = "utf8mb4",
                    ConvertZeroDateTime = true,
                    DefaultCommandTimeout = 0,
                };
                connectionString = builder.ConnectionString;
            }
            try
            {
                Conn = new Database(DbKind, connectionString);
                Conn.Open();
            }
            catch (Exception ex)
            {
                Conn = null;
                MsgBox.ShowError(string.Format("{0} DB({1} {2})에 연결할 수 없습니다.\n\n{3}", SideName, DbIP, DbName, ex.Message));
                return false;
            }
            return true;
        }

        /// <summary>The opened database is its app's: it holds the options table.</summary>
        public bool IsReady()
        {
            DataTable dt = Conn.GetDataTable("SELECT optname, optvalue FROM options WHERE 1 = 0", false);
            if (dt == null)
            {
                MsgBox.ShowError(string.Format("{0} DB({1} {2})는 {3}의 DB가 아닙니다. (options 테이블 없음)", SideName, DbIP, DbName, AppID));
                return false;
            }
            return true;
        }

        public void Close()
        {
            if (Conn != null) Conn.Close();
        }
    }
}
