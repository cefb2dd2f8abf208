using System.Windows.Forms;
using MjLibWinform;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ValtaVex.Tests
{
    /// <summary>
    /// The assembly attribute above runs tests one at a time, since they share the settings, GVar
    /// and open forms.
    /// </summary>
    public class LoginTests
    {
        [Fact]
        public void EmptyIdIsAskedFor()
        {
            Properties.Settings.Default.LoginID = string.Empty;
            using (var login = new FrmLogin())
            using (var dialogs = new Dialogs())
            {
                login.Show();
                // Lets the shown form's pending events run before the click.
                Application.DoEvents();
                Ui.Find<Button>(login, "btnLogin").PerformClick();
                Assert.Equal(new[] { "아이디를 입력해주세요." }, dialogs.Texts);
                Assert.True(login.Visible);
            }
        }

        [Fact]
        public void SavedLoginIsTriedAndRefusedWithoutTheLicenceServer()
        {
            Properties.Settings.Default.LoginID = "shop01";
            // Stored encrypted with GVar.CRYPT_KEY; the form must decrypt it back to "secret".
            Properties.Settings.Default.LoginPasswd = Crypto.EncryptDES("secret", GVar.CRYPT_KEY);
            Properties.Settings.Default.LoginPasswdSaved = true;
            try
            {
                using (var login = new FrmLogin())
                using (new Dialogs())
                {
                    // The saved login is tried on its own; the answered dialogs let ShowDialog
                    // return.
                    DialogResult result = login.ShowDialog();
                    Assert.NotEqual(DialogResult.OK, result);
                    Assert.Contains(" Ver.", login.Text);
                    Assert.Equal("shop01", Ui.Find<TextBox>(login, "txtID").Text);
                    Assert.Equal("secret", Ui.Find<TextBox>(login, "txtPasswd").Text);
                    Assert.Null(GVar.LoginUser.ID);
                }
            }
            finally
            {
                // Drops the values set above so other tests see the stored settings.
                Properties.Settings.Default.Reload();
            }
        }
    }
}
