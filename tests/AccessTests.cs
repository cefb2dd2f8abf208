using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;
using Xunit;

namespace ValtaVex.Tests
{
    /// <summary>
    /// Conversions with the Access apps. Their files are the SQLite stand-ins that
    /// stubs/sql/make-mdb.sh makes at the path that FrmMain.GetMdbPath names.
    /// </summary>
    public class AccessTests
    {
        private const string J2Mdb = @"C:\천년경영II\DBS\dbMain.mdb";
        private const string J3Mdb = @"C:\천년경영3\DBS\dbMain.mdb";

        private static void MakeMdb(string path, params string[] sqlFiles)
        {
            // bash inherits this current directory, so the script and the program resolve the same
            // mdb path when it is not absolute on this platform.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // Single quotes keep the backslashes of the mdb path literal for bash; a path holding
            // a single quote would break the command.
            string args = string.Format("\"{0}\" '{1}' {2}", Path.Combine(TestDb.Root, "stubs/sql/make-mdb.sh"), path,
                string.Join(" ", sqlFiles.Select(f => "\"" + Path.Combine(TestDb.Root, f) + "\"")));
            using (Process p = Process.Start(new ProcessStartInfo("bash", args) { UseShellExecute = false }))
            {
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
            }
        }

        private static string Column(string path, string sql)
        {
            // Each row's first column is joined with commas; a NULL becomes an empty string.
            using (var conn = new SqliteConnection("Data Source=" + path))
            {
                conn.Open();
                using (var cmd = new SqliteCommand(sql, conn))
                using (var reader = cmd.ExecuteReader())
                {
                    var values = new System.Collections.Generic.List<string>();
                    while (reader.Read()) values.Add(Convert.ToString(reader.GetValue(0)));
                    return string.Join(",", values);
                }
            }
        }

        /// <summary>
        /// Starts the conversion. At its end the program hands an Access target's file to the
        /// shell; Debian's Mono 6.8 can't hand a document to any program and throws.
        /// </summary>
        private static void Start(MainWindow main)
        {
            // Only Win32Exception is swallowed; the asserts after this call still check the
            // result.
            try
            {
                main.Click("btnStart");
            }
            catch (Win32Exception)
            {
            }
        }

        [Fact]
        public void CsToAccessWritesThroughDao()
        {
            TestDb.Create("j2_ac1", "stubs/sql/j2.sql", "tests/data/j2_seed.sql");
            // MariaDB applies these left to right, so cancel_flag and ret_pair_code use the old
            // code: code 1 becomes 11 with cancel_flag 1 and ret_pair_code 0.
            TestDb.Execute("j2_ac1", "UPDATE receive SET cancel_flag = code % 2, ret_pair_code = code - 1, code = code + 10");
            MakeMdb(J3Mdb, "stubs/sql/j3.sql");
            using (var main = new MainWindow())
            {
                main.Pick(true, false, "ac1", "");
                Start(main);
                Assert.Equal("전환작업이 완료되었습니다.\n\n엑세스에서 [압축 및 복구]를 해야 됩니다.", main.Dialogs.Texts.Last());
                Assert.Contains("* HOST: localhost -> " + J3Mdb, main.Log);
            }
            Assert.Equal("0,1,2,3", Column(J3Mdb, "SELECT code FROM employees ORDER BY code"));
            Assert.Equal("000001,000002,000003", Column(J3Mdb, "SELECT p.code1 FROM sale_d d JOIN product_m p ON p.code = d.pcode ORDER BY d.midx, d.seq"));
            Assert.Equal("240203000199", Column(J3Mdb, "SELECT dealnum FROM sale_m WHERE midx = 2"));
            // A NULL dealidx shows as '-'; each entry is nidx:dealidx:cancel_flag:ret_pair_nidx,
            // so 11:1:1:0 comes from source row 1.
            Assert.Equal("11:1:1:0,12:-:0:1,13:-:1:2", Column(J3Mdb, "SELECT nidx || ':' || IFNULL(dealidx, '-') || ':' || cancel_flag || ':' || ret_pair_nidx FROM receive ORDER BY nidx"));
            // The target must end without a j2_code column.
            Assert.Equal("0", Column(J3Mdb, "SELECT COUNT(*) FROM pragma_table_info('sale_d') WHERE name = 'j2_code'"));
        }

        [Fact]
        public void AccessToCsReadsTheAccessSource()
        {
            MakeMdb(J2Mdb, "stubs/sql/j2.sql", "tests/data/j2_seed.sql");
            TestDb.Create("j3_ac2", "stubs/sql/j3.sql");
            using (var main = new MainWindow())
            {
                main.Pick(false, true, "", "ac2");
                // Clicked directly: the target is MariaDB, not an Access file, so no
                // Win32Exception is expected.
                main.Click("btnStart");
                Assert.Equal("전환작업이 완료되었습니다.", main.Dialogs.Texts.Last());
                Assert.Contains("===> 데이터 총건수 동일함", main.Log);
            }
            Assert.Equal("00001,00001,00002", string.Join(",", TestDb.Query("j3_ac2",
                "SELECT c.code1 FROM sale_d d JOIN sale_m m ON m.midx = d.midx JOIN customers c ON c.code = m.ccode ORDER BY d.midx, d.seq").Rows.Cast<DataRow>().Select(r => r[0])));
            Assert.Equal(3, Convert.ToInt32(TestDb.Scalar("j3_ac2", "SELECT COUNT(*) FROM stock_move")));
        }

        [Fact]
        public void FileButtonsNameAMissingFile()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // The file must be missing, so both buttons report the same path once each.
            File.Delete(J2Mdb);
            using (var main = new MainWindow())
            {
                main.Pick(false, true, "", "");
                main.Click("btnOpenFolderLeft2");
                main.Click("btnOpenMDbLeft2");
                Assert.Equal(new[] { "DB파일이 존재하지 않습니다.\n\n" + J2Mdb, "DB파일이 존재하지 않습니다.\n\n" + J2Mdb }, main.Dialogs.Texts);
            }
        }
    }
}
