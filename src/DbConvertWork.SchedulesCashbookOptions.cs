/*
 * Copies rows for several tables from the source database (m_fromDB) into the target database
 * (m_toDB), renaming columns, remapping codes and filling audit columns as it goes, and also
 * writes a few option settings. Each table has an entry method that calls Ready, reads the source
 * rows and hands the DataTable to a DAO writer when the target is Microsoft Access, or otherwise
 * to an ADO writer that builds SQL INSERT text. Every writer advances Progress1 once per source
 * row. Methods return false on the first failed statement and true otherwise, so the caller can
 * stop the conversion. The options step upserts single rows in the target options table, checking
 * first whether the key exists.
 */
using MjLibWinform.DB;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DBCOMMON;

namespace ValtaVex
{
    internal partial class DbConvertWork
    {
        // [재고그룹이동등록내역]
        private bool CV_stock_move_plan_ADO(DataTable dtFrom)
        {
            // Holds the value list for one source row; it is cleared and rebuilt on each pass so
            // that sbSql can take it whole.
            StringBuilder sbFields = new StringBuilder();

            // Accumulates the statement sent to the target: query_base followed by one row's
            // values, or in multi-row mode several rows joined by ", (".
            StringBuilder sbSql = new StringBuilder();
            // query_base already ends with the opening parenthesis of the first value tuple, so
            // the first row needs no prefix and later batched rows need ", (".
            string query_base = "INSERT INTO stock_move_plan (dealdate, ocode_o, ocode_i, scode_o, scode_i, pcode, qty_box, qty_ea, qty, price, remarks, ismoved, data_created, data_creator, data_updater) VALUES (";
            sbSql.Append(query_base);

            // Rows are written in the order the caller's query returned them.
            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                sbFields.Clear();

                DataRow row = dtFrom.Rows[i];

                // Values are appended in exactly the order of the column list in query_base, so
                // adding or moving a column means changing both together. Source names differ from
                // target names here: boxqnt, piceqnt and qnt feed qty_box, qty_ea and qty, prnbigo
                // feeds remarks, and arrive feeds ismoved.
                m_toDB.InsertAppendD(sbFields, row["dealdate"]);
                m_toDB.InsertAppendN(sbFields, row["ocode_o"]);
                m_toDB.InsertAppendN(sbFields, row["ocode_i"]);
                m_toDB.InsertAppendN(sbFields, row["scode_o"]);
                m_toDB.InsertAppendN(sbFields, row["scode_i"]);
                // The product code is translated through GetProductCode rather than copied, so
                // target rows carry the code it returns.
                m_toDB.InsertAppendN(sbFields, GetProductCode(row["pcode"]));
                m_toDB.InsertAppendN(sbFields, row["boxqnt"]);
                m_toDB.InsertAppendN(sbFields, row["piceqnt"]);
                m_toDB.InsertAppendN(sbFields, row["qnt"]);
                m_toDB.InsertAppendN(sbFields, row["price"]);
                m_toDB.InsertAppendA(sbFields, row["prnbigo"]);
                m_toDB.InsertAppendN(sbFields, row["arrive"]);
                // NOW() is passed as text so the target server evaluates the creation time; the
                // DAO writer uses DateTime.Now on the client instead.
                m_toDB.InsertAppendN(sbFields, "NOW()");
                // The same source regucode, translated by GetEmployeeCode, fills both data_creator
                // and data_updater.
                m_toDB.InsertAppendN(sbFields, GetEmployeeCode(row["regucode"]));
                m_toDB.InsertAppendN(sbFields, GetEmployeeCode(row["regucode"]));

                // Closes this row's tuple; the opening parenthesis comes either from query_base or
                // from the ", (" separator.
                sbFields.Append(")");

                // Multi-row mode applies only to MySQL targets with m_useMultiInsert set, and only
                // while the pending statement is no longer than SQL_MAX_PACKET. The length is
                // checked before this row is added, so a batch can end up one row over the limit.
                if (m_toDB.DataBaseKind == Database.DbTypes.MySQL &&
                    sbSql.Length <= SQL_MAX_PACKET && m_useMultiInsert)
                {
                    // Row 0 goes straight after query_base's opening parenthesis; every later row
                    // in the same batch needs the separator.
                    if (i > 0)
                    {
                        sbSql.Append(", (");
                    }
                }
                else
                {
                    // Single Insert
                    if (sbSql.ToString() != query_base)
                    {
                        // This branch runs for non-MySQL targets, when multi-insert is off, or
                        // when the batch has grown past SQL_MAX_PACKET, and it sends the pending
                        // statement before this row is added. Comparing with query_base skips the
                        // send when nothing is pending, as on row 0. A result of zero or less
                        // aborts the method, and statements already executed stay in the target.
                        if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                            return false; // error!
                        // Restarting from query_base lets this row open a new statement. On MySQL
                        // with multi-insert, rows accumulate until the length passes
                        // SQL_MAX_PACKET. The next row flushes them here and starts fresh, and the
                        // row after that is back in the multi-row branch and is appended with ",
                        // (".
                        sbSql.Clear(); sbSql.Append(query_base);
                    }
                }

                sbSql.Append(sbFields.ToString());

                Progress1.Increment(1);
            }   //  for (int i = 0; i < dtFrom.Rows.Count; i++)


