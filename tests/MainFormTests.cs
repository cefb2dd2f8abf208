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
                Assert.Equal(44, list.Items.Count);
                Assert.Equal(44, list.CheckedItems.Count);
                Assert.Equal("pclass", list.Items[9].ToString());
                Assert.Equal("(44/44 tables)", Ui.Find<Label>(main, "lblTablesCount").Text);
            }
        }
    }
}
