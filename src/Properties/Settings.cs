/*
 * Holds the user-scoped settings kept between runs: the login ID and saved password, the recently
 * used CS IDs and app choices, the last search text and the connection details of the C/S database
 * server. Default hands every caller one shared instance. Each property reads and writes its value
 * through the base class's indexer under its own name, so that name string must match the
 * property. DbWorker reads the CsDb values when it sets up and opens a C/S side.
 */
using System.Configuration;

namespace ValtaVex.Properties
{
    /// <summary>User settings, kept between runs by Save().</summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that reads and writes from several threads are
        /// serialized, and Default returns this same object each time.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Sets every setting again before saving: Mono's settings provider writes a setting that
        /// was not set in this run as empty.
        /// </summary>
        public override void Save()
        {
            foreach (SettingsProperty property in Properties)
            {
                // Reading a setting first loads its stored or default value, so writing it back
                // leaves the value unchanged and only marks it as set in this run.
                this[property.Name] = this[property.Name];
            }
            base.Save();
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string LoginID
        {
            get { return (string)this["LoginID"]; }
            set { this["LoginID"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string LoginPasswd
        {
            get { return (string)this["LoginPasswd"]; }
            set { this["LoginPasswd"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LoginPasswdSaved
        {
            get { return (bool)this["LoginPasswdSaved"]; }
            set { this["LoginPasswdSaved"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool IsSameID
        {
            get { return (bool)this["IsSameID"]; }
            set { this["IsSameID"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string RecentCsID1
        {
            get { return (string)this["RecentCsID1"]; }
            set { this["RecentCsID1"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string RecentCsID2
        {
            get { return (string)this["RecentCsID2"]; }
            set { this["RecentCsID2"] = value; }
        }

        /// <summary>0: 천년경영 C/S, 1: 천년경영2.</summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int RecentFromApp
        {
            get { return (int)this["RecentFromApp"]; }
            set { this["RecentFromApp"] = value; }
        }

        /// <summary>0: 천년경영3 C/S, 1: 천년경영3.</summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int RecentToApp
        {
            get { return (int)this["RecentToApp"]; }
            set { this["RecentToApp"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string RecentFindText
        {
            get { return (string)this["RecentFindText"]; }
            set { this["RecentFindText"] = value; }
        }

        /// <summary>The C/S apps' database server, which stands in for the maker's servers.</summary>
        [UserScopedSetting, DefaultSettingValue("localhost")]
        public string CsDbIP
        {
            get { return (string)this["CsDbIP"]; }
            set { this["CsDbIP"] = value; }
        }

        /// <summary>
        /// DbWorker.OpenDB casts this to uint for the MySQL connection's port.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("3306")]
        public int CsDbPort
        {
            get { return (int)this["CsDbPort"]; }
            set { this["CsDbPort"] = value; }
        }

        /// <summary>
        /// OpenDB logs in with this name, not with the CS ID that Init keeps in UserID.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("valtavex")]
        public string CsDbUser
        {
            get { return (string)this["CsDbUser"]; }
            set { this["CsDbUser"] = value; }
        }

        /// <summary>
        /// Init copies this into the side's Passwd, which OpenDB then passes as the password.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("valtavex")]
        public string CsDbPasswd
        {
            get { return (string)this["CsDbPasswd"]; }
            set { this["CsDbPasswd"] = value; }
        }
    }
}