            // Sends whatever is still pending, either a single row or the last batch. The calling
            // method returns before reaching this writer when the source table has no rows, so
            // this statement always carries at least one row.
            if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                return false; // error!

            return true;
        }

        /// <summary>
        /// Writes the same mapping as the ADO writer through a DAO recordset on the Access table
        /// named by _listItem.ToTableName. daoWorkBegin and daoWorkFinish bracket the work, and the
        /// recordset is closed before daoWorkFinish. It returns true after the loop; a failure can
        /// only surface as an exception from the conversions or the recordset calls.
        /// </summary>
        private bool CV_stock_move_plan_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            daoWorkBegin();

            DataRow row;
            Microsoft.Office.Interop.Access.Dao.Recordset r = m_toDao.OpenRecordset(_listItem.ToTableName);
            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                row = dtFrom.Rows[i];

                // AddNew and Update frame each row: the fields set between them are stored when
                // Update is called.
                r.AddNew();
                r.Fields["dealdate"].Value = row["dealdate"];
                // The code columns are converted to Int32 for the DAO fields; a DBNull here makes
                // Convert.ToInt32 throw instead of storing a null.
                r.Fields["ocode_o"].Value = Convert.ToInt32(row["ocode_o"]);
                r.Fields["ocode_i"].Value = Convert.ToInt32(row["ocode_i"]);
                r.Fields["scode_o"].Value = Convert.ToInt32(row["scode_o"]);
                r.Fields["scode_i"].Value = Convert.ToInt32(row["scode_i"]);
                r.Fields["pcode"].Value = GetProductCode(row["pcode"]);
                r.Fields["qty_box"].Value = row["boxqnt"];
                r.Fields["qty_ea"].Value = row["piceqnt"];
                r.Fields["qty"].Value = row["qnt"];
                r.Fields["price"].Value = row["price"];
                r.Fields["remarks"].Value = row["prnbigo"];
                r.Fields["ismoved"].Value = row["arrive"];
                r.Fields["data_created"].Value = DateTime.Now;
                r.Fields["data_creator"].Value = GetEmployeeCode(row["regucode"]);
                r.Fields["data_updater"].Value = GetEmployeeCode(row["regucode"]);
                
                r.Update();

