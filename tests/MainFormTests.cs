using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ValtaVex.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void TableListHoldsEveryTableChecked()
        {
            using (var main = new FrmMain())
            {
                main.Show();
                Application.DoEvents();
                var list = Ui.Find<CheckedListBox>(main, "lstTables");
                // All 44 tables start checked, and pclass is at index 9.
                Assert.Equal(44, list.Items.Count);
                Assert.Equal(44, list.CheckedItems.Count);
                Assert.Equal("pclass", list.Items[9].ToString());
                Assert.Equal("(44/44 tables)", Ui.Find<Label>(main, "lblTablesCount").Text);
            }
        }
    
        [Fact]
        public void CountsMayDifferOnlyInTheAllowedCheckedTables()
        {
            using (var main = new MainWindow())
            {
                CheckedListBox list = main.Get<CheckedListBox>("lstTables");
                TableListItem[] items = list.Items.Cast<TableListItem>().ToArray();
                int[] totals = main.Get<int[]>("m_totalCount");
                MethodInfo compare = typeof(FrmMain).GetMethod("CompTotalCount", BindingFlags.Instance | BindingFlags.NonPublic);
                // Every count is 2, so only the counts changed below differ, and the totals are 44
                // × 2 = 88.
                foreach (TableListItem t in items) { t.FromDataCount = 2; t.ToDataCount = 2; }

                // cust_base may lose rows: 88 against 87 still passes.
                items.Single(t => t.FromTableName == "cust_base").ToDataCount = 1;
                totals[0] = 88; totals[1] = 87;
                Assert.True((bool)compare.Invoke(main.Form, null));

                // A sale to sale_d difference fails, and the log names both tables and the
                // difference.
                TableListItem sale = items.Single(t => t.FromTableName == "sale");
                sale.ToDataCount = 1;
                totals[1] = 86;
                Assert.False((bool)compare.Invoke(main.Form, null));
                Assert.Contains("[ERR] 건수다름: sale(2) <---> sale_d(1) (차이:1)", main.Log);
                Assert.Equal("전환완료된 DB의 자료건수가 다릅니다.", main.Dialogs.Texts.Last());

                // Unchecked tables are not compared, so the same counts pass.
                list.SetItemChecked(list.Items.IndexOf(sale), false);
                Assert.True((bool)compare.Invoke(main.Form, null));
            }
        }
    }
}
