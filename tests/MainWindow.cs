using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ValtaVex.Tests
{
    /// <summary>
    /// The main window as a test drives it: created behind the login, as the program would open
    /// it after a login, with its message boxes answered.
    /// </summary>
    sealed class MainWindow : IDisposable
    {
        public readonly FrmMain Form = new FrmMain();
        public readonly Dialogs Dialogs;

        public MainWindow(Func<string, DialogResult> answer = null)
        {
            Dialogs = new Dialogs(answer);
            Form.Show();
            Application.DoEvents();
        }

        public T Get<T>(string name) where T : class
        {
            return Ui.Find<T>(Form, name);
        }

        /// <summary>Picks the apps (true: the C/S app) and the CS IDs, Multi Insert on.</summary>
        public void Pick(bool fromCs, bool toCs, string fromId, string toId)
        {
            Get<RadioButton>(fromCs ? "optFromApp1" : "optFromApp2").Checked = true;
            Get<RadioButton>(toCs ? "optToApp1" : "optToApp2").Checked = true;
            Get<CheckBox>("chkSameID").Checked = false;
            Get<TextBox>("txtFromID").Text = fromId;
            Get<TextBox>("txtToID").Text = toId;
            Get<CheckBox>("chkMultiInsert").Checked = true;
        }

        /// <summary>Checks only the tables whose source names are given.</summary>
        public void CheckOnly(params string[] fromTables)
        {
            CheckedListBox list = Get<CheckedListBox>("lstTables");
            for (int i = 0; i < list.Items.Count; i++)
                list.SetItemChecked(i, fromTables.Contains(list.Items[i].ToString()));
        }

        public void Click(string button)
        {
            Get<Button>(button).PerformClick();
        }

        public string Log
        {
            get { return Get<TextBox>("txtLog").Text; }
        }

        public static string LogFolder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log"); }
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
            Dialogs.Dispose();
        }
    }
}
