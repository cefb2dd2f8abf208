/*
 * Checks and repairs a source database, then copies the tables ticked in a list box into a target
 * database one converter method at a time. Start resets progress, fixes known bad date and
 * base-point values in the source, and runs integrity checks that stop at the first failure. Only
 * after every check passes does it alter the schema, add temporary columns and clear account_cust.
 * It then runs CV_options and a reflected CV_ method per checked item. The three UI properties
 * have private getters and must be assigned before Start, which reads them without null checks.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using MjLibWinform;
using MjLibWinform.DB;
using Microsoft.Office.Interop.Access.Dao;
using System.Text;
using System.IO;

namespace ValtaVex
{
    partial class DbConvertWork
    {
        private const long SQL_MAX_PACKET = 700000L;

        /// <summary>
        /// Both workers come from the constructor, which reads their Conn property into m_fromDB
        /// and m_toDB; checks and repairs go through m_fromDB, while m_toWork is closed in Start
        /// when the target is Access.
        /// </summary>
        private DbWorker m_fromWork;
        private DbWorker m_toWork;
        private Microsoft.Office.Interop.Access.Dao.Database m_toDao;
        /// <summary>
        /// Created in Start only when the target database is Access, right after the target worker
        /// is closed and before any converter runs.
        /// </summary>
        private DBEngine m_dbEngine;
        private MjLibWinform.DB.Database m_fromDB;
        private MjLibWinform.DB.Database m_toDB;
        private bool m_useMultiInsert;
        private FrmMain m_frmMain;

        private DataTable m_dtCust;
        private DataTable m_dtProdCategory;
        private DataTable m_dtProd;
        private DataTable m_dtTaxSale;
        private DataTable m_dtTaxBuy;
        private DataTable m_dtSale;
        private DataTable m_dtSaleDeal;
        private DataTable m_dtCard;
        private DataTable m_dtAcnt;

        /// <summary>
        /// Start sets this bar to the range 0..100; the caller supplies the control, since only the
        /// setter is public.
        /// </summary>
        public ProgressBar Progress1 { private get; set; }
        /// <summary>
        /// Its maximum is the number of checked items, and ConvertCallByName advances it by one
        /// after each converter that returns true, so it fills only when every table succeeds.
        /// </summary>
        public ProgressBar Progress2 { private get; set; }
        /// <summary>
        /// Every checked item is cast to TableListItem in Start's loop, outside any try block, so
        /// an item of another type throws InvalidCastException out of Start.
        /// </summary>
        public CheckedListBox ListBox1 { private get; set; }

        /// <summary>
        /// Same value that CheckDateTimeZero writes as text in place of zero dates.
        /// </summary>
        private DateTime DATE1900 = new DateTime(1900, 1, 1);

        /// <summary>
        /// Despite their names, _fromDB and _toDB are workers, and their Conn property is read
        /// here, so neither may be null.
        /// </summary>
        public DbConvertWork(DbWorker _fromDB, DbWorker _toDB, FrmMain _frm, bool _useMultiInsert)
        {
            this.m_fromWork = _fromDB;
            this.m_toWork = _toDB;
            this.m_fromDB = _fromDB.Conn;
            this.m_toDB = _toDB.Conn;
            this.m_frmMain = _frm;
            this.m_useMultiInsert = _useMultiInsert;
        }

        /// <summary>
        /// Returns false when an integrity check fails or a converter fails or is missing, and true
        /// only after every checked table converts and the temporary columns are dropped.
        /// </summary>
        public bool Start()
        {
            this.Progress1.Value = 0;
            this.Progress1.Maximum = 100;
            this.Progress2.Value = 0;
            this.Progress2.Maximum = this.ListBox1.CheckedItems.Count;

            // From here on, SQL run on the target connection is logged with the file write type.
            this.m_toDB.InitLogWriter(SqlLogWriteType.File, 0, false);

            this.m_frmMain.AddLogSpliter();
            this.m_frmMain.AddLog("■ 데이터 무결성 체크 및 업데이트");
            // The three repairs run before CheckIntegrity so the date checks judge the repaired
            // values: a zero date '0000-00-00' becomes '1900-01-01', which no longer matches the
            // "< '1900-01-01'" test, and a tax date '2017-01' becomes '2017-01-01', which passes
            // the length-10 test.
            CheckDateTimeZero();
            CheckTaxDealDate();
            CheckBasePoint();
            // At this point the source has already been repaired, but the target schema is
            // untouched, because the alterations and truncation below come only after every check
            // passes.
            if (!CheckIntegrity())
            {
                return false;
            }
            AlterTablesTinyInt();
            AddTempColumns();
            TruncateForce("account_cust");

            // The clock starts after checks and schema preparation, so the total time reported at
            // the end covers only the conversion itself.
            DateTime startTime = DateTime.Now;
            this.m_frmMain.AddLogSpliter();
            this.m_frmMain.AddLog("■ 전환시작");

            if (this.m_toDB.DataBaseKind == MjLibWinform.DB.Database.DbTypes.MicrosoftAccess)
            {
                // For an Access target the worker connection is closed and a DAO engine is created
                // before any converter runs.
                this.m_toWork.Close();
                this.m_dbEngine = new DBEngine();
            }

            // Called directly rather than through ConvertCallByName, so it runs whatever is
            // checked, before the checked tables, and it is neither timed, counted on Progress2
            // nor wrapped in the error dialog.
            CV_options();

            bool failed = false;
            // Tables convert in the order they appear among the checked items, and the loop stops
            // at the first false result, leaving later tables unconverted.
            for (int i = 0; i < this.ListBox1.CheckedItems.Count; i++)
            {
                var item = (TableListItem)this.ListBox1.CheckedItems[i];
                if (!ConvertCallByName(item))
                {
                    failed = true;
                    break;
                }
            }
            if (failed)
            {
                return false;
            }

            // Reached only after every converter succeeded.
            DropTempColumns();
            this.m_frmMain.AddLog("전환완료");

            TimeSpan elapsed = DateTime.Now.Subtract(startTime);
            this.m_frmMain.AddLogSpliter();
            // Example: an elapsed time of 1 hour 2 minutes 5 seconds is logged as 01:02:05.
            this.m_frmMain.AddLog(String.Format("■ 총 경과시간: {0:D2}:{1:D2}:{2:D2}", elapsed.Hours, elapsed.Minutes, elapsed.Seconds));
            return true;
        }

        /// <summary>
        /// 대상 테이블명에 해당하는 CV_테이블명 메서드를 호출한다.
        /// </summary>
        private bool ConvertCallByName(TableListItem _listItem)
        {
            // The converter is found by name: an item whose ToTableName is "customer" calls the
            // private instance method CV_customer, passing the item as its only argument.
            DateTime startTime, endTime;
            bool result = false;
            // GetMethod with just a name throws AmbiguousMatchException if two overloads share the
            // name, and that happens outside the try, so each CV_ name must be declared once.
            MethodInfo method = GetType().GetMethod("CV_" + _listItem.ToTableName, BindingFlags.Instance | BindingFlags.NonPublic);
            if (method == null)
            {
                // A missing converter returns false without a message, and Start then stops the
                // whole conversion.
                return false;
            }
            try
            {
                startTime = DateTime.Now;
                // A converter with the wrong parameter list, or one that does not return bool,
                // makes Invoke or the cast throw inside the try, so the error is reported here as
                // well.
                result = (bool)method.Invoke(this, new object[] { _listItem });
                endTime = DateTime.Now;
            }
            catch (Exception ex)
            {
                // An exception inside the converter arrives wrapped by reflection, so the inner
                // cause is shown.
                MessageBox.Show((ex.InnerException ?? ex).Message, "ConvertMatch Error(" + _listItem.ToTableName + ")");
                return false;
            }
            // Only a successful converter logs its time and advances Progress2; a false result is
            // passed back with no message from here.
            if (result)
            {
                TimeSpan elapsed = endTime.Subtract(startTime);
                // Example: 1 minute 2.034 seconds is logged as (00:01:02.034).
                this.m_frmMain.AddLog(String.Format("  ===> 완료({0:D2}:{1:D2}:{2:D2}.{3:D3})", elapsed.Hours, elapsed.Minutes, elapsed.Seconds, elapsed.Milliseconds));
                this.Progress2.Increment(1);
            }
            return result;
        }

        /// <summary>
        /// Runs the reference checks first and then the date-format checks, returning false at the
        /// first one that fails; each failing check has already written the log and shown its own
        /// message.
        /// </summary>
        private bool CheckIntegrity()
        {
            if (!CheckBarcodeField()) return false;
            if (!CheckIntegrity_ProductSet()) return false;
            if (!CheckIntegrity_ProductCCode()) return false;
            if (!CheckIntegrity_CustProdMatch()) return false;
            if (!CheckIntegrity_CustPclass()) return false;
            if (!CheckIntegrity_Cashbook()) return false;
            if (!CheckIntegrity_OcustLink()) return false;
            if (!CheckIntegrity_ReceiveBillnote()) return false;
            if (!CheckIntegrity_ReceiveDeallistno()) return false;
            if (!CheckIntegrity_Customer()) return false;

            this.m_frmMain.AddLog("일자 필드 유효성 체크...");
            // The last argument says whether an empty value counts as invalid; it is false only
            // for tax detail dates and the special price and discount start and end dates, where
            // blanks are let through.
            if (!CheckDateTimeValid("invn_edit", "dealdate", "재고수정-수정일자", true)) return false;
            if (!CheckDateTimeValid("sale", "dealdate", "매출전표-매출일자", true)) return false;
            if (!CheckDateTimeValid("buy", "dealdate", "매입전표-매입일자", true)) return false;
            if (!CheckDateTimeValid("receive", "dealdate", "입금전표-입금일자", true)) return false;
            if (!CheckDateTimeValid("payment", "dealdate", "출금전표-출금일자", true)) return false;
            if (!CheckDateTimeValid("billnote", "dealdate", "어음-거래일자", true)) return false;
            if (!CheckDateTimeValid("taxlist_d", "dealdate", "계산서-거래일자", false)) return false;
            if (!CheckDateTimeValid("invn_move", "dealdate", "재고이동-이동일자", true)) return false;
            if (!CheckDateTimeValid("invn_move_plan", "dealdate", "재고이동계획-이동일자", true)) return false;
            if (!CheckDateTimeValid("invn_chk", "dealdate", "재고실사-실사일자", true)) return false;
            if (!CheckDateTimeValid("special_price", "sdate", "특별단가-시작일자", false)) return false;
            if (!CheckDateTimeValid("special_price", "edate", "특별단가-종료일자", false)) return false;
            if (!CheckDateTimeValid("special_dc", "sdate", "특별할인-시작일자", false)) return false;
            if (!CheckDateTimeValid("special_dc", "edate", "특별할인-종료일자", false)) return false;
            if (!CheckDateTimeValid("aslist", "dealdate", "AS관리-접수일자", true)) return false;
            if (!CheckDateTimeValid("aslist", "plandate", "AS관리-예정일자", true)) return false;
            // The closing blank log line is written only when every check has passed.
            this.m_frmMain.AddLogNewLine();
            return true;
        }

        /// <summary>
        /// Unlike the other checks, this one lets the user go on: it returns false only when the
        /// user answers No to the warning about extra barcode fields.
        /// </summary>
        private bool CheckBarcodeField()
        {
            bool useBoxBarcode = false;
            object optValue = this.m_fromDB.ExecuteScalarObject("SELECT optvalue FROM options WHERE optname = '박스바코드사용'");
            // A missing option row or a NULL value leaves the option off; only the exact text "1"
            // turns it on.
            if (optValue != null && optValue != DBNull.Value && optValue.ToString() == "1")
            {
                useBoxBarcode = true;
            }
            string where, fieldNames;
            // With the box-barcode option on, only bcode6 is tested; otherwise bcode4, bcode5 and
            // bcode6 are, and fieldNames labels the warning to match.
            if (useBoxBarcode)
            {
                where = "bcode6 <> ''";
                fieldNames = "낱개바코드4";
            }
            else
            {
                where = "bcode4 <> '' OR bcode5 <> '' OR bcode6 <> ''";
                fieldNames = "낱개바코드4,5,6";
            }
            int cnt = this.m_fromDB.GetRowCount("product_m", where);
            if (cnt > 0)
            {
                string msg = String.Format("[{0}]필드에 값이 입력된 상품 {1}건이 존재합니다.\n최대 낱개바코드 3개, 박스바코드 3개만 전환가능합니다.\n전환시 누락됩니다.", fieldNames, cnt);
                this.m_frmMain.AddLog(String.Format("  {0}", msg));
                this.m_frmMain.AddLog(String.Format("  개발자SQL: {0}", where));
                if (MsgBox.ShowYesNo(msg + "\n\n그래도 전환을 하시겠습니까?", "상품 바코드 필드", false) == DialogResult.No)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds a SELECT DISTINCT over the field, with a filter that depends on the database kind
        /// and column type, and fails if any value is returned; the count shown is of distinct bad
        /// values, not of rows.
        /// </summary>
        private bool CheckDateTimeValid(string _table, string _field, string _title, bool _notEmpty)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat("SELECT DISTINCT {0} FROM {1}", _field, _table);
            if (this.m_fromDB.DataBaseKind == MjLibWinform.DB.Database.DbTypes.MicrosoftAccess)
            {
                // Access uses ISDATE, so any value it cannot read as a date, or one before 1900,
                // is reported.
                sql.AppendFormat(" WHERE (ISDATE({0}) = FALSE OR {0} < '1900-01-01')", _field);
            }
            else if (GetMySqlColumnType(this.m_fromWork.DbName, _table, _field).StartsWith("date", StringComparison.OrdinalIgnoreCase))
            {
                sql.AppendFormat(" WHERE {0} < '1900-01-01'", _field);
            }
            else
            {
                // Text columns must parse as %Y-%m-%d, be exactly 10 characters and not sort
                // before 1900: '2017-1-5' has length 8 and is reported, and '2017-01-05' passes.
                sql.AppendFormat(" WHERE (STR_TO_DATE({0}, '%Y-%m-%d') IS NULL OR LENGTH({0}) <> 10 OR {0} < '1900-01-01')", _field);
            }
            if (!_notEmpty)
            {
                // When empty values are allowed, they are filtered out here; otherwise an empty
                // string fails the date tests above and is reported.
                sql.AppendFormat(" AND {0} <> ''", _field);
            }
            DataTable dt = this.m_fromDB.GetDataTable(sql.ToString(), true);
            // A null table is treated the same as no rows, so the check passes.
            if (dt != null && dt.Rows.Count > 0)
            {
                string msg = String.Format("[{0}]에 잘못된 일자형식 {1}건 발견!\n해당 자료를 수정해야 됩니다.\n--------------------", _title, dt.Rows.Count);
                foreach (DataRow row in dt.Rows)
                {
                    if (this.m_fromDB.DataBaseKind == MjLibWinform.DB.Database.DbTypes.MicrosoftAccess)
                    {
                        msg += String.Format("\n  '{0}'", row[0]);
                    }
                    else
                    {
                        // The yyyy-MM-dd format applies only when the value comes back as a date
                        // type; text values are printed as stored.
                        msg += String.Format("\n  '{0:yyyy-MM-dd}'", row[0]);
                    }
                }
                dt.Dispose();
                this.m_frmMain.AddLog(String.Format("  ===> {0}", msg));
                this.m_frmMain.AddLog(String.Format("  개발자SQL: {0}", sql.ToString()));
                MsgBox.ShowError(msg, String.Format("[{0}] 일자형식 오류", _title));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reports every makelist_m row with maketype 3 and an empty bigo, and stops the conversion
        /// while any such row exists.
        /// </summary>
        private bool CheckIntegrity_ProductSet()
        {
            this.m_frmMain.AddLog("[세트상품 매출자료] 무결성 체크...");
            int cnt = this.m_fromDB.GetRowCount("makelist_m", "maketype = 3 AND bigo = ''");
            if (cnt > 0)
            {
                string msg = String.Format("[세트상품 매출자료] 무결성 위배 {0}건 발견!\n(SELECT COUNT(*) FROM makelist_m WHERE maketype = 3 AND bigo = '')\n\n[세트분할처리]로 해결가능. (매출원가 재계산창에서 Shift + F2키)", cnt);
                this.m_frmMain.AddLog(String.Format("  ===> {0}", msg));
                MsgBox.ShowError(msg, "세트 매출 - 무결성 위배 발견");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The LEFT JOIN with c.code IS NULL keeps products whose ccode matches no customer, while
        /// an empty ccode is not reported; each offending product is listed with its code and name.
        /// </summary>
        private bool CheckIntegrity_ProductCCode()
        {
            this.m_frmMain.AddLog("[상품 주매입처] 무결성 체크...");
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT p.code, p.name, p.ccode");
            sql.Append(" FROM product_m p");
            sql.Append(" LEFT JOIN customer c ON p.ccode = c.code");
            sql.Append(" WHERE c.code IS NULL AND p.ccode <> ''");
            sql.Append(" GROUP BY p.code, p.name, p.ccode");
            DataTable dt = this.m_fromDB.GetDataTable(sql.ToString(), true);
            if (dt != null && dt.Rows.Count > 0)
            {
                string msg = String.Format("[상품 주매입처]에 삭제된 거래처코드 {0}건 발견!\n해당 주매입처코드를 수정 또는 제거해야 됩니다.\n--------------------", dt.Rows.Count);
                foreach (DataRow row in dt.Rows)
                {
                    msg += String.Format("\n  {0}: [{1}] {2}", row["ccode"], row["code"], row["name"]);
                }
                dt.Dispose();
                this.m_frmMain.AddLog(String.Format("  ===> {0}", msg));
                this.m_frmMain.AddLog(String.Format("  개발자SQL: {0}", sql.ToString()));
                MsgBox.ShowError(msg, "상품 주매입처 - 무결성 위배 발견");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same unmatched-customer test for custprodmatch, but without the empty-code exclusion, so
        /// an empty ccode is reported too.
        /// </summary>
        private bool CheckIntegrity_CustProdMatch()
        {
            this.m_frmMain.AddLog("[거래처별 상품지정] 무결성 체크...");
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT p.ccode");
            sql.Append(" FROM custprodmatch p");
            sql.Append(" LEFT JOIN customer c ON p.ccode = c.code");
            sql.Append(" WHERE c.code IS NULL");
            sql.Append(" GROUP BY p.ccode");
            DataTable dt = this.m_fromDB.GetDataTable(sql.ToString(), true);
            if (dt != null && dt.Rows.Count > 0)
            {
                string msg = String.Format("[거래처별 상품지정]에 삭제된 거래처코드 {0}건 발견!\n해당 자료를 삭제해야 됩니다.\n--------------------", dt.Rows.Count);
                foreach (DataRow row in dt.Rows)
                {
                    msg += String.Format("\n  {0}", row["ccode"]);
                }
                dt.Dispose();
                this.m_frmMain.AddLog(String.Format("  ===> {0}", msg));
                this.m_frmMain.AddLog(String.Format("  개발자SQL: {0}", sql.ToString()));
                MsgBox.ShowError(msg, "거래처별 상품지정 - 무결성 위배 발견");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same test as the product-match check, run against custpclassmatch.
        /// </summary>
        private bool CheckIntegrity_CustPclass()
        {
            this.m_frmMain.AddLog("[거래처별 상품분류지정] 무결성 체크...");
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT p.ccode");
            sql.Append(" FROM custpclassmatch p");
            sql.Append(" LEFT JOIN customer c ON p.ccode = c.code");
            sql.Append(" WHERE c.code IS NULL");
            sql.Append(" GROUP BY p.ccode");
            DataTable dt = this.m_fromDB.GetDataTable(sql.ToString(), true);
            if (dt != null && dt.Rows.Count > 0)
            {
                string msg = String.Format("[거래처별 상품분류지정]에 삭제된 거래처코드 {0}건 발견!\n해당 자료를 삭제해야 됩니다.\n--------------------", dt.Rows.Count);
                foreach (DataRow row in dt.Rows)
                {
                    msg += String.Format("\n  {0}", row["ccode"]);
                }
                dt.Dispose();
                this.m_frmMain.AddLog(String.Format("  ===> {0}", msg));
                this.m_frmMain.AddLog(String.Format("  개발자SQL: {0}", sql.ToString()));
                MsgBox.ShowError(msg, "거래처별 상품분류지정 - 무결성 위배 발견");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Two checks in turn: cashbook account names missing from accounts, with the two fixed
        /// names in the NOT IN list exempt, and then account names repeated within one section.
        /// </summary>
        private bool CheckIntegrity_Cashbook()
        {
            this.m_frmMain.AddLog("[경비 계정과목] 무결성 체크...");
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT c.acntname");
            sql.Append(" FROM cashbook c");
            sql.Append(" LEFT JOIN accounts a ON c.acntname = a.name");
            sql.Append(" WHERE a.name IS NULL");
            sql.Append(" AND c.acntname NOT IN ('전기이월','전기이월(입출전표)')");
            sql.Append(" GROUP BY c.acntname");
            DataTable dt = this.m_fromDB.GetDataTable(sql.ToString(), true);
            if (dt != null && dt.Rows.Count > 0)
            {
                string msg = String.Format("경비자료에 미등록 계정과목 {0}건 발견!\n해당 계정과목을 천년경영2(CS)에 수동으로 등록해야 합니다.\n--------------------", dt.Rows.Count);
                foreach (DataRow row in dt.Rows)
                {
                    msg += String.Format("\n  {0}", row["acntname"]);
                }
                dt.Dispose();
                this.m_frmMain.AddLog(String.Format("  ===> {0}", msg));
                this.m_frmMain.AddLog(String.Format("  개발자SQL: {0}", sql.ToString()));
                MsgBox.ShowError(msg, "경비 계정과목 - 무결성 위배 발견");
                return false;
            }

            this.m_frmMain.AddLog("[경비 계정과목] 중복 체크...");
            // The builder is reused, so it is cleared before the second query is written.
            sql.Clear();
            sql.Append("SELECT a.name, a.`section`, COUNT(*)");
            sql.Append(" FROM accounts a");
            sql.Append(" GROUP BY a.name, a.`section`");
            // Groups by name and section, so the same name under two different sections is not
            // reported; only repeats within a section are.
            sql.Append(" HAVING COUNT(*) > 1");
            dt = this.m_fromDB.GetDataTable(sql.ToString(), true);
            if (dt != null && dt.Rows.Count > 0)
            {
                string msg = String.Format("경비 계정과목에 중복자료 {0}건 발견!\n천년경영2(CS)에서 해당 계정과목을 정리해야 합니다.\n--------------------\n계정과목명\n--------------------", dt.Rows.Count);
                foreach (DataRow row in dt.Rows)
                {
                    msg += String.Format("\n  {0}", row["name"]);
                }
                dt.Dispose();
                this.m_frmMain.AddLog(String.Format("  ===> {0}", msg));
                this.m_frmMain.AddLog(String.Format("  개발자SQL: {0}", sql.ToString()));
                MsgBox.ShowError(msg, "경비 계정과목 - 중복자료 발견");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reports ocustlink codes that match no customer.
        /// </summary>
        private bool CheckIntegrity_OcustLink()
        {
            this.m_frmMain.AddLog("[사업장 거래처 연결] 무결성 체크...");
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT a.ccode");
            sql.Append(" FROM ocustlink a");
            sql.Append(" LEFT JOIN customer c ON a.ccode = c.code");
            sql.Append(" WHERE c.code IS NULL");
            sql.Append(" GROUP BY a.ccode");
            DataTable dt = this.m_fromDB.GetDataTable(sql.ToString(), true);
            if (dt != null && dt.Rows.Count > 0)
            {
                string msg = String.Format("[사업장 거래처 연결]에 삭제된 거래처코드 {0}건 발견!\n해당 자료를 수정 또는 제거해야 됩니다.\n--------------------", dt.Rows.Count);
                foreach (DataRow row in dt.Rows)
                {
                    msg += String.Format("\n  {0}", row["ccode"]);
                }
                dt.Dispose();
                this.m_frmMain.AddLog(String.Format("  ===> {0}", msg));
                this.m_frmMain.AddLog(String.Format("  개발자SQL: {0}", sql.ToString()));
                MsgBox.ShowError(msg, "사업장 거래처 연결 - 무결성 위배 발견");
                return false;
            }
            return true;
        }

        /// <summary>
        /// For payment and receive rows of type 2, 3 or 4, the subcode must match a billnote code;
        /// the distinct subcodes that match none are reported.
        /// </summary>
        private bool CheckIntegrity_ReceiveBillnote()
        {
            this.m_frmMain.AddLog("[입금/출금전표 어음번호] 무결성 체크...");
            StringBuilder sql = new StringBuilder();
            string[] tables = new string[] { "payment", "receive" };
            string[] titles = new string[] { "출금전표", "입금전표" };
            // Index i pairs tables and titles, so the arrays must keep the same order
            // and length of two.
            for (int i = 0; i < 2; i++)
            {
                // The first pass starts with an empty builder; clearing before the second pass
                // stops the receive query from being appended to the payment query.
                if (i > 0)
                {
                    sql.Clear();
                }
                sql.Append("SELECT a.subcode");
                sql.AppendFormat(" FROM {0} a", tables[i]);
                sql.Append(" LEFT JOIN billnote c ON a.subcode = c.code");
                sql.Append(" WHERE c.code IS NULL");
                sql.Append(" AND a.type IN (2,3,4)");
                sql.Append(" GROUP BY a.subcode");
                DataTable dt = this.m_fromDB.GetDataTable(sql.ToString(), true);
                if (dt != null && dt.Rows.Count > 0)
                {
                    string msg = String.Format("[{0}]에 삭제된 어음번호 또는 어음번호 공란 {1}건 발견!\n해당 자료를 수정 또는 제거해야 됩니다.\n--------------------", titles[i], dt.Rows.Count);
                    foreach (DataRow row in dt.Rows)
                    {
                        msg += String.Format("\n  '{0}'", row["subcode"]);
                    }
                    dt.Dispose();
                    this.m_frmMain.AddLog(String.Format("  ===> {0}", msg));
                    this.m_frmMain.AddLog(String.Format("  개발자SQL: {0}", sql.ToString()));
                    MsgBox.ShowError(msg, String.Format("[{0}] 어음번호 - 무결성 위배 발견", titles[i]));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Index i pairs payment with buy and receive with sale; rows that share a deallistno but
        /// have a different ccode are reported, and an empty deallistno is skipped.
        /// </summary>
        private bool CheckIntegrity_ReceiveDeallistno()
        {
            this.m_frmMain.AddLog("[입금/출금전표 거래번호-거래처] 무결성 체크...");
            StringBuilder sql = new StringBuilder();
            string[] tables = new string[] { "payment", "receive" };
            string[] titles = new string[] { "출금전표", "입금전표" };
            string[] dealTables = new string[] { "buy", "sale" };
            for (int i = 0; i < 2; i++)
            {
                if (i > 0)
                {
                    sql.Clear();
                }
                sql.Append("SELECT a.code, a.deallistno, a.ccode, b.ccode");
                sql.AppendFormat(" FROM {0} a", tables[i]);
                sql.AppendFormat(" INNER JOIN {0} b ON a.deallistno = b.deallistno", dealTables[i]);
                sql.Append(" WHERE a.deallistno <> ''");
                sql.Append(" AND a.ccode <> b.ccode;");
                DataTable dt = this.m_fromDB.GetDataTable(sql.ToString(), true);
                if (dt != null && dt.Rows.Count > 0)
                {
                    string msg = String.Format("[{0}]에 거래번호의 거래처가 다른 자료 {1}건 발견!\n해당 자료의 거래번호를 제거해야 됩니다.\n--------------------", titles[i], dt.Rows.Count);
                    foreach (DataRow row in dt.Rows)
                    {
                        msg += String.Format("\n  '{0}'", row["deallistno"]);
                    }
                    dt.Dispose();
                    this.m_frmMain.AddLog(String.Format("  ===> {0}", msg));
                    this.m_frmMain.AddLog(String.Format("  개발자SQL: {0}", sql.ToString()));
                    MsgBox.ShowError(msg, String.Format("[{0}] 거래번호의 거래처 다름 발견", titles[i]));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A bankcode of 0 is excluded, and any other code that matches no bankbook row is
        /// reported.
        /// </summary>
        private bool CheckIntegrity_Customer()
        {
            this.m_frmMain.AddLog("[거래처 입금계좌] 무결성 체크...");
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT a.bankcode");
            sql.Append(" FROM customer a");
            sql.Append(" LEFT JOIN bankbook b ON a.bankcode = b.code");
            sql.Append(" WHERE a.bankcode <> 0");
            sql.Append(" AND b.code IS NULL");
            sql.Append(" GROUP BY a.bankcode");
            DataTable dt = this.m_fromDB.GetDataTable(sql.ToString(), true);
            if (dt != null && dt.Rows.Count > 0)
            {
                string msg = String.Format("[거래처 입금계좌]에 삭제된 계좌코드 {0}건 발견!\n해당 자료를 수정 또는 제거해야 됩니다.\n--------------------", dt.Rows.Count);
                foreach (DataRow row in dt.Rows)
                {
                    msg += String.Format("\n  {0}", row["bankcode"]);
                }
                dt.Dispose();
                this.m_frmMain.AddLog(String.Format("  ===> {0}", msg));
                this.m_frmMain.AddLog(String.Format("  개발자SQL: {0}", sql.ToString()));
                MsgBox.ShowError(msg, "거래처 입금계좌 - 무결성 위배 발견");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rewrites zero dates in the source as 1900-01-01, using a date-only literal for date
        /// columns and a date-time literal for date-time columns; each UPDATE runs separately and
        /// its result is not checked.
        /// </summary>
        void CheckDateTimeZero()
        {
            this.m_frmMain.AddLog("날짜 '0000-00-00 00:00:00' 체크...");
            m_fromDB.ExecuteNonQuerySilent("UPDATE billnote SET expiredate = '1900-01-01' WHERE expiredate = '0000-00-00'");
            m_fromDB.ExecuteNonQuerySilent("UPDATE billnote SET dealdate = '1900-01-01' WHERE dealdate = '0000-00-00'");
            m_fromDB.ExecuteNonQuerySilent("UPDATE customer SET lastmodify = '1900-01-01 00:00:00' WHERE lastmodify = '0000-00-00 00:00:00'");
            m_fromDB.ExecuteNonQuerySilent("UPDATE product_m SET lastmodify = '1900-01-01 00:00:00' WHERE lastmodify = '0000-00-00 00:00:00'");
            m_fromDB.ExecuteNonQuerySilent("UPDATE invn_real SET lastmodify = '1900-01-01 00:00:00' WHERE lastmodify = '0000-00-00 00:00:00'");
            m_fromDB.ExecuteNonQuerySilent("UPDATE multy_price SET lastmodify = '1900-01-01 00:00:00' WHERE lastmodify = '0000-00-00 00:00:00'");
            m_fromDB.ExecuteNonQuerySilent("UPDATE special_dc SET lastmodify = '1900-01-01 00:00:00' WHERE lastmodify = '0000-00-00 00:00:00'");
            m_fromDB.ExecuteNonQuerySilent("UPDATE special_price SET lastmodify = '1900-01-01 00:00:00' WHERE lastmodify = '0000-00-00 00:00:00'");
            m_fromDB.ExecuteNonQuerySilent("UPDATE receive SET expiredate = '1900-01-01' WHERE expiredate = '0000-00-00'");
            m_fromDB.ExecuteNonQuerySilent("UPDATE payment SET expiredate = '1900-01-01' WHERE expiredate = '0000-00-00'");
            m_fromDB.ExecuteNonQuerySilent("UPDATE estimate_m SET estidate = '1900-01-01' WHERE estidate = '0000-00-00'");
            m_fromDB.ExecuteNonQuerySilent("UPDATE special_price SET sdate = '1900-01-01' WHERE sdate = '0000-00-00'");
            m_fromDB.ExecuteNonQuerySilent("UPDATE custprodmatch SET lastmodify = '1900-01-01 00:00:00' WHERE lastmodify = '0000-00-00 00:00:00'");
            m_fromDB.ExecuteNonQuerySilent("UPDATE taxlist_m SET issuedate = '1900-01-01' WHERE issuedate = '0000-00-00'");
            m_fromDB.ExecuteNonQuerySilent("UPDATE customer SET lastemaildate = '1900-01-01 00:00:00' WHERE lastemaildate = '0000-00-00 00:00:00'");
            m_fromDB.ExecuteNonQuerySilent("UPDATE workshift SET data_created = '1900-01-01 00:00:00' WHERE data_created = '0000-00-00 00:00:00'");
            m_fromDB.ExecuteNonQuerySilent("UPDATE bankbook SET dealdatetime = '1900-01-01 00:00:00' WHERE dealdatetime = '0000-00-00 00:00:00'");
            m_fromDB.ExecuteNonQuerySilent("UPDATE ordbook_d SET lastmodify = '1900-01-01 00:00:00' WHERE lastmodify = '0000-00-00 00:00:00'");
            m_fromDB.ExecuteNonQuerySilent("UPDATE customer SET opendate = '1900-01-01' WHERE opendate = '0000-00-00'");
            m_fromDB.ExecuteNonQuerySilent("UPDATE customer SET closedate = '1900-01-01' WHERE closedate = '0000-00-00'");
            m_fromDB.ExecuteNonQuerySilent("UPDATE sale SET createdate = '1900-01-01' WHERE createdate = '0000-00-00'");
            m_fromDB.ExecuteNonQuerySilent("UPDATE buy SET createdate = '1900-01-01' WHERE createdate = '0000-00-00'");
            m_fromDB.ExecuteNonQuerySilent("UPDATE receive SET createdate = '1900-01-01' WHERE createdate = '0000-00-00'");
            m_fromDB.ExecuteNonQuerySilent("UPDATE payment SET createdate = '1900-01-01' WHERE createdate = '0000-00-00'");
            m_fromDB.ExecuteNonQuerySilent("UPDATE invn_edit SET createdate = '1900-01-01 00:00:00' WHERE createdate = '0000-00-00 00:00:00'");
            m_fromDB.ExecuteNonQuerySilent("UPDATE invn_move SET createdate = '1900-01-01 00:00:00' WHERE createdate = '0000-00-00 00:00:00'");
            m_fromDB.ExecuteNonQuerySilent("UPDATE invn_move_plan SET createdate = '1900-01-01 00:00:00' WHERE createdate = '0000-00-00 00:00:00'");
            m_fromDB.ExecuteNonQuerySilent("UPDATE customer SET bef_date = '1900-01-01' WHERE bef_date = '0000-00-00'");
            // Copies dealdate into an empty plandate, so the later aslist plandate check, which
            // treats empty as invalid, sees the deal date instead.
            m_fromDB.ExecuteNonQuerySilent("UPDATE aslist SET plandate = dealdate WHERE plandate = ''");
        }
        /// <summary>
        /// 세금계산서 상세내역중 년-월(2017-01)만 있는경우 -01을 붙인다. (SQL 저장각 방지)
        /// </summary>
        void CheckTaxDealDate()
        {
            // Pads seven-character values, such as '2017-01' to '2017-01-01', using & and LEN on
            // Access and CONCAT and LENGTH otherwise; the database kind here is read from the
            // worker's DbKind.
            this.m_frmMain.AddLog("년월(예:2017-01)만 있는 세금계산서 거래일자 체크...");
            string sql;
            if (this.m_fromWork.DbKind == MjLibWinform.DB.Database.DbTypes.MicrosoftAccess)
            {
                sql = String.Format("UPDATE taxlist_d SET dealdate = dealdate & '-01' WHERE LEN(dealdate) = 7");
            }
            else
            {
                sql = String.Format("UPDATE taxlist_d SET dealdate = CONCAT(dealdate, '-01') WHERE LENGTH(dealdate) = 7");
            }
            var affect = this.m_fromDB.ExecuteNonQuery(sql);
            // Zero or a negative count is logged as nothing to fix.
            if (affect <= 0)
            {
                this.m_frmMain.AddLog("  -> 오류자료 없음");
                return;
            }
            this.m_frmMain.AddLog(String.Format("  -> 오류자료 {0}건 수정완료(-01을 붙임)", affect));
            this.m_frmMain.AddLog(String.Format("  SQL: {0}", sql));
        }
        /// <summary>
        /// 고객자료의 기초포인트가 있을시 거래처별기초관리에 등록시킴.
        /// </summary>
        void CheckBasePoint()
        {
            //기초포인트가 있는지 체크
            var cnt = this.m_fromDB.GetRowCount("customer", "basepoint <> 0");
            // No customer has a base point, so there is nothing to copy.
            if (cnt == 0)
            {
                return;
            }
            //기초포인트가 등록된 자료가 없을때만 실행해준다.
            cnt = this.m_fromDB.GetRowCount("cust_base", "baln_point <> 0");
            // If any cust_base row already holds a point, the copy is skipped, so a repeated Start
            // does not overwrite it.
            if (cnt > 0)
            {
                return;
            }
            this.m_frmMain.AddLog("기초포인트 복사(customer.basepoint -> cust_base.baln_point)...");
            //기초포인트가 설정된 경우는 거래처별기초관리에 적용한다.;
            string sql = "UPDATE cust_base b INNER JOIN customer c ON b.ccode = c.code SET b.baln_point = c.basepoint WHERE c.basepoint <> 0 AND b.yyyymm = '000000'";
            var affect = this.m_fromDB.ExecuteNonQuery(sql);
            this.m_frmMain.AddLog(String.Format("  -> {0}건 복사완료", affect));
            this.m_frmMain.AddLog(String.Format("  SQL: {0}", sql));
        }
    }
}
