/*
 * Runs a table-by-table data conversion from a source database to a target database chosen on the
 * form, and checks the result by comparing row counts. Two DbWorker objects sit at index 0
 * (source) and index 1 (target), and parallel arrays of ID boxes, IP labels and radio buttons use
 * the same indexes, so each step loops over both sides together. The run goes IsValid, then
 * GetTotalCount(0), then GetRequiredTime and a confirmation, then DbConvertWork.Start, then
 * GetTotalCount(1) and CompTotalCount. Row counts live on the TableListItem objects in lstTables
 * between those steps. The log box is written to a timestamped file under the Log folder, and user
 * choices are restored from and saved to application settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MjLibWinform;
using MjLibWinform.DB;

namespace ValtaVex
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// Index 0 holds the summed source row count of every listed table and index 1 the summed
        /// target count after conversion. A zero at index 0 means "not counted yet" to
        /// GetRequiredTime, and editing the source ID resets both.
        /// </summary>
        private readonly int[] m_totalCount = new int[2];

        /// <summary>
        /// Index 0 is the source side and index 1 the target side. m_txtIDs, m_lblIPs and the
        /// per-side loops in IsValid rely on this same order.
        /// </summary>
        private DbWorker[] m_dbWork;
        private TextBox[] m_txtIDs;
        private Label[] m_lblIPs;
        private RadioButton[] m_optFromApps;
        private RadioButton[] m_optToApps;
        /// <summary>
        /// True while a bulk loop calls SetItemChecked, so DispTablesCount ignores each per-item
        /// ItemCheck event; the label is refreshed once after the loop instead.
        /// </summary>
        private bool m_bAllChecking;
        /// <summary>
        /// Kept as a field so IsValid can test whether this exact object is among the checked items
        /// before running the sub-category limit query. FillTableList creates it only once and
        /// re-adds it on every refill.
        /// </summary>
        private TableListItem m_pclassItem;
        /// <summary>
        /// Becomes true only in Shown, so the TextChanged events raised while Load restores the
        /// saved IDs do not reset counts or overwrite the target ID.
        /// </summary>
        private bool m_isLoaded;

        /// <summary>
        /// Empty means no log file is active, and WriteLogToFile then does nothing. DoStart assigns
        /// a path just before converting and clears it after the final write.
        /// </summary>
        private string m_sLogFileName = string.Empty;

        public FrmMain()
        {
            InitializeComponent();
        }

        ///<Summary>
        /// 도움말 입력
        ///</Summary>
        private void DisplayHelp()
        {
            // Fills the read-only help tab once at load with fixed text: data the conversion does
            // not carry over, and work to do afterwards.
            var sb = new StringBuilder();

            sb.AppendLine("< 전환되지 않는 자료 >");
            sb.AppendLine(" ● 마감/이월 자료");
            sb.AppendLine(" ● 주간계획서 자료");
            sb.AppendLine(" ● 각종옵션 정품등록 정보");
            sb.AppendLine(" ● 직원별 권한");
            sb.AppendLine(" ● 위탁관리 자료");
            sb.AppendLine(" ● 환경설정");
            sb.AppendLine(" ● 계좌의 은행연동옵션 관련정보");
            sb.AppendLine(" ● 재질별 할인");
            sb.AppendLine(" ● 다중단가 명칭");
            sb.AppendLine(" ● 행사단가");
            sb.AppendLine(" ● 어음의 지급은행명");
            sb.AppendLine(" ● 어음 배서 업체코드");
            sb.AppendLine(" ● 이메일계산서 발행여부");
            sb.AppendLine(" ● 매출전표 출고구분(샘플매출...)");
            sb.AppendLine(" ● 매출전표 메일전송일자");
            sb.AppendLine(" ● 매입, 매출, 입금, 출금전표 수정로그");
            sb.AppendLine(" ● 운행차량 관리 자료");
            sb.AppendLine(" ● 가매출 관련 정보");
            sb.AppendLine(" ● PDA 전자서명 관련 정보");
            sb.AppendLine(" ● 입금/출금전표의 매입/매출 거래번호 연결");
            sb.AppendLine(" ● 주문자료중 보류, 연기건들은 미납상태로 전환");
            sb.AppendLine(" ● 온라인주문서 공지사항");
            sb.AppendLine(" ● POS근무교대내역");
            sb.AppendLine(" ● 상품바코드 낱개 3개, 박스 2개만 전환");
            sb.AppendLine();
            sb.AppendLine();
            sb.AppendLine("< 전환 후 할일 >");
            sb.AppendLine(" ● 직원별 권한 새로 설정");
            sb.AppendLine(" ● 환경설정 새로 설정");
            sb.AppendLine(" ● 계좌 정보의 은행을 수정");
            sb.AppendLine(" ● 계좌 기초잔액을 새로 입력");
            sb.AppendLine(" ● 다중단가 명칭 새로 입력");
            sb.AppendLine(" ● 어음의 지급은행을 수정");
            
            txtHelp.Text = sb.ToString();
        }

        #region Control Events

        private void FrmMain_Load(object sender, EventArgs e)
        {
            // Keeps txtFromID_TextChanged inert while the saved values are assigned below.
            m_isLoaded = false;

            Text += " Ver." + GMod.GetProductVersion();

            // 로그파일 체크
            string logPath = AppDomain.CurrentDomain.BaseDirectory + "\\Log";
            // DoStart builds log file paths inside this folder, and File.AppendAllText does not
            // create missing directories.
            if (Directory.Exists(logPath) == false) Directory.CreateDirectory(logPath);

            // Init
            DbWorker.IsJ2J3Convert = true; // J2 -> J3 변환시에 호출됨
            // Both workers receive this form so they can report back through it. The side arrays
            // are filled here because IsValid and the close logic index them by side.
            m_dbWork    = new[] { new DbWorker(WorkSides.From, this), new DbWorker(WorkSides.To, this) };
            m_txtIDs    = new[] { txtFromID, txtToID };
            m_lblIPs    = new[] { lblFromIP, lblToIP };
            m_optFromApps = new[] { optFromApp1, optFromApp2 };
            m_optToApps   = new[] { optToApp1, optToApp2 };

            // Assigning Checked raises chkSameID_CheckedChanged. The saved target ID is assigned
            // afterwards, so it is shown even when the checkbox is on, until the source ID is next
            // edited.
            chkSameID.Checked       = Properties.Settings.Default.IsSameID;
            txtFromID.Text          = Properties.Settings.Default.RecentCsID1;
            txtToID.Text            = Properties.Settings.Default.RecentCsID2;

            // The saved indexes come from GetRadioButtonCheckedIndex on close. Setting Checked
            // raises the CheckedChanged handlers, which set panel visibility and fonts for that
            // side.
            m_optFromApps[Properties.Settings.Default.RecentFromApp].Checked = true;
            m_optToApps[Properties.Settings.Default.RecentToApp].Checked = true;

            // Fill List Table 
            FillTableList();

            // The help text does not depend on any state, so it can be filled last.
            DisplayHelp();
        }

        /// <summary>
        /// Shown fires after Load has finished assigning values, so from here on edits to the
        /// source ID are treated as user changes.
        /// </summary>
        private void FrmMain_Shown(object sender, EventArgs e)
        {
            m_isLoaded = true;
            txtFromID.Focus();
        }

        /// <summary>
        /// The pending log is written first, while txtLog still holds the run's text. Then both
        /// connections are closed and the settings are saved.
        /// </summary>
        private void FrmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_sLogFileName != string.Empty)
            {
                WriteLogToFile(m_sLogFileName, txtLog.Text);
                m_sLogFileName = string.Empty;
            }

            // Close DB
            if (m_dbWork[0] != null) m_dbWork[0].Close();
            if (m_dbWork[1] != null) m_dbWork[1].Close();

            // Save user setting
            Properties.Settings.Default.RecentCsID1     = txtFromID.Text;
            Properties.Settings.Default.RecentCsID2     = txtToID.Text;
            Properties.Settings.Default.IsSameID        = chkSameID.Checked;
            // The radio index is stored so that Load can index m_optFromApps and m_optToApps with
            // it on the next start.
            Properties.Settings.Default.RecentFromApp   = GMod.GetRadioButtonCheckedIndex(m_optFromApps);
            Properties.Settings.Default.RecentToApp     = GMod.GetRadioButtonCheckedIndex(m_optToApps);
            Properties.Settings.Default.Save();
        }

        // start
        private void btnStart_Click(object sender, EventArgs e)
        {
            // DoStart returns false on any cancel or failure. Both workers are closed here either
            // way, so every run reopens them through IsValid.
            bool rst = DoStart();

            if (m_dbWork[0] != null) m_dbWork[0].Close();
            if (m_dbWork[1] != null) m_dbWork[1].Close();

            // A single error message covers every false path. The detailed reason is already in
            // the log.
            if (rst == false) MsgBox.ShowError("자료 전환을 취소 또는 실패했습니다!", "전환 실패");
        }

        // Estimated time
        private void btnEstimatedTime_Click(object sender, EventArgs e)
        {
            // The estimate repeats validation and counting but never converts anything.
            if (MsgBox.ShowYesNo("정말 자료전환 예상시간을 산출하시겠습니까?", "예상시간") == DialogResult.No) return;

            // 작업
            txtLog.Clear();
            AddLog("=== 예상시간 산출 ===");

            // Estimate mode skips the IsReady check in IsValid, so both databases only need to
            // open.
            if (IsValid(isEstimateMode: true) == false)
            {
                AddLog("유효성 검사 실패!");
                if (m_dbWork[0] != null) m_dbWork[0].Close();
                if (m_dbWork[1] != null) m_dbWork[1].Close();
                return;
            }
            AddLog("유효성 검사 완료");

            // Counts every listed source table, checked or not, into m_totalCount[0].
            GetTotalCount(0);

            // Because the count was just taken, GetRequiredTime uses it directly and does not
            // count again.
            TimeSpan ts = GetRequiredTime();

            // DB Close
            if (m_dbWork[0] != null) m_dbWork[0].Close();
            if (m_dbWork[1] != null) m_dbWork[1].Close();

            // The same total and TimeSpan that were logged are shown to the user.
            MsgBox.ShowInformation(string.Format("예상시간은 {0} 입니다. (자료 총건수: {1:n0})\n\n※ 개발자도 동일한 방법으로 처리하기 때문에 이 시간을 단축하기 어렵습니다.", ts, m_totalCount[0]), "예상시간");
        }

        /// <summary>
        /// Any change to the source ID makes earlier counts meaningless, so both totals go back to
        /// zero.
        /// </summary>
        private void txtFromID_TextChanged(object sender, EventArgs e)
        {
            if (m_isLoaded == false) return;

            // 리셋
            m_totalCount[0] = 0;
            m_totalCount[1] = 0;

            // While "same ID" is checked, the target ID mirrors the source ID on every keystroke.
            if (chkSameID.Checked) txtToID.Text = txtFromID.Text;
        }

        private void chkSameID_CheckedChanged(object sender, EventArgs e)
        {
            // When checked, the target ID cannot be edited and takes the source value. Unchecking
            // makes it editable and keeps its current text.
            txtToID.ReadOnly = chkSameID.Checked;
            if (chkSameID.Checked) txtToID.Text = txtFromID.Text;
        }

        private void chkAll_CheckedChanged(object sender, EventArgs e)
        {
            // FillTableList turns chkAll off and then on, so this loop also runs to check every
            // freshly added item.
            m_bAllChecking = true;
            for (int i = 0; i < lstTables.Items.Count; i++)
            {
                lstTables.SetItemChecked(i, chkAll.Checked);
            }
            m_bAllChecking = false;

            // Runs after the flag is cleared and after all items are set, so CheckedItems already
            // shows the final state and no +1/-1 adjustment is needed.
            DispTablesCount(0);
        }

        /// <summary>
        /// The selected item is the pivot and is never changed itself. Example with 44 items and
        /// index 10 selected: btnCheckAll1 unchecks items 0–9, and btnCheckAll4 checks items 11–43.
        /// </summary>
        private void btnCheckAll_Click(object sender, EventArgs e)
        {
            if ((sender is Button) == false) return;

            m_bAllChecking = true;
            if (sender == btnCheckAll1) // 위로 체크해제
            {
                // With nothing selected, SelectedIndex is -1 and this "above" loop does nothing.
                // The "below" loops then start at 0 and cover every item.
                for (int i = 0; i < lstTables.SelectedIndex; i++)
                {
                    lstTables.SetItemChecked(i, false);
                }
            }
            else if (sender == btnCheckAll2) // 아래로 체크해제
            {
                for (int i = lstTables.SelectedIndex + 1; i < lstTables.Items.Count; i++)
                {
                    lstTables.SetItemChecked(i, false);
                }
            }
            else if (sender == btnCheckAll3) // 위로 체크
            {
                for (int i = 0; i < lstTables.SelectedIndex; i++)
                {
                    lstTables.SetItemChecked(i, true);
                }
            }
            else if (sender == btnCheckAll4) // 아래로 체크
            {
                for (int i = lstTables.SelectedIndex + 1; i < lstTables.Items.Count; i++)
                {
                    lstTables.SetItemChecked(i, true);
                }
            }

            m_bAllChecking = false;

            DispTablesCount(0);
        }

        private void txtFind_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter with non-blank text triggers a search.
            if (e.KeyCode != Keys.Return) return;
            if (string.IsNullOrWhiteSpace(txtFind.Text)) return;

            // Matches the whole display text of an item, ignoring case. The autocomplete list
            // offers these same strings.
            int idx = lstTables.FindStringExact(txtFind.Text);
            if (idx == -1)
            {
                MessageBox.Show(string.Format("[{0}] 테이블을 찾을 수 없습니다.", txtFind.Text));
                return;
            }

            // Selecting the match also sets the pivot used by the btnCheckAll buttons.
            lstTables.SelectedIndex = idx;
        }

        private void lstTables_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before CheckedItems changes, so the count is adjusted by the pending
            // change. Example: with 43 of 44 checked, checking the last one passes +1 to 43,
            // giving "(44/44 tables)".
            DispTablesCount(e.NewValue == CheckState.Checked ? 1 : -1);
        }
        #endregion

        #region Display log methods

        ///<Summary>
        /// 입력 유효성 검사
        ///</Summary>
        private bool IsValid(bool isEstimateMode)
        {
            // Validation runs in this order: required IDs, worker Init, IP display, the
            // partial-selection flag, opening both databases, then the sub-category limit. Each
            // failure returns false at once, and the callers close both workers.
            AddLogSpliter();
            AddLog("■ 유효성 검사");

            // 공통 검사
            for (int i = 0; i < m_dbWork.Length; i++)
            {
                // An ID box is hidden when its side's detail panel is hidden by the radio
                // handlers, so that side needs no ID.
                if (m_txtIDs[i].Visible && string.IsNullOrWhiteSpace(m_txtIDs[i].Text))
                {
                    MessageBox.Show("CS ID를 입력하세요.");
                    m_txtIDs[i].Focus();
                    return false;
                }
            }
            // Maps each side's radio choice to the MjApps value passed to that worker's Init.
            var mjApps = new MjApps[2];
            if (optFromApp1.Checked) mjApps[0] = MjApps.천년경영CS;
            else mjApps[0] = MjApps.천년경영2;
            if (optToApp1.Checked) mjApps[1] = MjApps.천년경영3CS;
            else mjApps[1] = MjApps.천년경영3;

            for (int i = 0; i < m_dbWork.Length; i++)
            {
                // Init uses the ID text of the same side. The resolved DbIP is then shown on that
                // side's IP label.
                if (m_dbWork[i].Init(m_txtIDs[i].Text, mjApps[i], isPosDb: false) == false) return false;
                m_lblIPs[i].Text = m_dbWork[i].DbIP;
            }

            // Tells the target worker whether only part of the list is checked, i.e. fewer checked
            // items than listed ones.
            if (lstTables.CheckedItems.Count < lstTables.Items.Count) m_dbWork[1].IsPartSelected = true;
            else m_dbWork[1].IsPartSelected = false;

            // DB open
            for (int i = 0; i < m_dbWork.Length; i++)
            {
                // OpenDB runs for the source before the target. IsReady is checked only outside
                // estimate mode, and a side that fails it is closed here.
                if (m_dbWork[i].OpenDB() == false) return false;
                if (isEstimateMode == false && m_dbWork[i].IsReady() == false)
                {
                    m_dbWork[i].Close();
                    return false;
                }
            }

            // 소분류갯수 체크
            if (lstTables.CheckedItems.Contains(m_pclassItem))
            {
                // Groups level-2 pclass rows by the first four characters of fullpath and returns
                // groups with more than 999 rows. Only the first row returned is reported; for
                // example, a group with 1,000 rows stops the run.
                var sql = "SELECT LEFT(fullpath,4) FROM pclass WHERE plevel = 2 GROUP BY LEFT(fullpath,4) HAVING COUNT(*) > 999";
                DataRow dr = m_dbWork[0].Conn.GetDataRow(sql);
                if (dr != null)
                {
                    MessageBox.Show("한 중분류안에 최대 999개의 소분류만 전환가능합니다.\n\n1000개 이상일 경우 다른 중분류로 옮겨야 합니다.\n\n중분류코드: " + dr[0], "소분류 최대갯수(999개) 초과");
                    return false;
                }
            }

            return true;
        }

        public void AddLog(string _msg)
        {
            // Each line gets an HH:mm:ss prefix and a CRLF ending.
            txtLog.AppendText(string.Format("{0} {1}\r\n", DateTime.Now.ToString("HH:mm:ss"), _msg));

            // 로그가 길어지면 파트를 나누어 저장하자
            if (txtLog.TextLength > 60000)
            {
                MsgBox.ShowInformation("Log내용이 너무 깁니다. 로그파일(" + m_sLogFileName + ")에 저장후 화면상의 로그를 클리어하고 계속 진행합니다.", "");
                WriteLogToFile(m_sLogFileName, txtLog.Text);
                txtLog.Clear();
            }
        }

        ///<Summary>
        /// 파일에 로그내용 입력
        ///</Summary>
        private void WriteLogToFile(string _logFilePath, string _logmsg)
        {
            // An empty path means no log file is active. File.AppendAllText creates the file on
            // first use and appends on every later call.
            if (_logFilePath == string.Empty) return;
            File.AppendAllText(_logFilePath, _logmsg);
        }

        public void AddLogNewLine()
        {
            // Writes a line holding only the timestamp.
            txtLog.AppendText(string.Format("{0}\r\n", DateTime.Now.ToString("HH:mm:ss")));
        }

        public void AddLogSpliter()
        {
            // Writes a timestamped line of 50 dashes to separate sections of the log.
            txtLog.AppendText(string.Format("{0} {1}\r\n", DateTime.Now.ToString("HH:mm:ss"), new string('-', 50)));
        }

        #endregion

        #region Methods

        // Start method
        private bool DoStart()
        {
            // Running with Multi Insert unchecked is allowed only when exactly one table is
            // checked.
            if (chkMultiInsert.Checked == false && lstTables.CheckedItems.Count != 1)
            {
                MsgBox.ShowInformation("Multi Insert 해제는 테이블 한개 선택시에만 사용 가능합니다.", "");
                return false;
            }

            // A log left over from an earlier run that stopped after its file path was set is
            // written out before the box is cleared.
            if (m_sLogFileName != string.Empty && txtLog.Text != string.Empty)
            {
                WriteLogToFile(m_sLogFileName, txtLog.Text);
                m_sLogFileName = string.Empty;
            }

            // 작업
            txtLog.Clear();
            AddLog("=== START ===");

            if (IsValid(isEstimateMode: false) == false)
            {
                AddLog("유효성 검사 실패!");
                return false;
            }
            AddLog("유효성 검사 완료");

            // The counts are taken fresh for every run, because the previous run may have used
            // different IDs or data.
            GetTotalCount(0);

            // The estimate is also logged, and the user must confirm it before anything is
            // written.
            TimeSpan ts = GetRequiredTime();

            // 작업전 최종 확인
            if (MsgBox.ShowYesNo(string.Format("예상시간이 {0} 입니다.(자료 총건수: {1:n0})\n\n정말 시작하시겠습니까?", ts, m_totalCount[0]), "예상시간 확인") == DialogResult.No)
            {
                AddLog("예상시간 확인 후 작업취소!");
                return false;
            }

            // 진행중 파일에 로그를 저장
            m_sLogFileName = AppDomain.CurrentDomain.BaseDirectory + "\\Log\\" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss_");
            // The file name is the start timestamp, then the source ID (or "MDB" for Access), "
            // --- ", the target ID (or "MDB"), and ".log". Example: source ID "abc" and an Access
            // target end in "abc --- MDB.log".
            if (m_dbWork[0].DbKind == Database.DbTypes.MicrosoftAccess) m_sLogFileName += "MDB";
            else m_sLogFileName += m_txtIDs[0].Text;
            m_sLogFileName += " --- ";
            if (m_dbWork[1].DbKind == Database.DbTypes.MicrosoftAccess) m_sLogFileName += "MDB";
            else m_sLogFileName += m_txtIDs[1].Text;
            m_sLogFileName += ".log";

            AddLogSpliter();
            // Records both sides' app, user, database name and host at the head of the log file.
            AddLog(string.Format("* 전환방향: {0} -> {1}", m_dbWork[0].AppID, m_dbWork[1].AppID));
            AddLog(string.Format("* ID: {0} -> {1}", m_dbWork[0].UserID, m_dbWork[1].UserID));
            AddLog(string.Format("* DB명: {0} -> {1}", m_dbWork[0].DbName, m_dbWork[1].DbName));
            AddLog(string.Format("* HOST: {0} -> {1}", m_dbWork[0].DbIP, m_dbWork[1].DbIP));

            // 실행
            var dwc = new DbConvertWork(m_dbWork[0], m_dbWork[1], this, chkMultiInsert.Checked);
            // DbConvertWork updates these two progress bars and the table list directly while it
            // converts.
            dwc.Progress1 = progressBar1;
            dwc.Progress2 = progressBar2;
            dwc.ListBox1 = lstTables;

            // A failed conversion returns before counting, so m_sLogFileName stays set and the
            // next start or form close writes the log.
            if (dwc.Start() == false)
            {
                AddLog("작업중단!");
                return false;
            }

            // 건수 비교
            GetTotalCount(1);
            // Counts the target tables after conversion into m_totalCount[1], then compares them
            // with the source counts.
            if (CompTotalCount() == false)
            {
                AddLog("작업중단!");
                return false;
            }

            AddLogSpliter();
            AddLog("=== 작업완료 ===");

            // 마지막 로그 저장
            WriteLogToFile(m_sLogFileName, txtLog.Text);
            // Cleared so the form-close and next-start flushes do not write this log a second
            // time.
            m_sLogFileName = "";
                
            // 액세스 일 경우 폴더열기
            if (m_dbWork[1].DbKind == Database.DbTypes.MicrosoftAccess)
            {
                MessageBox.Show("전환작업이 완료되었습니다.\n\n엑세스에서 [압축 및 복구]를 해야 됩니다.", "작업완료");
                // For an Access target, the target worker's DbIP value is passed to Process.Start,
                // which opens it through the shell.
                System.Diagnostics.Process.Start(m_dbWork[1].DbIP);
            }
            else MessageBox.Show("전환작업이 완료되었습니다.", "작업완료");

            // Success keeps the log file already written and leaves the workers for btnStart_Click
            // to close.
            return true;
        }
        #endregion

        private void FillTableList()
        {
            // Clearing the list drops previous items and their stored counts.
            lstTables.Items.Clear();
            // Forces a real false-to-true change later, so chkAll_CheckedChanged is certain to
            // fire and check every new item.
            chkAll.Checked = false;

            // 전환 테이블 리스트 - pclass 는 특별처리
            if (m_pclassItem == null) m_pclassItem = new TableListItem("pclass", "product_category");

            // The list order is the order shown, and CompTotalCount walks CheckedItems in this
            // order. Each item pairs a source table (FromTableName) with target table names.
            lstTables.Items.Add(new TableListItem("officegroup", "office_category"));
            lstTables.Items.Add(new TableListItem("office", "offices"));
            lstTables.Items.Add(new TableListItem("storehouse", "storehouses"));
            lstTables.Items.Add(new TableListItem("office_store", "office_x_storehouse"));
            lstTables.Items.Add(new TableListItem("local_user", "employees"));
            lstTables.Items.Add(new TableListItem("bankbook", "bankbook"));
            lstTables.Items.Add(new TableListItem("custgroup", "customer_category"));
            lstTables.Items.Add(new TableListItem("customer", "customers"));
            lstTables.Items.Add(new TableListItem("cust_base", "customer_begin_balance"));
            lstTables.Items.Add(m_pclassItem);
            lstTables.Items.Add(new TableListItem("pclsdc", "product_category_dc"));
            lstTables.Items.Add(new TableListItem("product_m", "product_m"));
            lstTables.Items.Add(new TableListItem("product_d", "product_d"));
            lstTables.Items.Add(new TableListItem("prodset", "product_set"));
            lstTables.Items.Add(new TableListItem("invn_base", "stock_begin"));
            lstTables.Items.Add(new TableListItem("invn_real", "stock_current"));
            lstTables.Items.Add(new TableListItem("multy_price", "multi_price"));
            lstTables.Items.Add(new TableListItem("special_dc", "special_dc"));
            lstTables.Items.Add(new TableListItem("special_price", "special_price"));
            lstTables.Items.Add(new TableListItem("crcard", "credit_card"));
            lstTables.Items.Add(new TableListItem("billnote", "billnote"));
            lstTables.Items.Add(new TableListItem("custprodmatch", "customer_x_product"));
            lstTables.Items.Add(new TableListItem("custpclassmatch", "customer_x_product_category"));
            lstTables.Items.Add(new TableListItem("constrt", "constrt"));
            // Items built with extra names count rows over several target tables; GetTotalCount
            // sums every name in ToCountTableNames.
            lstTables.Items.Add(new TableListItem("taxlist_m", "sale_tax_m", "sale_tax_m", "buy_tax_m"));
            lstTables.Items.Add(new TableListItem("taxlist_d", "sale_tax_d", "sale_tax_d", "buy_tax_d"));
            lstTables.Items.Add(new TableListItem("sale", "sale_m", "sale_d"));
            lstTables.Items.Add(new TableListItem("makelist_d", "sale_d_set"));
            lstTables.Items.Add(new TableListItem("buy", "buy_m", "buy_d"));
            lstTables.Items.Add(new TableListItem("receive", "receive"));
            lstTables.Items.Add(new TableListItem("payment", "payment"));
            lstTables.Items.Add(new TableListItem("estimate_m", "estimate_m"));
            lstTables.Items.Add(new TableListItem("estimate_d", "estimate_d"));
            lstTables.Items.Add(new TableListItem("ordbook_m", "sale_ord_m", "sale_ord_m", "buy_ord_m"));
            lstTables.Items.Add(new TableListItem("ordbook_d", "sale_ord_d", "sale_ord_d", "buy_ord_d"));
            lstTables.Items.Add(new TableListItem("invn_edit", "stock_edit"));
            lstTables.Items.Add(new TableListItem("invn_chk", "stock_check"));
            lstTables.Items.Add(new TableListItem("invn_move", "stock_move"));
            lstTables.Items.Add(new TableListItem("invn_move_plan", "stock_move_plan"));
            lstTables.Items.Add(new TableListItem("schedules", "schedules"));
            lstTables.Items.Add(new TableListItem("accounts", "cashbook_accounts"));
            lstTables.Items.Add(new TableListItem("cashbook", "cashbook"));
            lstTables.Items.Add(new TableListItem("ocustlink", "ocustlink"));
            lstTables.Items.Add(new TableListItem("aslist", "aslist_m", "aslist_d"));

            // Shows "(0/44 tables)" before everything is checked; the checking loop itself skips
            // per-item updates.
            DispTablesCount(0);

            // 전체 리스트를 체크 상태로 만듬
            chkAll.Checked = true;

            // 자동 완성 목록을 준비
            var items = new string[lstTables.Items.Count];
            // The autocomplete strings use the same ToString text that FindStringExact compares in
            // txtFind_KeyDown.
            for (int i = 0; i < lstTables.Items.Count; i++)
            {
                items[i] = lstTables.Items[i].ToString();
            }
            // Replacing the whole collection keeps the suggestions in step with the refilled list.
            var col = new AutoCompleteStringCollection();
            col.AddRange(items);
            txtFind.AutoCompleteCustomSource = col;
        }

        ///<Summary>
        /// 체크된 테이블 갯수 표시
        ///</Summary>
        private void DispTablesCount(int _newSelected)
        {
            // Per-item events during a bulk change are ignored; the caller refreshes once
            // afterwards.
            if (m_bAllChecking) return; // 일괄 체크에 의한 변경은 화면 갱신 안함
            // Shows checked/total. Example: 10 checked, plus a pending check (+1) of 44 items,
            // gives "(11/44 tables)".
            lblTablesCount.Text = string.Format("({0}/{1} tables)", lstTables.CheckedItems.Count + _newSelected, lstTables.Items.Count);
        }

        ///<Summary>
        /// 테이블별 레코드 건수 구하기
        ///</Summary>
        private void GetTotalCount(int _idx)
        {
            // With _idx 0, the source tables are counted into FromDataCount; with 1, the target
            // tables into ToDataCount. Every listed table is counted, not just the checked ones.
            int totalCount = 0;

            AddLogSpliter();
            // Access sources have an empty DbName, so only DbIP is shown in the heading.
            if (m_dbWork[_idx].DbName != string.Empty) AddLog(string.Format("■ 데이터 총건수({0} {1})", m_dbWork[_idx].DbName, m_dbWork[_idx].DbIP));
            else AddLog(string.Format("■ 데이터 총건수({0})", m_dbWork[_idx].DbIP));

            for (int i = 0; i < lstTables.Items.Count; i++)
            {
                var item = (TableListItem)lstTables.Items[i];
                int tableCount;
                string tableName;

                if (_idx == 0) // 전환전 테이블 건수 체크
                {
                    tableName = item.FromTableName;
                    tableCount = m_dbWork[_idx].Conn.GetRowCount(tableName);
                    item.FromDataCount = tableCount;
                    totalCount += tableCount;
                    // Pads the name with dots to 30 characters and the grouped count to 10.
                    // Example: "customer" with 1234 rows logs "customer", 22 dots, then
                    // ".....1,234".
                    AddLog(string.Format("{0}{1}건", tableName.PadRight(30, '.'), tableCount.ToString("n0").PadLeft(10, '.')));
                }
                else // 전환후 테이블 건수 체크
                {
                    // Reset before summing, because items keep their counts between runs.
                    item.ToDataCount = 0;
                    for (int j = 0; j < item.ToCountTableNames.Length; j++) // 특정 테이블(merge)은 2개의 테이블을 가짐
                    {
                        tableName = item.ToCountTableNames[j];
                        tableCount = m_dbWork[_idx].Conn.GetRowCount(tableName);
                        item.ToDataCount += tableCount;
                        AddLog(string.Format("{0}{1}건", tableName.PadRight(30, '.'), tableCount.ToString("n0").PadLeft(10, '.')));
                    }

                    totalCount += item.ToDataCount;
                }
            }

            AddLogSpliter();
            AddLog(string.Format("{0}{1}건", "Total Count".PadRight(30, '.'), totalCount.ToString("n0").PadLeft(10, '.')));

            // Stores the grand total for the side measured, either the source total (0) or the
            // target total (1).
            m_totalCount[_idx] = totalCount;
        }

        ///<Summary>
        /// 전, 후 전체건수 비교
        ///</Summary>
        private bool CompTotalCount()
        {
            AddLogSpliter();
            AddLog("■ 데이터 건수 비교");

            // If the totals over all listed tables match, the check passes without looking at
            // individual tables.
            if (m_totalCount[0] == m_totalCount[1])
            {
                AddLog(string.Format("  ===> 데이터 총건수 동일함({0:n0}건)", m_totalCount[0]));
                return true;
            }

            TableListItem item;
            bool hasErr = false;
            int totalCount = 0;
            // Tables whose before and after counts may differ; a mismatch on these is not treated
            // as an error.
            string[] specialTableNames = new[] { "cust_base", "product_d", "invn_base", "invn_real", "crcard", "constrt", "accounts", "ordbook_d" };
            for (int i = 0; i < lstTables.CheckedItems.Count; i++)
            {
                item = (TableListItem)lstTables.CheckedItems[i];
                // Sums only the checked tables; this becomes the total logged when no error is
                // found.
                totalCount += item.FromDataCount;
                // 특정 테이블은 건수가 다를 수 있음
                if (item.FromDataCount != item.ToDataCount && specialTableNames.Contains(item.FromTableName) == false)
                {
                    // The difference is source minus target. Example: 100 source rows and 98
                    // target rows log a difference of 2.
                    AddLog(string.Format("[ERR] 건수다름: {0}({1:n0}) <---> {2}({3:n0}) (차이:{4:n0})", item.FromTableName, item.FromDataCount, string.Join(", ", item.ToCountTableNames), item.ToDataCount, item.FromDataCount - item.ToDataCount));
                    hasErr = true;
                }
            }

            if (hasErr)
            {
                // Any single mismatched table outside the exempt list fails the whole comparison.
                MsgBox.ShowError("전환완료된 DB의 자료건수가 다릅니다.", "");
                return false;
            }

            // This total covers only the checked tables, unlike the first comparison, which covers
            // every listed table.
            AddLog(string.Format("  ===> 데이터 총건수 동일함({0:n0}건)", totalCount));

            return true;
        }

        ///<Summary>
        /// 예상시간 가져오기
        ///</Summary>
        private TimeSpan GetRequiredTime()
        {
            // The rate is in rows per second: 2000 when optToApp1 is checked, otherwise 2500.
            int coef;
            if (optToApp1.Checked) coef = 2000;
            else coef = 2500;
            // Counts the source first if no count has been taken yet.
            if (m_totalCount[0] == 0) GetTotalCount(0);

            // Integer division plus 30 seconds. Example: 1,000,000 rows at 2000 per second give
            // 500 + 30 = 530 seconds, logged as 00시간 08분 50초.
            TimeSpan ts = TimeSpan.FromSeconds(m_totalCount[0] / coef + 30);
            var msg = string.Format("■ 예상시간(초당 {0}건): {1:D2}시간 {2:D2}분 {3:D2}초", coef, ts.Hours, ts.Minutes, ts.Seconds);
            AddLogSpliter();
            AddLog(msg);

            return ts;
        }

        /// <summary>
        /// Both source radio buttons share this handler, so it runs for the one being unchecked and
        /// the one being checked. Each run resets both and then styles whichever is checked, so the
        /// end state is the same either way.
        /// </summary>
        private void optFromApp1_CheckedChanged(object sender, EventArgs e)
        {
            optFromApp1.Font = new Font(optFromApp1.Font, FontStyle.Regular);
            optFromApp1.ForeColor = SystemColors.ControlText;
            optFromApp2.Font = new Font(optFromApp2.Font, FontStyle.Regular);
            optFromApp2.ForeColor = SystemColors.ControlText;
            // Hiding the panel hides txtFromID too, and IsValid then skips the source ID check.
            pnlDetLeft.Visible = false;
            btnOpenFolderLeft2.Visible = false;
            btnOpenMDbLeft2.Visible = false;

            if (optFromApp1.Checked)
            {
                optFromApp1.Font = new Font(optFromApp1.Font, FontStyle.Bold);
                optFromApp1.ForeColor = Color.Blue;
                // The first option uses an ID and shows its IP. The second option shows the folder
                // and file buttons.
                pnlDetLeft.Visible = true;
            }
            else
            {
                optFromApp2.Font = new Font(optFromApp2.Font, FontStyle.Bold);
                optFromApp2.ForeColor = Color.Blue;
                btnOpenFolderLeft2.Visible = true;
                btnOpenMDbLeft2.Visible = true;
            }
        }

        /// <summary>
        /// Works the same way as the source handler, and also enables Multi Insert only for the
        /// first target option.
        /// </summary>
        private void optToApp1_CheckedChanged(object sender, EventArgs e)
        {
            optToApp1.Font = new Font(optToApp1.Font, FontStyle.Regular);
            optToApp1.ForeColor = SystemColors.ControlText;
            optToApp2.Font = new Font(optToApp2.Font, FontStyle.Regular);
            optToApp2.ForeColor = SystemColors.ControlText;
            pnlDetRight.Visible = false;
            btnOpenFolderRight2.Visible = false;
            btnOpenMDbRight2.Visible = false;
            // Disabled by default; re-enabled only when optToApp1 is checked.
            chkMultiInsert.Enabled = false;

            if (optToApp1.Checked)
            {
                optToApp1.Font = new Font(optToApp1.Font, FontStyle.Bold);
                optToApp1.ForeColor = Color.Blue;
                pnlDetRight.Visible = true;
                chkMultiInsert.Enabled = true;
            }
            else // 천년경영3
            {
                optToApp2.Font = new Font(optToApp2.Font, FontStyle.Bold);
                optToApp2.ForeColor = Color.Blue;
                btnOpenFolderRight2.Visible = true;
                btnOpenMDbRight2.Visible = true;
            }
        }

        /// <summary>
        /// Returns a fixed file path for each of the two enum values handled, and an empty string
        /// for any other app or for a missing file (with a message). Callers stop on an empty
        /// result.
        /// </summary>
        internal string GetMdbPath(MjApps _app)
        {
            string path;
            if (_app == MjApps.천년경영2) path = @"C:\천년경영II\DBS\dbMain.mdb";
            else if (_app == MjApps.천년경영3) path = @"C:\천년경영3\DBS\dbMain.mdb";
            else return string.Empty;

            if (File.Exists(path) == false)
            {
                MessageBox.Show("DB파일이 존재하지 않습니다.\n\n" + path);
                return string.Empty;
            }
            
            return path;
        }

        private void btnOpenFolder_Click(object sender, EventArgs e)
        {
            MjApps app;
            if (sender == btnOpenFolderLeft2) app = MjApps.천년경영2;
            else if (sender == btnOpenFolderRight2) app = MjApps.천년경영3;
            else return;

            string path = GetMdbPath(app);
            if (path == string.Empty) return;

            // Makes explorer.exe open the containing folder with the file selected. The path is
            // quoted because it may contain spaces.
            string arg = "/select, \"" + path + "\"";
            System.Diagnostics.Process.Start("explorer.exe", arg);
        }

        private void btnOpenDbFile_Click(object sender, EventArgs e)
        {
            MjApps app;
            if (sender == btnOpenMDbLeft2) app = MjApps.천년경영2;
            else if (sender == btnOpenMDbRight2) app = MjApps.천년경영3;
            else return;

            string path = GetMdbPath(app);
            if (path == string.Empty) return;

            // Opens the file with whatever program the shell associates with it.
            System.Diagnostics.Process.Start(path);
        }

        private void chkMultiInsert_CheckedChanged(object sender, EventArgs e)
        {
            // Only unchecking asks for confirmation. Answering No sets Checked back, which raises
            // this handler again with Checked true, and that second call does nothing.
            if (chkMultiInsert.Checked == false)
            {
                if (MsgBox.ShowYesNo("Multi Insert 체크 해제시 처리 시간이 매우 오래 걸립니다.\n개발자가 오류를 찾기 위해 주로 사용하는 기능입니다.\n\n정말 체크를 해제하시겠습니까?", "Multi Insert 사용안함 확인") == DialogResult.No)
                {
                    chkMultiInsert.Checked = true;
                }
            }
        }

    }
}