                Progress1.Increment(1);
            }   //  for (int i = 0; i < dtFrom.Rows.Count; i++)

            r.Close();
            daoWorkFinish();

            return true;
        }

        /// <summary>
        /// Converts the schedules table. Ready is called with no filter and "nidx" as its key
        /// argument, then the source rows are read ordered by seq and written by the DAO or ADO
        /// writer according to the target kind. It returns true without writing when FromDataCount
        /// or the fetched row count is zero.
        /// </summary>
        private bool CV_schedules(TableListItem _listItem)
        {
            if (!Ready(_listItem, string.Empty, "nidx"))
                return false;

            // FromDataCount is read after Ready; zero means there is nothing to copy, which counts
            // as success.
            if (_listItem.FromDataCount == 0)
                return true;

            // FromDB Data 가져오기
            using (DataTable fromTable = m_fromDB.GetDataTable(
                    "SELECT * FROM " + _listItem.FromTableName + " ORDER BY seq"
                    , true
                    )
                )
            {
                // An empty result also counts as success, and it keeps the writers below from
                // being called without rows.
                if (fromTable.Rows.Count == 0)
                    return true;

                // 데이터베이스 종류에 따라 다른 방식으로 INSERT 작업 수행
                if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                {
                    // Any database kind other than MicrosoftAccess takes the ADO path; within that
                    // path only MySQL can use multi-row statements.
                    if (!CV_schedules_DAO(fromTable, _listItem))
                        return false;
                }   // if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                else
                {
                    if (!CV_schedules_ADO(fromTable))
                        return false;
                }   // if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)...ELSE
            }

            return true;
        }

        /// <summary>
        /// Builds INSERT statements for schedules with the same batching rules as the other ADO
        /// writers in this class. Rows are joined while the target is MySQL, multi-insert is on and
        /// the text is within SQL_MAX_PACKET; otherwise they are sent one at a time.
        /// </summary>
        private bool CV_schedules_ADO(DataTable dtFrom)
        {
            StringBuilder sbFields = new StringBuilder();

            StringBuilder sbSql = new StringBuilder();
            // note is quoted with backticks in the column list; the other columns are not.
            string query_base = "INSERT INTO schedules (ocode, start_date, start_time, subject, `note`, hidden, cycle, charge_code, type, data_created) VALUES (";
            sbSql.Append(query_base);

            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                sbFields.Clear();

                DataRow row = dtFrom.Rows[i];

                m_toDB.InsertAppendN(sbFields, row["ocode"]);
                m_toDB.InsertAppendD(sbFields, row["sdate"]);
                m_toDB.InsertAppendA(sbFields, row["stime"]);
                // Every converted schedule gets the same fixed subject text; no subject value is
                // read from the source row.
                m_toDB.InsertAppendA(sbFields, "제목없음");
                m_toDB.InsertAppendA(sbFields, row["note"]);
                m_toDB.InsertAppendN(sbFields, row["hidden"]);
                // cyclic is narrowed to a signed byte before being stored as cycle; a value
                // outside -128..127 makes Convert.ToSByte throw OverflowException.
                m_toDB.InsertAppendN(sbFields, Convert.ToSByte(row["cyclic"]));
                m_toDB.InsertAppendN(sbFields, GetEmployeeCode(row["charge"]));
                m_toDB.InsertAppendA(sbFields, row["gubun"]);
                // Only data_created is filled; this column list has no creator or updater columns.
                m_toDB.InsertAppendN(sbFields, "NOW()");

                sbFields.Append(")");

                if (m_toDB.DataBaseKind == Database.DbTypes.MySQL &&
                    sbSql.Length <= SQL_MAX_PACKET && m_useMultiInsert)
                {
                    if (i > 0)
                    {
                        sbSql.Append(", (");
                    }
                }
                else
                {
                    // Single Insert
                    if (sbSql.ToString() != query_base)
                    {
                        if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                            return false; // error!
                        sbSql.Clear(); sbSql.Append(query_base);
                    }
                }

                sbSql.Append(sbFields.ToString());

                Progress1.Increment(1);
            }   //  for (int i = 0; i < dtFrom.Rows.Count; i++)


            if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                return false; // error!

            return true;
        }

        /// <summary>
        /// DAO counterpart of CV_schedules_ADO; it writes the same columns and the same fixed
        /// subject to the Access table named by _listItem.ToTableName.
        /// </summary>
        private bool CV_schedules_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            daoWorkBegin();

            DataRow row;
            Microsoft.Office.Interop.Access.Dao.Recordset r = m_toDao.OpenRecordset(_listItem.ToTableName);
            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                row = dtFrom.Rows[i];

                r.AddNew();
                r.Fields["ocode"].Value = Convert.ToInt32(row["ocode"]);
                r.Fields["start_date"].Value = row["sdate"];
                r.Fields["start_time"].Value = row["stime"];
                r.Fields["subject"].Value = "제목없음";
                r.Fields["note"].Value = row["note"];
                r.Fields["hidden"].Value = row["hidden"];
                // Applies the same narrowing as the ADO writer, so both target kinds receive
                // identical cycle values.
                r.Fields["cycle"].Value = Convert.ToSByte(row["cyclic"]);
                r.Fields["charge_code"].Value = GetEmployeeCode(row["charge"]);
                r.Fields["type"].Value = row["gubun"];
                r.Fields["data_created"].Value = DateTime.Now;

                r.Update();

                Progress1.Increment(1);
            }   //  for (int i = 0; i < dtFrom.Rows.Count; i++)

            r.Close();
            daoWorkFinish();

            return true;
        }

        /// <summary>
        /// Converts the cashbook account list. Ready gets the filter "`section` &lt;&gt; 2" and the
        /// key "code". The source SELECT below applies its own filter, which drops the two
        /// carry-forward account names, and orders the rows by code.
        /// </summary>
        private bool CV_cashbook_accounts(TableListItem _listItem)
        {
            if (!Ready(_listItem, "`section` <> 2", "code"))
                return false;

            if (_listItem.FromDataCount == 0)
                return true;

            // FromDB Data 가져오기
            using (DataTable fromTable = m_fromDB.GetDataTable(
                    "SELECT * FROM " + _listItem.FromTableName + " WHERE `name` <> '전기이월(입출전표)' AND `name` <> '전기이월' ORDER BY code"
                    , true
                    )
                )
            {
                // An empty result after the name exclusions counts as success.
                if (fromTable.Rows.Count == 0)
                    return true;

                // 데이터베이스 종류에 따라 다른 방식으로 INSERT 작업 수행
                if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                {
                    if (!CV_cashbook_accounts_DAO(fromTable, _listItem))
                        return false;
                }   // if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                else
                {
                    if (!CV_cashbook_accounts_ADO(fromTable))
                        return false;
                }   // if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)...ELSE
            }

            return true;
        }

        /// <summary>
        /// Writes name, section, profits_yn and a server-side creation time for each account row,
        /// using the shared batching rules; the source code column is not written.
        /// </summary>
        private bool CV_cashbook_accounts_ADO(DataTable dtFrom)
        {
            StringBuilder sbFields = new StringBuilder();

            StringBuilder sbSql = new StringBuilder();
            string query_base = "INSERT INTO cashbook_accounts (name, `section`, profits_yn, data_created) VALUES (";
            sbSql.Append(query_base);

            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                sbFields.Clear();

                DataRow row = dtFrom.Rows[i];

                m_toDB.InsertAppendA(sbFields, row["name"]);
                m_toDB.InsertAppendN(sbFields, row["section"]);
                m_toDB.InsertAppendN(sbFields, row["profits_yn"]);
                m_toDB.InsertAppendN(sbFields, "NOW()");

                sbFields.Append(")");

                if (m_toDB.DataBaseKind == Database.DbTypes.MySQL &&
                    sbSql.Length <= SQL_MAX_PACKET && m_useMultiInsert)
                {
                    if (i > 0)
                    {
                        sbSql.Append(", (");
                    }
                }
                else
                {
                    // Single Insert
                    if (sbSql.ToString() != query_base)
                    {
                        if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                            return false; // error!
                        sbSql.Clear(); sbSql.Append(query_base);
                    }
                }

                sbSql.Append(sbFields.ToString());

                Progress1.Increment(1);
            }   //  for (int i = 0; i < dtFrom.Rows.Count; i++)


            if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                return false; // error!

            return true;
        }

        private bool CV_cashbook_accounts_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            daoWorkBegin();

            DataRow row;
            Microsoft.Office.Interop.Access.Dao.Recordset r = m_toDao.OpenRecordset(_listItem.ToTableName);
            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                row = dtFrom.Rows[i];

                r.AddNew();
                r.Fields["name"].Value = row["name"];
                // section is sent to Access as a signed byte, while the ADO writer passes the raw
                // value.
                r.Fields["section"].Value =  Convert.ToSByte(row["section"]);
                r.Fields["profits_yn"].Value = row["profits_yn"];
                r.Fields["data_created"].Value = DateTime.Now;

                r.Update();

                Progress1.Increment(1);
            }   //  for (int i = 0; i < dtFrom.Rows.Count; i++)

            r.Close();
            daoWorkFinish();

            return true;
        }

        /// <summary>
        /// Converts cashbook entries ordered by code. The writers for this table do more than copy:
        /// they remap ctype and subcode, turn zero amounts into nulls and look up the account code
        /// by name.
        /// </summary>
        private bool CV_cashbook(TableListItem _listItem)
        {
            if (!Ready(_listItem, string.Empty, "code"))
                return false;

            if (_listItem.FromDataCount == 0)
                return true;

            // FromDB Data 가져오기
            using (DataTable fromTable = m_fromDB.GetDataTable(
                    "SELECT * FROM " + _listItem.FromTableName + " ORDER BY code"
                    , true
                    )
                )
            {
                if (fromTable.Rows.Count == 0)
                    return true;

                // 데이터베이스 종류에 따라 다른 방식으로 INSERT 작업 수행
                if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                {
                    if (!CV_cashbook_DAO(fromTable, _listItem))
                        return false;
                }   // if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                else
                {
                    if (!CV_cashbook_ADO(fromTable))
                        return false;
                }   // if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)...ELSE
            }

            return true;
        }

        /// <summary>
        /// Builds the cashbook INSERT statements. For each row it first derives iType, toSubcode,
        /// income, outlay and acntcode, then appends them with the copied columns in query_base
        /// order, and it batches like the other ADO writers.
        /// </summary>
        private bool CV_cashbook_ADO(DataTable dtFrom)
        {
            StringBuilder sbFields = new StringBuilder();

            StringBuilder sbSql = new StringBuilder();
            string query_base = "INSERT INTO cashbook (ocode, sdate, ctype, subcode, acntcode, detail, income, outlay, uname, cname, transfer, profit_yn, input1_type, data_created, data_creator, data_updater) VALUES (";
            sbSql.Append(query_base);


            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                sbFields.Clear();

                DataRow row = dtFrom.Rows[i];

                // The source subcode is the default target subcode; the switch below may replace
                // it.
                int toSubcode = Convert.ToInt32(row["subcode"]);
                sbyte iType = Convert.ToSByte(row["ctype"]);
                // Maps source ctype to target ctype. 1 becomes 0 with subcode forced to 0; 2 stays
                // 2 and keeps its subcode; 3 becomes 1 with subcode translated as a card code; any
                // other value becomes 0 and keeps its subcode. For example, ctype 3 with subcode
                // 15 stores ctype 1 and whatever GetCardCode(15, Deposit) returns, or 0 when that
                // is null.
                switch (iType)
                {
                    case 1:
                        iType = 0;
                        toSubcode = 0; // '현금' 타입은 ctypes가 의미있음
                        break;
                    case 2:
                        iType = 2;
                        break;
                    case 3:
                        iType = 1;
                        // GetValueOrDefault turns a missing card match into subcode 0 instead of a
                        // null.
                        toSubcode = GetCardCode(toSubcode, (sbyte)CardAcctGubun.Deposit).GetValueOrDefault();
                        break;
                    default: // 통장
                        iType = 0;
                        break;
                }

                // A zero amount is stored as null, so an entry with only an outlay leaves income
                // empty, and vice versa. For example, income 5000 with outlay 0 gives income 5000
                // and outlay null.
                double? income = Convert.ToDouble(row["income"]);
                if (income == 0)
                    income = null;
                double? outlay = Convert.ToDouble(row["outlay"]);
                if (outlay == 0)
                    outlay = null;

                // inout is 1 whenever outlay is non-zero and 0 otherwise, including when both
                // amounts are zero; it picks the direction passed to GetAcntCodeByName. For
                // example, income 0 with outlay 300 gives inout 1.
                sbyte inout;
                if (outlay == null)
                {
                    inout = 0;
                }
                else
                {
                    inout = 1;
                }
                // The account is looked up by source name and direction; the account converter in
                // this class inserts names without copying source codes.
                int acntcode = GetAcntCodeByName(row["acntname"], inout);

                m_toDB.InsertAppendN(sbFields, row["ocode"]);
                m_toDB.InsertAppendD(sbFields, row["sdate"]);
                // The remapped iType and toSubcode are written here, not the source ctype and
                // subcode.
                m_toDB.InsertAppendN(sbFields, iType);
                m_toDB.InsertAppendN(sbFields, toSubcode);
                m_toDB.InsertAppendN(sbFields, acntcode);
                m_toDB.InsertAppendA(sbFields, row["detail"]);
                m_toDB.InsertAppendN(sbFields, income);
                m_toDB.InsertAppendN(sbFields, outlay);
                m_toDB.InsertAppendA(sbFields, row["uname"]);
                m_toDB.InsertAppendA(sbFields, row["cname"]);
                // transfer is passed as-is here, whereas the DAO writer converts it to Boolean.
                m_toDB.InsertAppendN(sbFields, row["transfer"]);
                m_toDB.InsertAppendN(sbFields, row["profit_yn"]);
                m_toDB.InsertAppendN(sbFields, row["input1_type"]);
                m_toDB.InsertAppendN(sbFields, "NOW()");
                m_toDB.InsertAppendN(sbFields, GetEmployeeCode(row["regucode"]));
                m_toDB.InsertAppendN(sbFields, GetEmployeeCode(row["regucode"]));

                sbFields.Append(")");

                if (m_toDB.DataBaseKind == Database.DbTypes.MySQL &&
                    sbSql.Length <= SQL_MAX_PACKET && m_useMultiInsert)
                {
                    if (i > 0)
                    {
                        sbSql.Append(", (");
                    }
                }
                else
                {
                    // Single Insert
                    if (sbSql.ToString() != query_base)
                    {
                        if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                            return false; // error!
                        sbSql.Clear(); sbSql.Append(query_base);
                    }
                }

                sbSql.Append(sbFields.ToString());

                Progress1.Increment(1);
            }   //  for (int i = 0; i < dtFrom.Rows.Count; i++)


            // Sends the last pending statement; the caller has already returned if the table is
            // empty.
            if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                return false; // error!

            return true;
        }

        /// <summary>
        /// DAO counterpart of CV_cashbook_ADO. It repeats the same ctype, subcode, amount and
        /// account derivations before filling the recordset, so any change to the mapping has to be
        /// made in both writers.
        /// </summary>
        private bool CV_cashbook_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            daoWorkBegin();

            DataRow row;
            Microsoft.Office.Interop.Access.Dao.Recordset r = m_toDao.OpenRecordset(_listItem.ToTableName);
            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                row = dtFrom.Rows[i];

                int toSubcode = Convert.ToInt32(row["subcode"]);
                sbyte iType = Convert.ToSByte(row["ctype"]);
                switch (iType)
                {
                    case 1:
                        iType = 0;
                        toSubcode = 0; // '현금' 타입은 ctypes가 의미있음
                        break;
                    case 2:
                        iType = 2;
                        break;
                    case 3:
                        iType = 1;
                        toSubcode = GetCardCode(toSubcode, (sbyte)CardAcctGubun.Deposit).GetValueOrDefault();
                        break;
                    default: // 통장
                        iType = 0;
                        break;
                }

                // Applies the same zero-to-null rule as the ADO writer.
                double? income = Convert.ToDouble(row["income"]);
                if (income == 0)
                    income = null;
                double? outlay = Convert.ToDouble(row["outlay"]);
                if (outlay == 0)
                    outlay = null;

                sbyte inout;
                if (outlay == null)
                {
                    inout = 0;
                }
                else
                {
                    inout = 1;
                }
                int acntcode = GetAcntCodeByName(row["acntname"], inout);

                r.AddNew();

                r.Fields["ocode"].Value = Convert.ToInt32(row["ocode"]);
                r.Fields["sdate"].Value = row["sdate"];
                r.Fields["ctype"].Value = iType;
                r.Fields["subcode"].Value = toSubcode;
                r.Fields["acntcode"].Value = acntcode;
                r.Fields["detail"].Value = row["detail"];
                r.Fields["income"].Value = income;
                r.Fields["outlay"].Value = outlay;
                r.Fields["uname"].Value = row["uname"];
                r.Fields["cname"].Value = row["cname"];
                // Access receives transfer as a Boolean, so any non-zero source value becomes
                // true.
                r.Fields["transfer"].Value = Convert.ToBoolean(row["transfer"]);
                r.Fields["profit_yn"].Value = row["profit_yn"];
                r.Fields["input1_type"].Value = row["input1_type"];
                r.Fields["data_created"].Value = DateTime.Now;
                r.Fields["data_creator"].Value = GetEmployeeCode(row["regucode"]);
                r.Fields["data_updater"].Value = GetEmployeeCode(row["regucode"]);

                r.Update();

                Progress1.Increment(1);
            }   //  for (int i = 0; i < dtFrom.Rows.Count; i++)

            r.Close();
            daoWorkFinish();

            return true;
        }

        /// <summary>
        /// Converts ocustlink rows, passing no filter and an empty key to Ready. The source SELECT
        /// has no ORDER BY, so rows are written in whatever order the source returns them.
        /// </summary>
        private bool CV_ocustlink(TableListItem _listItem)
        {
            if (!Ready(_listItem, string.Empty, string.Empty))
                return false;

            if (_listItem.FromDataCount == 0)
                return true;

            // FromDB Data 가져오기
            using (DataTable fromTable = m_fromDB.GetDataTable(
                    "SELECT * FROM " + _listItem.FromTableName
                    , true
                    )
                )
            {
                if (fromTable.Rows.Count == 0)
                    return true;

                // 데이터베이스 종류에 따라 다른 방식으로 INSERT 작업 수행
                if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                {
                    if (!CV_ocustlink_DAO(fromTable, _listItem))
                        return false;
                }   // if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                else
                {
                    if (!CV_ocustlink_ADO(fromTable))
                        return false;
                }   // if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)...ELSE
            }

            return true;
        }

        /// <summary>
        /// Writes ocode_from, ocode_to, the remapped customer code and a server-side creation time
        /// for each row, using the shared batching rules.
        /// </summary>
        private bool CV_ocustlink_ADO(DataTable dtFrom)
        {
            StringBuilder sbFields = new StringBuilder();

            StringBuilder sbSql = new StringBuilder();
            string query_base = "INSERT INTO ocustlink (ocode_from, ocode_to, ccode, data_created) VALUES (";
            sbSql.Append(query_base);

            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                sbFields.Clear();

                DataRow row = dtFrom.Rows[i];

                m_toDB.InsertAppendN(sbFields, row["ocode_from"]);
                m_toDB.InsertAppendN(sbFields, row["ocode_to"]);
                // ccode is translated through GetCustomerCode, while the two ocode columns are
                // copied unchanged.
                m_toDB.InsertAppendN(sbFields, GetCustomerCode(row["ccode"]));
                m_toDB.InsertAppendN(sbFields, "NOW()");

                sbFields.Append(")");

                if (m_toDB.DataBaseKind == Database.DbTypes.MySQL &&
                    sbSql.Length <= SQL_MAX_PACKET && m_useMultiInsert)
                {
                    if (i > 0)
                    {
                        sbSql.Append(", (");
                    }
                }
                else
                {
                    // Single Insert
                    if (sbSql.ToString() != query_base)
                    {
                        if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                            return false; // error!
                        sbSql.Clear(); sbSql.Append(query_base);
                    }
                }

                sbSql.Append(sbFields.ToString());

                Progress1.Increment(1);
            }   //  for (int i = 0; i < dtFrom.Rows.Count; i++)


            if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                return false; // error!

            return true;
        }

        /// <summary>
        /// DAO counterpart of CV_ocustlink_ADO; the ocode columns are converted to Int32 before
        /// assignment.
        /// </summary>
        private bool CV_ocustlink_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            daoWorkBegin();

            DataRow row;
            Microsoft.Office.Interop.Access.Dao.Recordset r = m_toDao.OpenRecordset(_listItem.ToTableName);
            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                row = dtFrom.Rows[i];

                r.AddNew();
                r.Fields["ocode_from"].Value = Convert.ToInt32(row["ocode_from"]);
                r.Fields["ocode_to"].Value = Convert.ToInt32(row["ocode_to"]);
                r.Fields["ccode"].Value = GetCustomerCode(row["ccode"]);
                r.Fields["data_created"].Value = DateTime.Now;

                r.Update();

                Progress1.Increment(1);
            }   //  for (int i = 0; i < dtFrom.Rows.Count; i++)

            r.Close();
            daoWorkFinish();

            return true;
        }

        // [환경설정]
        private bool CV_options()
        {
            // Copies selected settings into the target options table and then writes fixed values.
            // Unlike the table converters, it uses neither Ready nor Progress1.
            m_frmMain.AddLog("options(환경설정) 전환중...");

            // Only these four source settings are read; anything not listed is left out of the
            // target.
            string fromFilter = @"SELECT optname, optvalue FROM options WHERE optname IN ('수량소수점수', '단가소수점수', '금액소수점수', '다중단가계산기준')";

            using (DataTable fromTable = m_fromDB.GetDataTable(fromFilter, true))
            {
                if (fromTable != null && fromTable.Rows.Count > 0)
                {
                    // Making optname the primary key lets CV_options_sub find each setting with
                    // Rows.Find, which throws when the table has no primary key.
                    fromTable.PrimaryKey = new DataColumn[] { fromTable.Columns["optname"] };

                    // Each call copies a setting only when it exists and differs from "0"; a
                    // source value of "0" leaves the target as it is.
                    if (!CV_options_sub(fromTable, "수량소수점수", "0"))
                        return false;
                    if (!CV_options_sub(fromTable, "단가소수점수", "0"))
                        return false;
                    if (!CV_options_sub(fromTable, "금액소수점수", "0"))
                        return false;
                    // This setting is read under one name and written under the name given as the
                    // fourth argument.
                    if (!CV_options_sub(fromTable, "다중단가계산기준", "0", "다중단가계산기준Sale"))
                        return false;
                }   //  if (fromTable != null && fromTable.Rows.Count > 0)
            }

            // This is written regardless of the source data: the target option is set to "1",
            // updating the row if it exists and inserting it otherwise.
            if (!CV_options_sub("기본매출방식", "1"))
                return false;

            {   // '매출전표등록방식'은 재실행시 user_config table 에 데이터가 중복 insert되는 것을 방지
                // The DELETE's result is not checked, so finding no matching rows is not an error.
                m_toDB.ExecuteNonQuery("DELETE FROM `user_config` WHERE `menu_name`='AppConfig' AND `config_key`='매출전표등록방식'");
            }

            // A second source read, for the add-on settings, again keyed by optname for Rows.Find.
            fromFilter = @"SELECT optname, optvalue FROM options WHERE optname IN ('세트관리', '포인트관리')";

            using (DataTable fromTable = m_fromDB.GetDataTable(fromFilter, true))
            {
                if (fromTable != null && fromTable.Rows.Count > 0)
                {
                    fromTable.PrimaryKey = new DataColumn[] { fromTable.Columns["optname"] };

                    // Each add-on is written only when the source value equals the given fixed
                    // string; the target then gets its own fixed value under an "addon_" key. Any
                    // other source value leaves the target untouched.
                    if (!CV_options_addon(fromTable, "세트관리", "2852", "addon_세트관리", "652852"))
                        return false;
                    if (!CV_options_addon(fromTable, "포인트관리", "2973", "addon_포인트관리", "931745"))
                        return false;
                }   //  if (fromTable != null && fromTable.Rows.Count > 0)
            }

            // Reaching here means every write above succeeded or was skipped because its source
            // setting was absent.
            return true;
        }

        /// <summary>
        /// Copies one source setting, found by _j2key in _fromTable, into the target options table
        /// under _j3key, or under _j2key when _j3key is empty. _fromTable must have optname as its
        /// primary key. A missing row, or a value equal to _default, returns true without writing.
        /// </summary>
        private bool CV_options_sub(DataTable _fromTable, string _j2key, string _default, string _j3key = "")
        {
            DataRow row = _fromTable.Rows.Find(_j2key);
            // The comparison uses the string form of optvalue, so the default must be given as
            // text, such as "0".
            if (row == null || row["optvalue"].ToString() == _default)
                return true;

            if (_j3key == string.Empty)
                _j3key = _j2key;

            // Upsert by lookup: an existing optname row is updated and otherwise a new row is
            // inserted. The key text is placed inside quotes in the condition.
            if (m_toDB.IsExistRow("options", "optname = '" + _j3key + "'"))
            {
                StringBuilder sbUpdate = new StringBuilder();
                string query = "UPDATE options SET ";

                // UpdateAppendA receives the source row and the column name, so the value written
                // is the source optvalue.
                m_toDB.UpdateAppendA(sbUpdate, row, "optvalue");
                sbUpdate.AppendFormat(" WHERE optname='{0}'", _j3key);
                query += sbUpdate.ToString();

                // Only a negative result counts as failure here, so an UPDATE reporting zero
                // affected rows still succeeds; the bulk inserts above treat zero as failure.
                if (m_toDB.ExecuteNonQuery(query) < 0)
                    return false;
            }
            else
            {
                StringBuilder sbSql = new StringBuilder();

                string query = "INSERT INTO options (optname, optvalue) VALUES (";

                m_toDB.InsertAppendA(sbSql, _j3key);
                m_toDB.InsertAppendA(sbSql, row["optvalue"]);
                sbSql.Append(")");
                query += sbSql.ToString();

                if (m_toDB.ExecuteNonQuery(query) < 0)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Works like CV_options_sub, except that the source value is only a trigger. When setting
        /// _j2key equals _j2value, the fixed _j3value is written under _j3key; any other value, or
        /// an absent row, returns true without writing.
        /// </summary>
        private bool CV_options_addon(DataTable _fromTable, string _j2key, string _j2value, string _j3key, string _j3value)
        {
            DataRow row = _fromTable.Rows.Find(_j2key);
            if (row == null || row["optvalue"].ToString() != _j2value)
                return true;

            if (_j3key == string.Empty)
                _j3key = _j2key;

            if (m_toDB.IsExistRow("options", "optname = '" + _j3key + "'"))
            {
                StringBuilder sbUpdate = new StringBuilder();
                string query = "UPDATE options SET ";

                // The value written is _j3value, not the source optvalue.
                m_toDB.UpdateAppendA(sbUpdate, "optvalue", _j3value);
                sbUpdate.AppendFormat(" WHERE optname='{0}'", _j3key);
                query += sbUpdate.ToString();

                if (m_toDB.ExecuteNonQuery(query) < 0)
                    return false;
            }
            else
            {
                StringBuilder sbSql = new StringBuilder();

                string query = "INSERT INTO options (optname, optvalue) VALUES (";

                m_toDB.InsertAppendA(sbSql, _j3key);
                m_toDB.InsertAppendA(sbSql, _j3value);
                sbSql.Append(")");
                query += sbSql.ToString();

                if (m_toDB.ExecuteNonQuery(query) < 0)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Unconditionally upserts one option: it updates optname _key to _value if that row exists
        /// and inserts it otherwise. Only a negative result from ExecuteNonQuery counts as failure.
        /// </summary>
        private bool CV_options_sub(string _key, string _value)
        {
            if (m_toDB.IsExistRow("options", "optname = '" + _key + "'"))
            {
                StringBuilder sbUpdate = new StringBuilder();
                string query = "UPDATE options SET ";

                m_toDB.UpdateAppendA(sbUpdate, "optvalue", _value);
                sbUpdate.AppendFormat(" WHERE optname='{0}'", _key);
                query += sbUpdate.ToString();

                if (m_toDB.ExecuteNonQuery(query) < 0)
                    return false;
            }
            else
            {
                StringBuilder sbSql = new StringBuilder();

                string query = "INSERT INTO options (optname, optvalue) VALUES (";

                m_toDB.InsertAppendA(sbSql, _key);
                m_toDB.InsertAppendA(sbSql, _value);
                sbSql.Append(")");
                query += sbSql.ToString();

                if (m_toDB.ExecuteNonQuery(query) < 0)
                    return false;
            }

            return true;
        }

        // [AS접수/의뢰]
        private bool CV_aslist_m(TableListItem _listItem)
        {
            // '상세' 테이블 비우기
            TruncateForce("aslist_d");
            // '원본' 테이블 로딩
            if (!Ready(_listItem, string.Empty, "midx"))
                return false;

            // Returns before any month query when the source has no rows; the detail table has
            // already been emptied by this point.
            if (_listItem.FromDataCount == 0)
                return true;

            // tables.cs: Convert()에서 wrkTable 카운트 2배로 처리하므로, (Tables.Max * 2)까지 계산해줘야 함.
            Progress1.Maximum = _listItem.FromDataCount * 2;
            // Shared counter passed by reference to every DAO or ADO call below, so each month's
            // call starts from the value the previous month's call left behind. It is set to 0
            // only here.
            int zalvozo2midx = 0;

            // FromDB(원본테이블)에 저장된 '당월' 목록을 가져온 다음
            using (DataTable dtMonths = m_fromDB.GetDataTable("SELECT DISTINCT LEFT(dealdate, 7) AS yyyy_mm FROM " + _listItem.FromTableName + " ORDER BY LEFT(dealdate, 7)", true))
            {
                // An empty month list counts as success.
                if (dtMonths.Rows.Count == 0)
                    return true;

                // RowFilter 방식으로 가져오는 방식은 느림...
                foreach (DataRow rowMonth in dtMonths.Rows)
                {
                    // Each pass reads one month, from day 01 of the yyyy-mm value up to the bound
                    // returned by LastDay, ordered by dealdate and then code. The month text comes
                    // from the DISTINCT query above, so every month present in the source is
                    // visited in ascending order.
                    using (DataTable fromTable = m_fromDB.GetDataTable(string.Format(
                            @"SELECT s.* FROM " + _listItem.FromTableName + " AS s WHERE s.dealdate BETWEEN '{0}-01' AND '{1}' ORDER BY s.dealdate, s.code"
                            , rowMonth[0]   // yyyy-mm
                            , LastDay(rowMonth[0])), true)
                        )
                    {
                        // A month with no rows is skipped, and the remaining months still run.
                        if (fromTable.Rows.Count == 0)
                            continue;

                        // 데이터베이스 종류에 따라 다른 방식으로 INSERT 작업 수행
                        if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                        {
                            // A failed month stops the whole conversion at once; months already
                            // written stay in the target.
                            if (!CV_aslist_m_DAO(fromTable, _listItem, ref zalvozo2midx))
                                return false;
                        }   // if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                        else
                        {
                            if (!CV_aslist_m_ADO(fromTable, ref zalvozo2midx))
                                return false;
                        }   // if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)...ELSE
                    }
                }   // foreach (DataRow rowMonth in dtMonths.Rows)
            }

            return true;
        }

    }
}
