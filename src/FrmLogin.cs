/*
 * Login dialog that restores a saved ID and password, checks credentials against a web service,
 * and on success fills GVar.LoginUser and saves the login settings. Load fills the fields from
 * settings. Shown clicks the login button when both fields are filled, so a saved password logs in
 * without input. btnLogin_Click validates the input and calls IsLoginOk, which posts through
 * DoLogin and parses the reply. Only success sets DialogResult to OK, and FormClosing saves
 * settings only in that case.
 */
using System;
using System.Windows.Forms;
using MjLibWinform;

namespace ValtaVex
{
    public partial class FrmLogin : Form
    {
        public FrmLogin()
        {
            InitializeComponent();
        }

        private void FrmLogin_Load(object sender, EventArgs e)
        {
            this.Text = this.Text + " Ver." + GMod.GetProductVersion();
            // load from config
            this.txtID.Text = ValtaVex.Properties.Settings.Default.LoginID;
            // The stored password is decrypted only when an ID was saved.
            if (this.txtID.Text != string.Empty)
            {
                this.txtPasswd.Text = MjLibWinform.Crypto.DecryptDES(ValtaVex.Properties.Settings.Default.LoginPasswd, GVar.CRYPT_KEY);
            }
            this.chkSavePasswd.Checked = ValtaVex.Properties.Settings.Default.LoginPasswdSaved;
        }

        private void FrmLogin_Shown(object sender, EventArgs e)
        {
            if (this.txtID.Text != string.Empty && this.txtPasswd.Text != string.Empty)
            {
                this.btnLogin.PerformClick();
            }
        }
        private void FrmLogin_FormClosing(object sender, FormClosingEventArgs e)
        {
            #region // 저장
            // Only a successful login saves. Closing after a failure or with the close button
            // leaves the settings unchanged.
            if (this.DialogResult == DialogResult.OK)
            {
                ValtaVex.Properties.Settings.Default.LoginID = this.txtID.Text;
                if (this.chkSavePasswd.Checked)
                {
                    ValtaVex.Properties.Settings.Default.LoginPasswd = MjLibWinform.Crypto.EncryptDES(this.txtPasswd.Text, GVar.CRYPT_KEY);
                }
                else
                {
                    // With the box unchecked, the next successful login clears any stored
                    // password.
                    ValtaVex.Properties.Settings.Default.LoginPasswd = string.Empty;
                }
                ValtaVex.Properties.Settings.Default.LoginPasswdSaved = this.chkSavePasswd.Checked;
                ValtaVex.Properties.Settings.Default.Save();
            }
            #endregion
        }
        private void btnLogin_Click(object sender, EventArgs e)
        {
            #region // check
            if (this.txtID.Text == string.Empty)
            {
                MsgBox.ShowInformation("아이디를 입력해주세요.");
                this.txtID.Focus();
                return;
            }
            if (this.txtPasswd.Text == string.Empty)
            {
                MsgBox.ShowInformation("암호를 입력해주세요.");
                this.txtPasswd.Focus();
                return;
            }
            #endregion

            if (!IsLoginOk(this.txtID.Text, this.txtPasswd.Text))
            {
                this.txtPasswd.Focus();
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        private bool IsLoginOk(string uid, string upwd)
        {
            // Exec Login
            // 라이선스매니저 서버에 접근하여 사용자 정보를 가져옴
            string webResultText = string.Empty;
            int webResultCode = -1;
            if (this.DoLogin(uid, upwd, out webResultText, out webResultCode) == false)
            {
                // Result codes 1 and 3 keep the dialog open for another try. Any other failure
                // code closes it without DialogResult OK.
                switch (webResultCode)
                {
                    case 1:
                        break;
                    case 3:
                        break;
                    default:
                        Close();
                        break;
                }
                return false;
            }

            // ID, password and name are stored before the group code is parsed, so a bad group
            // code returns false with these already set.
            GVar.LoginUser.ID = uid;
            GVar.LoginUser.Passwd = upwd;
            GVar.LoginUser.Name = MjLibWinform.NetUtil.WebResultParseData(webResultText, "uname");   //uname(사용자이름)

            int tmpGroupCode;
            if (WebResultParseDataToInt(webResultText, "groupcode", "부서코드", out tmpGroupCode))
            {
                GVar.LoginUser.GroupCode = tmpGroupCode;    //groupcode(부서코드)
            }
            else
            {
                return false;
            }

            return true;
        }

        private bool WebResultParseDataToInt(string resultAllText, string skey, string title, out int iVal)
        {
            string parseData = MjLibWinform.NetUtil.WebResultParseData(resultAllText, skey);
            // A value that is not an integer shows the title and raw text, closes the form and
            // returns false.
            if (! int.TryParse(parseData, out iVal))
            {
                MsgBox.ShowExclamation(string.Format("{0} 형식 오류!\n{0}: {1}", title, parseData));
                Close();
                return false;
            }
            return true;
        }

        private bool WebResultParseDataToDate(string resultAllText, string skey, string title, out DateTime _date)
        {
            string parseData = MjLibWinform.NetUtil.WebResultParseData(resultAllText, skey);
            if (!DateTime.TryParse(parseData, out _date))
            {
                MsgBox.ShowExclamation(string.Format("{0} 형식 오류!\n{0}: {1}", title, parseData));
                Close();
                return false;
            }
            return true;
        }

        private bool DoLogin(string uid, string upwd, out string result, out int errno)
        {
            string Surl = "http://auth.example/login/inhouse_login.php";
            // The post body carries uid, the password and this PC's MAC address as form fields.
            string Spostdata = "&uid=" + uid + "&passwd=" + upwd + "&mac=" + MjLibWinform.MyPC.GetMacAddress();
            return MjLibWinform.NetUtil.GetWebPostResult2(Surl, Spostdata, out result, out errno);
        }


        private void chkSavePasswd_Click(object sender, EventArgs e)
        {
            // Clicking the save checkbox also starts a login attempt with the current fields.
            this.btnLogin.PerformClick();
        }
    }
}
