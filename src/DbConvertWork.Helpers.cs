/*
 * Prepares a source and a target database for conversion and translates values while rows are
 * copied. Before copying, AlterTablesTinyInt redefines source MySQL tinyint(1) columns that hold
 * values above 1 as TINYINT. AddTempColumns gives five target tables a j2_code column that some
 * cached lookups later key on. The CV_ methods call Ready to clear the target table and size the
 * progress bar, then write rows through a DAO recordset for an Access target or through SQL
 * statements otherwise, with daoWorkBegin and daoWorkFinish around the DAO work. The Get lookups
 * load a target table once into a keyed DataTable, reuse it to map source codes to target keys,
 * and log each miss.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.OleDb;

using Microsoft.Office.Interop.Access.Dao;

using MjLibWinform;
using MjLibWinform.DB;
using DBCOMMON;

namespace ValtaVex
{
    partial class DbConvertWork
    {
        /// <summary>
        /// Runs only for a MySQL source. For each listed table it asks IsTinyIntChange about
        /// specific columns and collects one CHANGE COLUMN clause per column that qualifies. It
        /// sends one ALTER TABLE for that table only when at least one clause was collected. Each
        /// clause repeats the column name, NOT NULL, its default and its AFTER position, so only
        /// the type changes.
        /// </summary>
        private void AlterTablesTinyInt()
        {
            // 대상자료 자체가 MySQL이 아니라면 해당변환 필요없음. (파워빌더버전에서는 이런 것 쓰지 않기에)
            if (m_fromWork.DbKind != MjLibWinform.DB.Database.DbTypes.MySQL)
                return;

            // Ten slots are enough because the most columns checked for one table is five, in
            // customer. arrLen is both the next free slot and the count passed to
            // ExecuteAlterTable.
            string[] arrCngCols = new string[10];
            m_frmMain.AddLog("TINYINT(1) -> TINYINT(3) Checking...");

            int arrLen = 0;
            string tblname = "";

            #region customer
            Array.Clear(arrCngCols, 0, arrCngCols.Length);
            tblname = "customer";
            if (IsTinyIntChange(m_fromWork.DbName, tblname, "taxmode"))
                arrCngCols[arrLen++] = "`taxmode` `taxmode` TINYINT NOT NULL DEFAULT '1' AFTER `charge`";
            if (IsTinyIntChange(m_fromWork.DbName, tblname, "part"))
                arrCngCols[arrLen++] = "`part` `part` TINYINT NOT NULL DEFAULT '1' AFTER `closedate`";
            if (IsTinyIntChange(m_fromWork.DbName, tblname, "salestop"))
                arrCngCols[arrLen++] = "`salestop` `salestop` TINYINT NOT NULL DEFAULT '0' AFTER `sale_dc`";
            if (IsTinyIntChange(m_fromWork.DbName, tblname, "whatcode"))
                arrCngCols[arrLen++] = "`whatcode` `whatcode` TINYINT NOT NULL DEFAULT '1' AFTER `endsalerate`";
            if (IsTinyIntChange(m_fromWork.DbName, tblname, "pointindex"))
                arrCngCols[arrLen++] = "`pointindex` `pointindex` TINYINT NOT NULL DEFAULT '0' AFTER `pointcard`";
            // Example: if taxmode and salestop qualify, arrLen is 2 and a single statement changes
            // both columns.
            if (arrLen > 0)
                ExecuteAlterTable(m_fromDB, tblname, arrLen, arrCngCols);
            #endregion

            #region product_m
            // arrLen goes back to 0 together with the array clear, so the new table's clauses
            // start at slot 0 and the count covers only them; customer relies on the declaration's
            // 0 instead.
            arrLen = 0;
            Array.Clear(arrCngCols, 0, arrCngCols.Length);
            tblname = "product_m";
            if (IsTinyIntChange(m_fromWork.DbName, tblname, "bmanage"))
                arrCngCols[arrLen++] = "`bmanage` `bmanage` TINYINT NOT NULL DEFAULT '1' AFTER `unit`";
            if (arrLen > 0)
                ExecuteAlterTable(m_fromDB, tblname, arrLen, arrCngCols);
            #endregion

            #region multy_price
            arrLen = 0;
            Array.Clear(arrCngCols, 0, arrCngCols.Length);
            tblname = "multy_price";
            if (IsTinyIntChange(m_fromWork.DbName, tblname, "pricetype"))
                arrCngCols[arrLen++] = "`pricetype` `pricetype` TINYINT NOT NULL AFTER `price`";
            if (arrLen > 0)
                ExecuteAlterTable(m_fromDB, tblname, arrLen, arrCngCols);
            #endregion

            #region billnote
            arrLen = 0;
            Array.Clear(arrCngCols, 0, arrCngCols.Length);
            tblname = "billnote";
            if (IsTinyIntChange(m_fromWork.DbName, tblname, "type"))
                arrCngCols[arrLen++] = "`type` `type` TINYINT NOT NULL DEFAULT '0' AFTER `part`";
            if (IsTinyIntChange(m_fromWork.DbName, tblname, "outtype"))
                arrCngCols[arrLen++] = "`outtype` `outtype` TINYINT NOT NULL DEFAULT '0' AFTER `backsign`";
            if (arrLen > 0)
                ExecuteAlterTable(m_fromDB, tblname, arrLen, arrCngCols);
            #endregion

            #region receive
            arrLen = 0;
            Array.Clear(arrCngCols, 0, arrCngCols.Length);
            tblname = "receive";
            if (IsTinyIntChange(m_fromWork.DbName, tblname, "type"))
                arrCngCols[arrLen++] = "`type` `type` TINYINT NOT NULL DEFAULT '0' AFTER `fee`";
            if (arrLen > 0)
                ExecuteAlterTable(m_fromDB, tblname, arrLen, arrCngCols);
            #endregion

            #region payment
            arrLen = 0;
            Array.Clear(arrCngCols, 0, arrCngCols.Length);
            tblname = "payment";
            if (IsTinyIntChange(m_fromWork.DbName, tblname, "type"))
                arrCngCols[arrLen++] = "`type` `type` TINYINT NOT NULL DEFAULT '0' AFTER `fee`";
            if (arrLen > 0)
                ExecuteAlterTable(m_fromDB, tblname, arrLen, arrCngCols);
            #endregion

            #region estimate_m
            arrLen = 0;
            Array.Clear(arrCngCols, 0, arrCngCols.Length);
            tblname = "estimate_m";
            if (IsTinyIntChange(m_fromWork.DbName, tblname, "vattype"))
                arrCngCols[arrLen++] = "`vattype` `vattype` TINYINT NOT NULL DEFAULT '0' AFTER `amount`";
            if (IsTinyIntChange(m_fromWork.DbName, tblname, "state"))
                arrCngCols[arrLen++] = "`state` `state` TINYINT NOT NULL DEFAULT '0' AFTER `bigo`";
            if (arrLen > 0)
                ExecuteAlterTable(m_fromDB, tblname, arrLen, arrCngCols);
            #endregion

            #region ordbook_m
            arrLen = 0;
            Array.Clear(arrCngCols, 0, arrCngCols.Length);
            tblname = "ordbook_m";
            if (IsTinyIntChange(m_fromWork.DbName, tblname, "ordstate"))
                arrCngCols[arrLen++] = "`ordstate` `ordstate` TINYINT NOT NULL DEFAULT '0' AFTER `route`";
            if (arrLen > 0)
                ExecuteAlterTable(m_fromDB, tblname, arrLen, arrCngCols);
            #endregion

            #region ordbook_d
            arrLen = 0;
            Array.Clear(arrCngCols, 0, arrCngCols.Length);
            tblname = "ordbook_d";
            if (IsTinyIntChange(m_fromWork.DbName, tblname, "deltype"))
                arrCngCols[arrLen++] = "`deltype` `deltype` TINYINT NOT NULL DEFAULT '0' AFTER `delqnt`";
            if (arrLen > 0)
                ExecuteAlterTable(m_fromDB, tblname, arrLen, arrCngCols);
            #endregion

            #region schedules
            arrLen = 0;
            Array.Clear(arrCngCols, 0, arrCngCols.Length);
            tblname = "schedules";
            if (IsTinyIntChange(m_fromWork.DbName, tblname, "cyclic"))
                arrCngCols[arrLen++] = "`cyclic` `cyclic` TINYINT NOT NULL DEFAULT '0' AFTER `hidden`";
            if (arrLen > 0)
                ExecuteAlterTable(m_fromDB, tblname, arrLen, arrCngCols);
            #endregion
        }

        private void ExecuteAlterTable(MjLibWinform.DB.Database db, string _tblname, int _arrLen, string[] _cngcols)
        {
            // Joins the first _arrLen clauses into one statement, e.g. for billnote with both
            // columns qualifying: ALTER TABLE `billnote` CHANGE COLUMN `type` ..., CHANGE COLUMN
            // `outtype` .... Null or empty slots are skipped, and a comma precedes every clause
            // after slot 0. It runs on the db passed in, which AlterTablesTinyInt gives as the
            // source database.
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("ALTER TABLE `{0}`", _tblname);
            for (int i = 0; i < _arrLen; i++)
            {
                if (string.IsNullOrEmpty(_cngcols[i]))
                    continue;

                if (i > 0)
                    sb.Append(",");
                sb.AppendFormat(" CHANGE COLUMN {0}", _cngcols[i]);
            }
            db.ExecuteNonQuery(sb.ToString());
        }

        // MySQL에서 TINYINT(1) 형태로의 자료가 쓰여진 것이 있는지 검색. 이 경우 sqlite 자료전환시 문제발생
        private bool IsTinyIntChange(string _dbname, string _table, string _field)
        {
            // Looks the column up in INFORMATION_SCHEMA for the source schema. Names are passed
            // through EscapeSqlLiteral because they are embedded as quoted literals.
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT COLUMN_TYPE FROM INFORMATION_SCHEMA.COLUMNS");
            sb.AppendFormat(" WHERE TABLE_SCHEMA = '{0}'", EscapeSqlLiteral(_dbname));
            sb.AppendFormat(" AND TABLE_NAME = '{0}'", EscapeSqlLiteral(_table));
            sb.AppendFormat(" AND COLUMN_NAME = '{0}'", EscapeSqlLiteral(_field));
            object objRet = m_fromDB.ExecuteScalarObject(sb.ToString());
            // A null result is logged as an unknown datatype and the column is left unchanged.
            if (objRet == null)
            {
                m_frmMain.AddLog(string.Format("  {0}.{1}: datatype?(null)", _table, _field));
                return false;
            }

            // tinyint(1)로의 쌓여있는 데이터외의 경우 resizing 작업은 패스.
            // ex.unsigned, SubType=Boolean 등 다른 형태들....
            if (objRet.ToString() != "tinyint(1)")
                return false;

            // 데이터자체가 2이상의 숫자가 들어가있다면 resizing필요.
            // ※ 사업장code가 전환전 7개에서 2개로 줄여지는 문제를 해결하려 tinyint(3)으로 resizing시킴
            //    따라서 sqlite의 기본인 ON보다 큰 2의 데이터가 쓰여진 것이 확인되면 여기서 tinyint로 resizing시킴
            int ret = m_fromDB.GetRowCount(_table, _field + " > 1");
            // Only the exact text tinyint(1) gets this far, so e.g. tinyint(1) unsigned was
            // already rejected. The count uses the raw condition "<field> > 1" on the source
            // table. A count of 0 means every value is 0 or 1, and the column is kept.
            if (ret <= 0)
                return false;

            m_frmMain.AddLog(string.Format("  {0}.{1}: CHANGE TINYINT(3)", _table, _field));
            return true;
        }

        // 자료전환에서만 사용될 임시필드 추가
        private void AddTempColumns()
        {
            // Adds a VARCHAR(12) j2_code with '' as its default text to five target tables.
            // GetTaxMidxSale, GetTaxMidxBuy and GetSaleRow select and key on this column. They
            // load their table only once, so the column must exist and be filled before their
            // first call.
            m_frmMain.AddLog("자료전환시 사용될 임시필드 추가...");
            m_toDB.AddColumn(true, "sale_tax_m", "j2_code"  , "VARCHAR(12)", false, "''", "천2 자료전환시 code저장(임시사용)");
            m_toDB.AddColumn(true, "buy_tax_m" , "j2_code"  , "VARCHAR(12)", false, "''", "천2 자료전환시 code저장(임시사용)");
            m_toDB.AddColumn(true, "sale_d"    , "j2_code"  , "VARCHAR(12)", false, "''", "천2 자료전환시 code저장(임시사용)");
            m_toDB.AddColumn(true, "buy_d"     , "j2_code"  , "VARCHAR(12)", false, "''", "천2 자료전환시 code저장(임시사용)");
            m_toDB.AddColumn(true, "estimate_m", "j2_code"  , "VARCHAR(12)", false, "''", "천2 자료전환시 code저장(임시사용)");
        }

        private void DropTempColumns()
        {
            // Drops j2_code from the same five tables AddTempColumns changed. Every j2_code lookup
            // must have loaded its cache before this runs; a first load afterwards would select a
            // column that no longer exists.
            m_toDB.ExecuteNonQuery("ALTER TABLE `sale_tax_m` DROP COLUMN `j2_code`");
            m_toDB.ExecuteNonQuery("ALTER TABLE `buy_tax_m` DROP COLUMN `j2_code`");
            m_toDB.ExecuteNonQuery("ALTER TABLE `sale_d` DROP COLUMN `j2_code`");
            m_toDB.ExecuteNonQuery("ALTER TABLE `buy_d` DROP COLUMN `j2_code`");
            m_toDB.ExecuteNonQuery("ALTER TABLE `estimate_m` DROP COLUMN `j2_code`");
        }

        private string SafeSubstring(string str, int maxlen)
        {
            // Returns at most maxlen leading characters: ("ABCDE", 3) gives "ABC", and ("AB", 3)
            // gives "AB" unchanged. A null string or a negative maxlen throws.
            return str.Substring(0, (str.Length > maxlen) ? maxlen : str.Length);
        }

        // MySQL 문자열 리터럴용 이스케이프
        private static string EscapeSqlLiteral(string value)
        {
            // Null stays null, which AppendFormat renders as an empty value inside the quotes.
            if (value == null)
                return null;
            // Backslashes are doubled because MySQL treats them as escapes inside quoted strings,
            // and single quotes are doubled so they stay inside the literal: O'Neil\x becomes
            // O''Neil\\x.
            return value.Replace("\\", "\\\\").Replace("'", "''");
        }

        private string GetMySqlColumnType(string _dbname, string _table, string _field)
        {
            // Runs the same INFORMATION_SCHEMA query as IsTinyIntChange against the source
            // database. It returns the raw COLUMN_TYPE text, such as tinyint(1), or an empty
            // string when the result is null.
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT COLUMN_TYPE FROM INFORMATION_SCHEMA.COLUMNS");
            sb.AppendFormat(" WHERE TABLE_SCHEMA = '{0}'", EscapeSqlLiteral(_dbname));
            sb.AppendFormat(" AND TABLE_NAME = '{0}'", EscapeSqlLiteral(_table));
            sb.AppendFormat(" AND COLUMN_NAME = '{0}'", EscapeSqlLiteral(_field));
            object objRet = m_fromDB.ExecuteScalarObject(sb.ToString());
            if (objRet == null)
                return string.Empty;
            return objRet.ToString();
        }

        #region DAO 관련
        /// <summary>
        /// Access 파일 경로랑 정보 다시 얻어와서 생성시킨다.
        /// DaoWorkFinish에서 Del된 개체에 대한 참조가 필요할 때 씀
        /// </summary>
        private void daoWorkBegin()
        {
            // Closes m_toWork first, then opens the file at m_toWork.DbIP through the DAO engine.
            // An empty password uses default options. Otherwise the Connect string MS
            // Access;PWD=... is passed, with exclusive and read-only both false.
            m_toWork.Close();
            if (m_toWork.Passwd == string.Empty)
                m_toDao = m_dbEngine.OpenDatabase(m_toWork.DbIP, Type.Missing, Type.Missing, Type.Missing);
            else
                m_toDao = m_dbEngine.OpenDatabase(m_toWork.DbIP, false, false, string.Format("MS Access;PWD={0}", m_toWork.Passwd));
        }

        private void daoWorkFinish()
        {
            // Closes the database opened by daoWorkBegin; the CV_*_DAO methods close their
            // recordset before calling this.
            m_toDao.Close();
        }
        #endregion ~ DAO 관련

        /// <summary>
        /// 컨버트 시작 전 기본작업.
        /// 타겟 테이블 잠시 Disable에 따른 Truncate과 Progress의 값을 초기화시킴
        /// </summary>
        private bool Ready(TableListItem _listItem, string _delWhere, string _autoIncColumn)
        {            
            // The source row count is formatted with group separators, so 12345 is logged as
            // 12,345.
            m_frmMain.AddLog(string.Format("{0} -> {1} {2}건 전환중...", _listItem.FromTableName, _listItem.ToTableName, _listItem.FromDataCount.ToString("n0")));
            // 타겟 DB정리
            if (_delWhere != string.Empty)
            {
                #region 조건부로 지우기
                // _delWhere goes into the statement as raw SQL. A conditional delete keeps the
                // rows a conversion preserves; CV_offices passes code > 1 so its code 1 row
                // survives to be updated. After the delete, the MySQL auto-increment counter is
                // pulled back.
                string sSql = "DELETE FROM " + _listItem.ToTableName
                    + " WHERE " + _delWhere;
                m_toDB.ExecuteNonQuery(sSql);
                ResetAutoIncrement(_listItem.ToTableName);
                #endregion
            }
            else
            {
                // Truncate 무조건 지우기
                TruncateForce(_listItem.ToTableName);
            }

            // The bar is sized to the source row count, and the CV_ row loops step it once per row
            // written.
            Progress1.Value = 0;
            Progress1.Maximum = _listItem.FromDataCount;
            // Every path in this method returns true.
            return true;
        }

        private int ResetAutoIncrement(string _tableName)
        {
            // For MySQL, reads the table's AUTO_INCREMENT from INFORMATION_SCHEMA. A null or
            // DBNull value returns 0 without altering anything. Other engines also return 0
            // without touching the table.
            if (m_toDB.DataBaseKind == MjLibWinform.DB.Database.DbTypes.MySQL)
            {
                // 이미 AUTO_INCREMENT 값이 비워져 있거나 1이라면 패스
                string sSql = "SELECT `AUTO_INCREMENT` FROM  INFORMATION_SCHEMA.TABLES "
                    + "WHERE TABLE_SCHEMA = '" + EscapeSqlLiteral(m_toWork.DbName)
                    + "' AND   TABLE_NAME   = '" + EscapeSqlLiteral(_tableName) + "'";
                object objChk = m_toDB.ExecuteScalarObject(sSql);
                if (objChk == null || objChk == DBNull.Value)
                    return 0;

                // MySQL will not set the counter below one past the largest remaining key. So if
                // code is the auto-increment column and only code 1 was kept, the next generated
                // value is 2. Returns what ExecuteNonQuery reports.
                return m_toDB.ExecuteNonQuery("ALTER TABLE `" + _tableName + "` AUTO_INCREMENT = 1");
            }
            else
            {
                // SQLite의 경우 delete하면 자동으로 1이됨
                return 0;
            }
        }

        /// <summary>
        /// On MySQL, foreign key checks are switched off for this connection before the TRUNCATE
        /// and switched back on after it; other engines run only the TRUNCATE. The return value is
        /// the count ExecuteNonQuery reports for the truncate itself.
        /// </summary>
        private int TruncateForce(string _tableName)
        {
            // MySQL은 Truncate시 FK가 걸려있는 경우 DB에러가 난다.(ON DELETE CASCADE 작동안함)
            // (단! InnoDB계열 경우만 발생ㅜ.ㅡ; 따라서 query를 실행시킨다...)
            if (m_toDB.DataBaseKind == MjLibWinform.DB.Database.DbTypes.MySQL)
                m_toDB.ExecuteNonQuery("SET FOREIGN_KEY_CHECKS = 0");

            // SQLite는 FK제약을 걸어도 Truncate시 Delete의 ON CASCADE 처리같은게 없이 다 지움.
            int iRetVal = m_toDB.ExecuteNonQuery("TRUNCATE " + _tableName);

            // MySQL 복원
            if (m_toDB.DataBaseKind == MjLibWinform.DB.Database.DbTypes.MySQL)
                m_toDB.ExecuteNonQuery("SET FOREIGN_KEY_CHECKS = 1");

            return iRetVal;
        }

        /// <summary>
        /// 해당년월(ex.2019-08)의 가장 마지막 날짜 구함
        /// </summary>
        private string LastDay(object _yearMonth)
        {            
            DateTime dt;
            // Appends -01 and parses, so 2019-08 becomes 2019-08-01. One month later is
            // 2019-09-01, and subtracting that date's Day (always 1, since dt is the first) gives
            // 2019-08-31. February 2020 gives 2020-02-29.
            if (DateTime.TryParse(_yearMonth.ToString() + "-01", out dt))
            {
                DateTime dtLast = dt.AddMonths(1);
                dtLast = dtLast.AddDays(-dt.AddMonths(1).Day);
                return dtLast.ToString("yyyy-MM-dd");
            }
            else
            {
                // Text that does not parse just gets -31 appended: 2019-13 gives 2019-13-31.
                return _yearMonth.ToString() + "-31";
            }
        }
        
        private DateTime? GetDate1900ToNull(object _datetimeValue)
        {
            // Empty text, which is also what DBNull prints as, gives null. Unparseable text is
            // logged and gives null. A value equal to DATE1900 also gives null, and anything else
            // is returned as parsed. A null argument throws on ToString.
            if (_datetimeValue.ToString() == string.Empty)
                return null;

            DateTime dtDoubt;
            if (!DateTime.TryParse(_datetimeValue.ToString(), out dtDoubt))
            {
                m_frmMain.AddLog(string.Format("[ERR] 일자형식 오류: {0} (NULL로 대체)", _datetimeValue));
                return null;
            }

            if (dtDoubt == DATE1900)
            {
                return null;
            }

            return dtDoubt;
        }

        private object GetDateEmptyToNull(object _datetimeValue)
        {
            // Returns object so callers can store DBNull.Value directly. A boxed DateTime passes
            // through untouched and, unlike in GetDate1900ToNull, is never compared with DATE1900.
            // Text is parsed: empty text gives DBNull, and unparseable text is logged and replaced
            // by DBNull.
            if (_datetimeValue is DateTime) // OleDb는 이게 넘어오네....
                return _datetimeValue;
            
            // MySQL에서 DBNull이면 string.Empty로 넘어옴
            if (_datetimeValue.ToString() == string.Empty)
                return DBNull.Value;

            DateTime dtDoubt;
            if (!DateTime.TryParse(_datetimeValue.ToString(), out dtDoubt))
            {
                m_frmMain.AddLog(string.Format("[ERR] 일자형식 오류: {0} (NULL로 대체)", _datetimeValue));
                return DBNull.Value;
            }

            return dtDoubt;
        }

        private int GetInputType(object _j2_input_type)
        {
            // Remaps three input types and passes every other value through: 22 becomes 60, 23
            // becomes 61, 50 becomes 1, and e.g. 5 stays 5.
            int ret = Convert.ToInt32(_j2_input_type);
            if (ret == 22)
                ret = 60; // 영업수금
            else if (ret == 23)
                ret = 61;  // 영업지급
            else if (ret == 50)
                ret = 1; // (50)카드매출은 현금으로 전환(재무회계 때문)
            return ret;
        }

        private int GetEmployeeCode(object _zalvozo2Code)
        {
            // Empty input maps to 0, and any other value is shifted up by one, so 0 becomes 1 and
            // 4 becomes 5. Non-numeric text throws from Convert.ToInt32.
            if (_zalvozo2Code.ToString() == string.Empty)
                return 0;
            return Convert.ToInt32(_zalvozo2Code) + 1;
        }

        private int? GetCustomerCode(object _zalvozo2Code)
        {
            // Loads customers (code, code1) once into m_dtCust, keyed on code1, and reuses it for
            // every later call, so customers rows added after the first call are never seen. The
            // load happens even when the first call has empty input.
            if (m_dtCust == null)
            {
                string query = "SELECT code, code1 FROM customers";
                m_dtCust = m_toDB.GetDataTable(query, true);
                m_toDB.CreateTablePrimaryKey(m_dtCust, "code1");
            }

            if (_zalvozo2Code.ToString() == string.Empty)
                return null;

            // Results are null for empty input, -1 with a log line when no code1 matches, and
            // otherwise the target code.
            DataRow dr = m_dtCust.Rows.Find(_zalvozo2Code);
            if (dr == null)
            {
                m_frmMain.AddLog(string.Format("[ERR] 거래처코드 매칭실패! CODE: {0}", _zalvozo2Code));
                return -1;
            }
            // The unboxing cast needs code to arrive as Int32; any other numeric type throws
            // InvalidCastException. The same holds for every lookup below.
            return (int)dr["code"];
        }

        private int GetProdCategoryCode(object _zalvozo2Code)
        {
            // Keys on product_category.remarks. With no empty-input check, empty text is searched
            // like any other key, and an unmatched key is logged and returned as -1; the return
            // type has no null case.
            if (m_dtProdCategory == null)
            {
                string query = "SELECT code, remarks FROM product_category";
                m_dtProdCategory = m_toDB.GetDataTable(query, true);
                m_toDB.CreateTablePrimaryKey(m_dtProdCategory, "remarks");
            }

            DataRow dr = m_dtProdCategory.Rows.Find(_zalvozo2Code);
            if (dr == null)
            {
                m_frmMain.AddLog(string.Format("[ERR] 상품분류코드 매칭실패! CODE: {0}", _zalvozo2Code));
                return -1;
            }
            return (int)dr["code"];
        }

        private int? GetProductCode(object _zalvozo2Code)
        {
            // Uses the same load-once pattern as GetCustomerCode over product_m.code1, with the
            // same null, -1 or code results.
            if (m_dtProd == null)
            {
                string query = "SELECT code, code1 FROM product_m";
                m_dtProd = m_toDB.GetDataTable(query, true);
                m_toDB.CreateTablePrimaryKey(m_dtProd, "code1");
            }

            if (_zalvozo2Code.ToString() == string.Empty)
                return null;

            DataRow dr = m_dtProd.Rows.Find(_zalvozo2Code);
            if (dr == null)
            {
                m_frmMain.AddLog(string.Format("[ERR] 상품코드 매칭실패! CODE: {0}", _zalvozo2Code));
                return -1;
            }
            return (int)dr["code"];
        }

        private int? GetTaxMidxSale(object _zalvozo2Code)
        {
            // Maps a source code to sale_tax_m.midx through the temporary j2_code column. The
            // first call must come after AddTempColumns and after sale_tax_m's j2_code values are
            // written, because the cache is never reloaded.
            if (m_dtTaxSale == null)
            {
                string query = "SELECT midx, j2_code FROM sale_tax_m";
                m_dtTaxSale = m_toDB.GetDataTable(query, true);
                m_toDB.CreateTablePrimaryKey(m_dtTaxSale, "j2_code");
            }

            if (_zalvozo2Code.ToString() == string.Empty)
                return null;

            DataRow dr = m_dtTaxSale.Rows.Find(_zalvozo2Code);
            if (dr == null)
            {
                m_frmMain.AddLog(string.Format("[ERR] 매출 세금계산서 마스터번호 매칭실패! CODE: {0}", _zalvozo2Code));
                return -1;
            }
            return (int)dr["midx"];
        }

        private int? GetTaxMidxBuy(object _zalvozo2Code)
        {
            // Works like GetTaxMidxSale over buy_tax_m.j2_code, with the same ordering needs and
            // the same null, -1 or midx results.
            if (m_dtTaxBuy == null)
            {
                string query = "SELECT midx, j2_code FROM buy_tax_m";
                m_dtTaxBuy = m_toDB.GetDataTable(query, true);
                m_toDB.CreateTablePrimaryKey(m_dtTaxBuy, "j2_code");
            }

            if (_zalvozo2Code.ToString() == string.Empty)
                return null;

            DataRow dr = m_dtTaxBuy.Rows.Find(_zalvozo2Code);
            if (dr == null)
            {
                m_frmMain.AddLog(string.Format("[ERR] 매입 세금계산서 마스터번호 매칭실패! CODE: {0}", _zalvozo2Code));
                return -1;
            }
            return (int)dr["midx"];
        }

        private DataRow GetSaleRow(object _zalvozo2Code)
        {
            // Caches only sale_d rows with a non-empty j2_code and returns the whole row, so the
            // caller can read both midx and seq. Empty input and a miss both return null; only the
            // miss is logged.
            if (m_dtSale == null)
            {
                string query = "SELECT midx, seq, j2_code FROM sale_d WHERE j2_code <> ''";
                m_dtSale = m_toDB.GetDataTable(query, true);
                m_toDB.CreateTablePrimaryKey(m_dtSale, "j2_code");
            }

            if (_zalvozo2Code.ToString() == string.Empty)
                return null;

            DataRow dr = m_dtSale.Rows.Find(_zalvozo2Code);
            if (dr == null)
            {
                m_frmMain.AddLog(string.Format("[ERR] 매출전표번호 매칭실패! CODE: {0}", _zalvozo2Code));
                return null;
            }
            return dr;
        }

        private int? GetSaleMidxByDeallistno(object _zalvozo2deallistno)
        {
            // GROUP BY makes dealnum unique for the key and keeps the highest midx: if A1 appears
            // on sale_m rows with midx 10 and 12, A1 maps to 12. Empty input and misses both
            // return null; only misses are logged.
            if (m_dtSaleDeal == null)
            {
                string query = "SELECT MAX(midx) AS midx, dealnum FROM sale_m WHERE dealnum <> '' GROUP BY dealnum";
                m_dtSaleDeal = m_toDB.GetDataTable(query, true);
                m_toDB.CreateTablePrimaryKey(m_dtSaleDeal, "dealnum");
            }

            if (_zalvozo2deallistno.ToString() == string.Empty)
                return null;

            DataRow dr = m_dtSaleDeal.Rows.Find(_zalvozo2deallistno);
            if (dr == null)
            {
                m_frmMain.AddLog(string.Format("[ERR] 매출 거래번호 매칭실패! deallistno: {0}", _zalvozo2deallistno));
                return null;
            }
            return (int)dr["midx"];
        }

        private int? GetCardCode(object _zalvozo2Code, sbyte _bizType)
        {
            if (m_dtCard == null)
            {
                // credit_card is keyed on the pair (remarks, biztype), and a non-Deposit _bizType
                // needs an exact pair match.
                string query = "SELECT nidx, biztype, remarks FROM credit_card";
                m_dtCard = m_toDB.GetDataTable(query, true);
                m_toDB.CreateTablePrimaryKey(m_dtCard, "remarks", "biztype");
            }

            if (_zalvozo2Code.ToString() == string.Empty)
                return null;

            DataRow dr = null;
            // For Deposit, the loop tries biztype values from Withdraw upward while they are below
            // Deposit and stops at the first pair found; the loop bound excludes Deposit.
            if (_bizType == (sbyte)CardAcctGubun.Deposit)
            {
                // 자료전환시점에 CreditCards에 둘다 등록하기에 1,0에 대한 검색필요. 파워빌더버전에서는 이런 문제 없음
                for (sbyte i = (sbyte)CardAcctGubun.Withdraw; i < (sbyte)CardAcctGubun.Deposit; i++)
                {
                    dr = m_dtCard.Rows.Find(new object[] {_zalvozo2Code, i});
                    if (dr != null)
                        break;
                }
            }
            else
            {
                dr = m_dtCard.Rows.Find(new object[] { _zalvozo2Code, _bizType });
            }

            if (dr == null)
            {
                // Both branches return -1 with a log line when nothing matched; empty input
                // already returned null.
                m_frmMain.AddLog(string.Format("[ERR] 신용카드 코드 매칭실패! CODE: {0}, 거래구분: {1}", _zalvozo2Code, _bizType));
                return -1;
            }
            return (int)dr["nidx"];
        }

        private int GetAcntCodeByName(object _zalvozo2Name, sbyte _section)
        {
            if (m_dtAcnt == null)
            {
                // cashbook_accounts is keyed on (name, section). An empty name returns -1 without
                // a log line, while an unmatched name is logged before returning -1.
                string query = "SELECT code, `section`, name FROM cashbook_accounts";
                m_dtAcnt = m_toDB.GetDataTable(query, true);
                m_toDB.CreateTablePrimaryKey(m_dtAcnt, "name", "section");
            }

            if (_zalvozo2Name.ToString() == string.Empty)
                return -1;

            // When a name is not found under the given section, the other sections from Expenses
            // through LongTermLiabilities are searched and the first match is used.
            DataRow dr = m_dtAcnt.Rows.Find(new object[] { _zalvozo2Name, _section });
            if (dr == null)
            {
                #region 구분자 이상한 계정에 관한 다른 구분자 검색
                // isFound tells a fallback hit apart from the loop running out, and the requested
                // section is skipped because it already missed. Example: a name stored only under
                // LongTermLiabilities but asked for under Expenses is found on the last pass.
                bool isFound = false;
                for (sbyte arrSection = (sbyte)AccntSection.Expenses; arrSection <= (sbyte)AccntSection.LongTermLiabilities; arrSection++)
                {
                    if (arrSection == _section)
                        continue;
                    dr = m_dtAcnt.Rows.Find(new object[] { _zalvozo2Name, arrSection });
                    if (dr != null)
                    {
                        isFound = true;
                        break;
                    }
                }
                #endregion

                if (!isFound)
                {
                    m_frmMain.AddLog(string.Format("[ERR] 경비 계정코드 매칭실패! 계정명: {0}", _zalvozo2Name));
                    return -1;
                }
            }
            return (int)dr["code"];
        }

        /// <summary>
        /// 수량을 Piece단위에서 Box단위로 변환
        /// </summary>
        private void CalculateQtyToBox(double _totQty, int _boxPackQty, out double _boxQty, out double _pieceQty)
        {
            // Splits a total piece count into whole boxes and leftover pieces. With _boxPackQty 0
            // everything stays as pieces, so 17.9 gives 0 boxes and 17 pieces.
            _boxQty = 0;
            _pieceQty = 0;
            
            if (_boxPackQty == 0)
            {
                _boxQty = 0;                
                _pieceQty = Math.Truncate(_totQty);
                return;
            }

            long lQtyRemainder;
            // The total is cut to a whole number, then DivRem gives the quotient and remainder:
            // 17.9 with 6 per box gives 2 boxes and 5 pieces. The remainder keeps the dividend's
            // sign, so -7 with 3 gives -2 boxes and -1 piece.
            _boxQty = Math.DivRem((long)_totQty, _boxPackQty, out lQtyRemainder);
            _pieceQty = lQtyRemainder;
        }
        
        private bool CV_office_category(TableListItem _listItem)
        {
            // Clears target rows with code > 0, then copies source rows with code > 1, shifting
            // each code down by one so source 2 becomes target 1. A source count of exactly 1
            // returns right after the clear. Access targets use DAO and all others use the INSERT
            // builder.
            if (!Ready(_listItem, "code > 0", string.Empty))
                return false;
            if (_listItem.FromDataCount == 1)
                return true;

            // Rows are written in ascending code order, and the using block disposes the source
            // table after either writer finishes.
            using (DataTable dtFrom = m_fromDB.GetDataTable("SELECT * FROM " + _listItem.FromTableName + " WHERE code > 1 ORDER BY code", true)) //---
            {
                if (dtFrom.Rows.Count == 0)
                    return true;

                if (m_toDB.DataBaseKind == MjLibWinform.DB.Database.DbTypes.MicrosoftAccess)
                {
                    // Access는 ADO INSER문에서 파라메터... 
                    if (!CV_office_category_DAO(dtFrom, _listItem))
                        return false;
                }
                else
                {
                    if (!CV_office_category_ADO(dtFrom))
                        return false;
                }
            }

            return true;
        }
        
        private bool CV_office_category_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            // Opens the target table as a recordset between daoWorkBegin and daoWorkFinish and
            // adds one record per source row. Each record gets code shifted down by one and
            // data_created from the local clock. Each Update stores that row before the progress
            // bar steps.
            daoWorkBegin();
            DataRow dr;

            Recordset rs = m_toDao.OpenRecordset(_listItem.ToTableName, Type.Missing, Type.Missing, Type.Missing);
            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                dr = dtFrom.Rows[i];
                rs.AddNew();
                rs.Fields["code"].Value = Convert.ToInt32(dr["code"]) - 1;
                rs.Fields["name"].Value = dr["name"];
                rs.Fields["data_created"].Value = DateTime.Now;
                rs.Update((int)UpdateTypeEnum.dbUpdateRegular, false);
                                        
                Progress1.Increment(1);
            }
            rs.Close();
            daoWorkFinish();

            return true;
        }

        private bool CV_office_category_ADO(DataTable dtFrom)
        {
            // Builds INSERT INTO office_category statements, either one multi-row statement or one
            // statement per row. sbInsertValue holds the current row's values with their closing
            // parenthesis, and sbInsertHeader holds the statement being built. The table name is
            // fixed here rather than taken from the list item.
            StringBuilder sbInsertValue = new StringBuilder();
            StringBuilder sbInsertHeader = new StringBuilder();
            DataRow dr;
            string sqlInsert = "INSERT INTO office_category (code, name, data_created) VALUES (";
            sbInsertHeader.Append(sqlInsert);

            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                sbInsertValue.Clear();
                dr = dtFrom.Rows[i];
                m_toDB.InsertAppendN(sbInsertValue, Convert.ToInt32(dr["code"])-1);
                m_toDB.InsertAppendA(sbInsertValue, dr["name"]);
                // The DAO path stamps data_created with DateTime.Now, while this path writes the
                // NOW() text into the statement.
                m_toDB.InsertAppendN(sbInsertValue, "NOW()");
                sbInsertValue.Append(")");

                // Multi-row mode needs a MySQL target, m_useMultiInsert, and a statement no longer
                // than SQL_MAX_PACKET. The length is checked before this row is appended, so a
                // statement can pass the limit by one row's text. Row 0 follows VALUES ( directly,
                // and later rows are joined with , (.
                if (m_toDB.DataBaseKind == MjLibWinform.DB.Database.DbTypes.MySQL && m_useMultiInsert && sbInsertHeader.Length <= SQL_MAX_PACKET)
                {
                    // 맨첫줄은 INSERT문 작성
                    if (i > 0)
                        sbInsertHeader.Append(", (");
                }
                else
                {
                    #region INSERT문 실행 및 새로 작성
                    // Otherwise the built statement is sent and restarted, unless it still holds
                    // only the bare prefix as on row 0. In per-row mode this means row 0 is sent
                    // when row 1 arrives. A statement that affects 0 rows aborts with false.
                    if (sbInsertHeader.ToString() != sqlInsert)
                    {
                        if (m_toDB.ExecuteNonQuery(sbInsertHeader.ToString()) <= 0)
                            return false;
                        sbInsertHeader.Clear();
                        sbInsertHeader.Append(sqlInsert);
                    }
                    #endregion
                }
                sbInsertHeader.Append(sbInsertValue.ToString());

                Progress1.Increment(1);
            }

            // One statement is always still pending after the loop and is sent here. With three
            // rows in multi-row mode this is the only execution, and it carries all three rows.
            if (m_toDB.ExecuteNonQuery(sbInsertHeader.ToString()) <= 0)
                return false;
            return true;
        }


        private bool CV_offices(TableListItem _listItem)
        {
            // Overwrites the target's code 1 office from source code 1, then copies source rows
            // above code 1 with their codes unchanged. office_cate_code is gcode minus one,
            // matching the shift CV_office_category applies to category codes.
            StringBuilder sb = new StringBuilder();

            #region 기초1건
            if (!Ready(_listItem, "code > 1", string.Empty))
                return false;
            // Ready has already deleted target rows above code 1, so the code 1 row is updated in
            // place rather than inserted.
            DataRow dr = m_fromDB.GetDataRow("SELECT * FROM " + _listItem.FromTableName + " WHERE code = 1");
            string sql = "UPDATE " + _listItem.ToTableName + " SET ";
            // Each UpdateAppend call adds one assignment. Given two names, the first is the target
            // column and the second the source column; a single name is used for both.
            m_toDB.UpdateAppendN(sb, "office_cate_code", Convert.ToInt32(dr["gcode"]) - 1);
            m_toDB.UpdateAppendA(sb, dr, "comp_name", "compname");
            m_toDB.UpdateAppendA(sb, dr, "ceo_name", "ceoname");
            m_toDB.UpdateAppendA(sb, dr, "comp_sn", "compsn");
            m_toDB.UpdateAppendA(sb, dr, "sub_comp_sn", "subcompsn");
            m_toDB.UpdateAppendA(sb, dr, "zipcode");
            m_toDB.UpdateAppendA(sb, dr, "addr_m", "addr1");
            m_toDB.UpdateAppendA(sb, dr, "addr_d", "addr2");
            m_toDB.UpdateAppendA(sb, dr, "biz_status", "status");
            m_toDB.UpdateAppendA(sb, dr, "biz_item", "item");
            m_toDB.UpdateAppendA(sb, dr, "telno1");
            m_toDB.UpdateAppendA(sb, dr, "telno2");
            m_toDB.UpdateAppendA(sb, dr, "faxno", "fax");
            m_toDB.UpdateAppendA(sb, dr, "hpno");
            m_toDB.UpdateAppendN(sb, dr, "hidden");
            m_toDB.UpdateAppendA(sb, dr, "remarks", "bigo");
            m_toDB.UpdateAppendA(sb, dr, "email");

            m_toDB.UpdateAppendA(sb, dr, "tax_charge_name", "etaxcharge");
            m_toDB.UpdateAppendA(sb, dr, "tax_charge_hpno", "etaxhp");
            m_toDB.UpdateAppendA(sb, dr, "tax_charge_email", "etaxemail");

            sb.Append(" WHERE code = 1");
            // Only a negative result fails, so an update that matches no row still continues.
            if (m_toDB.ExecuteNonQuery(sql + sb.ToString()) < 0)
                return false;

            // With a single source row there is nothing left to insert.
            if (_listItem.FromDataCount == 1)
                return true;
            #endregion

            // Rows above code 1 go to the DAO writer for Access or to CV_offices_ADO for other
            // targets.
            using (DataTable dtFrom = m_fromDB.GetDataTable("SELECT * FROM " + _listItem.FromTableName + " WHERE code > 1 ORDER BY code", true)) //---
            {
                if (dtFrom.Rows.Count == 0)
                    return true;

                if (m_toDB.DataBaseKind == MjLibWinform.DB.Database.DbTypes.MicrosoftAccess)
                {
                    // Access는 ADO INSER문에서 파라메터... 
                    if (!CV_offices_DAO(dtFrom, _listItem))
                        return false;
                }
                else
                {
                    if (!CV_offices_ADO(dtFrom))
                        return false;
                }
            }

            return true;
        }

        private bool CV_offices_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            // Uses the same recordset pattern as CV_office_category_DAO, but code is copied
            // unchanged and office_cate_code gets gcode minus one. The field pairs match the
            // UPDATE built in CV_offices, and data_created comes from the local clock.
            daoWorkBegin();
            DataRow dr;

            Recordset rs = m_toDao.OpenRecordset(_listItem.ToTableName, Type.Missing, Type.Missing, Type.Missing);
            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                dr = dtFrom.Rows[i];
                rs.AddNew();

                rs.Fields["code"].Value = Convert.ToInt32(dr["code"]);
                rs.Fields["office_cate_code"].Value = Convert.ToInt32(dr["gcode"]) - 1;
                rs.Fields["comp_name"].Value = dr["compname"];
                rs.Fields["ceo_name"].Value = dr["ceoname"];
                rs.Fields["comp_sn"].Value = dr["compsn"];
                rs.Fields["sub_comp_sn"].Value = dr["subcompsn"];
                rs.Fields["zipcode"].Value = dr["zipcode"];
                rs.Fields["addr_m"].Value = dr["addr1"];
                rs.Fields["addr_d"].Value = dr["addr2"];
                rs.Fields["biz_status"].Value = dr["status"];
                rs.Fields["biz_item"].Value = dr["item"];
                rs.Fields["telno1"].Value = dr["telno1"];
                rs.Fields["telno2"].Value = dr["telno2"];
                rs.Fields["faxno"].Value = dr["fax"];
                rs.Fields["hpno"].Value = dr["hpno"];
                rs.Fields["hidden"].Value = dr["hidden"];
                rs.Fields["remarks"].Value = dr["bigo"];
                rs.Fields["email"].Value = dr["email"];

                rs.Fields["tax_charge_name"].Value = dr["etaxcharge"];
                rs.Fields["tax_charge_hpno"].Value = dr["etaxhp"];
                rs.Fields["tax_charge_email"].Value = dr["etaxemail"];

                rs.Fields["data_created"].Value = DateTime.Now;
                rs.Update((int)UpdateTypeEnum.dbUpdateRegular, false);

                Progress1.Increment(1);
            }
            rs.Close();
            daoWorkFinish();

            return true;
        }
    }
}
