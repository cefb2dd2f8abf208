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
        /// <summary>
        /// Each test uses its own id, so the j2_ and j3_ databases of two tests never share a name.
        /// </summary>
        private static void MakeDatabases(string id)
        {
            TestDb.Create("j2_" + id, "stubs/sql/j2.sql", "tests/data/j2_seed.sql");
            TestDb.Create("j3_" + id, "stubs/sql/j3.sql");
        }

        private static string Column(string database, string sql)
        {
            return string.Join(",", TestDb.Query(database, sql).Rows.Cast<DataRow>().Select(r => Convert.ToString(r[0])));
        }

        [Fact]
        public void CsToCsConvertsEveryTableWithRemappedCodes()
        {
            MakeDatabases("cv1");
            using (var main = new MainWindow())
            {
                main.Pick(true, true, "cv1", "cv1");
                main.Click("btnStart");
                Assert.Equal("전환작업이 완료되었습니다.", main.Dialogs.Texts.Last());
                Assert.Contains("===> 데이터 총건수 동일함", main.Log);
            }
            // Every target employee except code 0 must match a source local_user by name, and the
            // codes move up by one: 00 becomes 1.
            Assert.Equal("0:,1:00,2:01,3:02", Column("j3_cv1", "SELECT CONCAT(e.code, ':', IFNULL(l.code, '')) FROM employees e LEFT JOIN j2_cv1.local_user l ON l.name = e.name ORDER BY e.code"));
            // Remarks keeps the old category code, and code2 gives three digits per level: 0101
            // becomes 001001000.
            Assert.Equal("01:001000000,0101:001001000,010101:001001001,010102:001001002", Column("j3_cv1", "SELECT CONCAT(remarks, ':', code2) FROM product_category ORDER BY code"));
            Assert.Equal("00001,00001,00002", Column("j3_cv1", "SELECT c.code1 FROM sale_d d JOIN sale_m m ON m.midx = d.midx JOIN customers c ON c.code = m.ccode ORDER BY d.midx, d.seq"));
            Assert.Equal("000001,000002,000003", Column("j3_cv1", "SELECT p.code1 FROM sale_d d JOIN product_m p ON p.code = d.pcode ORDER BY d.midx, d.seq"));
            Assert.Equal("0", Column("j3_cv1", "SELECT COUNT(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = 'j3_cv1' AND COLUMN_NAME = 'j2_code'"));
            // Logs are named "<from> --- <to>.log" and earlier runs leave theirs, so the newest
            // one is read.
            string logFile = new DirectoryInfo(MainWindow.LogFolder).GetFiles("*cv1 --- cv1.log").OrderBy(f => f.LastWriteTime).Last().FullName;
            Assert.Contains("=== 작업완료 ===", File.ReadAllText(logFile));
        }

        [Fact]
        public void WithoutMultiInsertOnlyOneTableConvertsRowByRow()
        {
            MakeDatabases("cv2");
            using (var main = new MainWindow())
            {
                main.Pick(true, true, "cv2", "cv2");
                main.Get<CheckBox>("chkMultiInsert").Checked = false;
                main.Click("btnStart");
                // The refusal comes as the second dialog of this run.
                Assert.Equal("Multi Insert 해제는 테이블 한개 선택시에만 사용 가능합니다.", main.Dialogs.Texts[1]);

                // With one table checked the row-by-row insert is accepted; 225 checks that
                // unchecked tables such as sale_m stay empty.
                main.CheckOnly("customer");
                main.Click("btnStart");
                Assert.Equal("전환작업이 완료되었습니다.", main.Dialogs.Texts.Last());
            }
            Assert.Equal("00001,00002,00003", Column("j3_cv2", "SELECT code1 FROM customers ORDER BY code"));
            Assert.Equal("0", Column("j3_cv2", "SELECT COUNT(*) FROM sale_m"));
        }

        [Fact]
        public void SingleCustomerAndOwnBaseRowsAreKeptAndAMissingCategoryStops()
        {
            // No seed file here: only the rows inserted below exist, including a constrt row with
            // code 0 and an empty name.
            TestDb.Create("j2_cv5", "stubs/sql/j2.sql");
            TestDb.Create("j3_cv5", "stubs/sql/j3.sql");
            TestDb.Execute("j2_cv5", "INSERT INTO customer (code, gcode, part, ocode, compname, salestop, bankcode) VALUES ('00001', 1, 1, 1, '한빛유통', 0, 0);" +
                "INSERT INTO constrt (code, ocode, constname, ccode) VALUES (0, 1, '', '00001'), (1, 1, '한빛빌딩 신축공사', '00001')");
            using (var main = new MainWindow())
            {
                main.Pick(true, true, "cv5", "cv5");
                main.CheckOnly("customer", "constrt");
                main.Click("btnStart");
                Assert.Equal("전환작업이 완료되었습니다.", main.Dialogs.Texts.Last());

                main.CheckOnly("product_m");
                main.Click("btnStart");
                // The target has no product_category rows, so converting product_m alone must
                // fail.
                Assert.Contains("[ERR] 상품소분류 최소값을 구할 수 없습니다.", main.Log);
                Assert.Equal("자료 전환을 취소 또는 실패했습니다!", main.Dialogs.Texts.Last());
            }
            // Rows written by the first run stay after the second run fails.
            Assert.Equal("00001", Column("j3_cv5", "SELECT code1 FROM customers"));
            Assert.Equal("0:,1:한빛빌딩 신축공사", Column("j3_cv5", "SELECT CONCAT(code, ':', const_name) FROM constrt ORDER BY code"));
        }

        [Fact]
        public void EstimateCountsEverySourceRow()
        {
            MakeDatabases("cv3");
            using (var main = new MainWindow())
            {
                main.Pick(true, true, "cv3", "cv3");
                main.CheckOnly("customer");
                main.Click("btnEstimatedTime");
                CheckedListBox list = main.Get<CheckedListBox>("lstTables");
                // The count covers every listed table, not only the checked one.
                int total = list.Items.Cast<TableListItem>().Sum(t => Convert.ToInt32(TestDb.Scalar("j2_cv3", "SELECT COUNT(*) FROM " + t.FromTableName)));
                // Integer division: 4500 rows give 2 + 30 = 32 seconds.
                TimeSpan time = TimeSpan.FromSeconds(total / 2000 + 30);
                Assert.StartsWith(string.Format("예상시간은 {0} 입니다. (자료 총건수: {1:n0})", time, total), main.Dialogs.Texts.Last());
            }
        }

        [Fact]
        public void IntegrityFaultStopsBeforeTheTargetIsWritten()
        {
            MakeDatabases("cv4");
            // Customer 09999 does not exist, so the check must stop the run before anything is
            // written; 280 and 281 prove the target untouched.
            TestDb.Execute("j2_cv4", "UPDATE product_m SET ccode = '09999' WHERE code = '000002'");
            using (var main = new MainWindow())
            {
                main.Pick(true, true, "cv4", "cv4");
                main.Click("btnStart");
                Assert.Contains(main.Dialogs.Texts, t => t.StartsWith("[상품 주매입처]에 삭제된 거래처코드 1건 발견!") && t.Contains("09999: [000002]"));
                Assert.Equal("자료 전환을 취소 또는 실패했습니다!", main.Dialogs.Texts.Last());
                Assert.DoesNotContain("■ 전환시작", main.Log);
            }
            Assert.Equal("0", Column("j3_cv4", "SELECT COUNT(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = 'j3_cv4' AND COLUMN_NAME = 'j2_code'"));
            Assert.Equal("0", Column("j3_cv4", "SELECT COUNT(*) FROM customers"));
        }
    }
}
