using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ValtaVex.Tests
{
    /// <summary>Conversions between the C/S apps on MariaDB, started from the main window.</summary>
    public class ConversionTests
    {
        private static void MakeDatabases(string fromId, string toId)
        {
            TestDb.Create("j2_" + fromId, "stubs/sql/j2.sql", "tests/data/j2_seed.sql");
            TestDb.Create("j3_" + toId, "stubs/sql/j3.sql");
        }

        [Fact]
        public void CsToCsConvertsEveryTable()
        {
            MakeDatabases("cv1", "cv1");
            using (var main = new MainWindow())
            {
                main.Pick(true, true, "cv1", "cv1");
                main.Click("btnStart");
                Assert.Contains("=== 작업완료 ===", main.Log);
                Assert.Equal("전환작업이 완료되었습니다.", main.Dialogs.Texts.Last());
            }
        }
    }
}
