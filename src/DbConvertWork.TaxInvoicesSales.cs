/*
 * Copies tax invoice headers and lines, sale records and set-product component lines from a source
 * database into the target database. When the target is Microsoft Access the rows are written
 * through DAO recordsets; on other targets they are sent as batched SQL INSERT text. Entry methods
 * such as CV_sale_tax_d, CV_sale_m, CV_sale_d_set and CV_buy_m empty or prepare the target with
 * TruncateForce and Ready, read the source through m_fromDB, and hand a DataTable to the matching
 * _DAO or _ADO writer. Tax invoice rows carry a part value that sends 1 to the sale tables and 0
 * to the buy tables. Sale records are read one month at a time, and a master counter passed by
 * reference links each detail line to its master row across months.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using MjLibWinform;
using Microsoft.Office.Interop.Access.Dao;

namespace ValtaVex
{
    partial class DbConvertWork
    {
        #region 세금계산서 매출/매입(1/0)

        /// <summary>
        /// Writes invoice header rows through DAO. Rows with part 1 go to the table named by
        /// _listItem.ToTableName and rows with part 0 go to buy_tax_m, each set sorted by code.
        /// daoWorkBegin and daoWorkFinish bracket both loops and no return sits between them. The
        /// method always reports true, so a failed conversion or DAO call shows up only as an
        /// exception.
        /// </summary>
        private bool CV_sale_tax_m_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            /*
             * CREATE TABLE `sale_tax_m` (
                `midx`	INTEGER	PRIMARY KEY AUTOINCREMENT NOT NULL,
                `ocode`	INTEGER NOT NULL,				     // 사업장코드
                `taxsn`	INTEGER default 0 not null,				     // 봉사료
                `bookno1` INTEGER default 0 not null,   권취호
                `bookno2` INTEGER default 0 not null,   일련번호
                `immd_yn`	CHAR(1) NOT NULL,			     // 즉시발행
                `tax_type`	CHAR(1)	NOT NULL DEFAULT '1',		 // 과세구분 : 1:과세,2:영세,3:면세
                `ccode`	INTEGER NOT NULL,				     // 거래선코드
                `writedate`	TEXT NOT NULL,				     // 발행일
                `blank`	INTEGER	NOT NULL DEFAULT 0,		     // 공급대가
                `remarks`	TEXT NULL,					     // 비고
                `recved_yn`     CHAR(1) NOT NULL DEFAULT '0',		     // 실제 수금여부
                `card_yn`	CHAR(1) NOT NULL DEFAULT '0',		     // 카드결재
                `etax_appv_no`	TEXT NULL,					     // 승인번호
                `etax_srvc_no`	TEXT NULL,					     // 국세청접속코드
                `data_created`	TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP, // 등록일시
                `j2_code`	INTEGER NULL				     // 오파스2 구 코드
            )
             */
            daoWorkBegin();

            // One row variable is reused by both the sale loop and the buy loop.
            DataRow row;

            // from new_shop_3d.taxlist_m to access.sale_tax_m
            DataRow[] rows1 = dtFrom.Select("`part` = 1", "code");
            // Select returns an empty array when no sale invoices exist, and in that case no
            // recordset is opened at all.
            if (rows1.Length > 0)
            {
                // The sale header target comes from _listItem, while the buy target further down
                // is fixed by name.
                Recordset recordset1 = m_toDao.OpenRecordset(_listItem.ToTableName);
                for (int i = 0; i < rows1.Length; i++)
                {
                    row = rows1[i];

                    // AddNew starts a pending record and the Fields assignments fill it. Only the
                    // Update call at the end of the loop body commits it.
                    recordset1.AddNew();
                    // Convert.ToInt32 needs a numeric value or a parsable string in ocode, taxsn,
                    // bookno and issueno; a DBNull throws InvalidCastException.
                    recordset1.Fields["ocode"].Value = Convert.ToInt32(row["ocode"]);
                    recordset1.Fields["taxsn"].Value = Convert.ToInt32(row["taxsn"]);
                    // The source's bookno and issueno become bookno1 and bookno2 respectively.
                    recordset1.Fields["bookno1"].Value = Convert.ToInt32(row["bookno"]);
                    recordset1.Fields["bookno2"].Value = Convert.ToInt32(row["issueno"]);
                    recordset1.Fields["immd_yn"].Value = row["immd"];
                    recordset1.Fields["tax_type"].Value = row["taxtype"];
                    // The customer code is translated through GetCustomerCode instead of being
                    // copied.
                    recordset1.Fields["ccode"].Value = GetCustomerCode(row["ccode"]);
                    // The same issuedate value fills both writedate and issue_dttime.
                    recordset1.Fields["writedate"].Value = row["issuedate"];
                    recordset1.Fields["issue_dttime"].Value = row["issuedate"];
                    // Convert.ToSByte only accepts values from -128 to 127. A larger blank or
                    // iscard value throws OverflowException and aborts the loop.
                    recordset1.Fields["blank"].Value = Convert.ToSByte(row["blank"]);
                    recordset1.Fields["remarks"].Value = row["bigo"];
                    // Convert.ToBoolean maps any nonzero number to true and zero to false. A
                    // string must read True or False, ignoring case, or FormatException is thrown.
                    recordset1.Fields["recved_yn"].Value = Convert.ToBoolean(row["recved"]);
                    recordset1.Fields["card_yn"].Value = Convert.ToSByte(row["iscard"]);
                    // The single etaxpubcode column supplies both etax_appv_no and etax_srvc_no.
                    recordset1.Fields["etax_appv_no"].Value = row["etaxpubcode"];
                    recordset1.Fields["etax_srvc_no"].Value = row["etaxpubcode"];
                    recordset1.Fields["cng_reason"].Value = row["cng_reason"];
                    // The source code is kept in j2_code. The line writers pass that same source
                    // code to GetTaxMidxSale and GetTaxMidxBuy.
                    recordset1.Fields["j2_code"].Value = row["code"];
                    // data_created receives the time of the conversion, not any value from the
                    // source row.
                    recordset1.Fields["data_created"].Value = DateTime.Now;     // Updater(NewCode: updater -> data_updater) 의 원본 데이타가 없는 경우가 많아 2024.05.12에 수정
                    recordset1.Update();
                    Progress1.Increment(1);     // 진행율 보여주기 용도
                }
                // The sale recordset is closed before the buy set is opened.
                recordset1.Close();
            }

            // from new_shop_3d.taxlist_m to access.buy_tax_m
            DataRow[] rows2 = dtFrom.Select("`part` = 0", "code");
            // Purchase invoices set fewer fields than sales: taxsn, bookno1, bookno2, issue_dttime
            // and etax_srvc_no are left to the target defaults.
            if (rows2.Length > 0)
            {
                // buy_tax_m is named directly, so this part does not depend on
                // _listItem.ToTableName.
                Recordset recordset2 = m_toDao.OpenRecordset("buy_tax_m");
                for (int i = 0; i < rows2.Length; i++)
                {
                    row = rows2[i];

                    recordset2.AddNew();
                    recordset2.Fields["ocode"].Value = Convert.ToInt32(row["ocode"]);
                    recordset2.Fields["immd_yn"].Value = row["immd"];
                    recordset2.Fields["tax_type"].Value = row["taxtype"];
                    recordset2.Fields["ccode"].Value = GetCustomerCode(row["ccode"]);
                    recordset2.Fields["writedate"].Value = row["issuedate"];
                    recordset2.Fields["blank"].Value = Convert.ToSByte(row["blank"]);
                    recordset2.Fields["remarks"].Value = row["bigo"];
                    recordset2.Fields["recved_yn"].Value = Convert.ToBoolean(row["recved"]);
                    recordset2.Fields["card_yn"].Value = Convert.ToSByte(row["iscard"]);
                    recordset2.Fields["etax_appv_no"].Value = row["etaxpubcode"];
                    recordset2.Fields["cng_reason"].Value = row["cng_reason"];
                    recordset2.Fields["j2_code"].Value = row["code"];
                    recordset2.Fields["data_created"].Value = DateTime.Now;     // Updater(NewCode: updater -> data_updater) 의 원본 데이타가 없는 경우가 많아 2024.05.12에 수정
                    recordset2.Update();
                    Progress1.Increment(1);     // 진행율 보여주기 용도
                }
                recordset2.Close();
            }

            // Closes the DAO work opened at the top, once both the sale and the buy loop have
            // finished.
            daoWorkFinish();

            return true;
        }

        /// <summary>
        /// 1/0 = 매출/매입 세금계산서 상품별라인
        /// </summary>
        private bool CV_sale_tax_d(TableListItem _listItem)
        {
            // buy_tax_d is emptied first and unconditionally, even when the source later turns out
            // to have no rows. The buy lines written further down in this method go into that
            // table.
            TruncateForce("buy_tax_d");

            // FromDataCount is only consulted after Ready has succeeded.
            if (Ready(_listItem, string.Empty, string.Empty) == false) return false;

            if (_listItem.FromDataCount == 0) return true;  // 원본에서 건수가 0건

            // Joining with taxlist_m gives each line its master's part value, so the writers can
            // split sale lines from buy lines. The inner join drops lines whose code has no
            // taxlist_m row. The ORDER BY keeps the lines of one invoice together in seq order.
            using (DataTable dtFrom = m_fromDB.GetDataTable("SELECT d.*, m.part FROM " + _listItem.FromTableName + " AS d INNER JOIN taxlist_m AS m ON m.code = d.code ORDER BY d.code, d.seq", true))
            {
                // This count can be zero even when FromDataCount is not, because the join may have
                // removed every line.
                if (dtFrom.Rows.Count == 0) return true;  // 원본에서 건수가 0건
                // An Access target takes the DAO writer and every other target takes the SQL
                // writer. A false from either one is passed straight up.
                if ((m_toDB.DataBaseKind) == MjLibWinform.DB.Database.DbTypes.MicrosoftAccess)
                {
                    if (CV_sale_tax_d_DAO(dtFrom, _listItem) == false) return false;
                }
                else
                {
                    if (CV_sale_tax_d_ADO(dtFrom) == false) return false;
                }
            }

            return true;
        }

        /// <summary>
        /// SQL 쿼리를 사용하여 매출 매입 세금계산서 상품 목록라인을 등록하는 코드
        /// </summary>
        private bool CV_sale_tax_d_ADO(DataTable dtFrom)
        {
            // sbOne holds the value list of one row. sbAll accumulates the INSERT statement, which
            // may hold several value lists on MySQL.
            StringBuilder sbOne = new StringBuilder();
            StringBuilder sbAll = new StringBuilder();
            DataRow row;
            // prefix both starts each statement and marks a statement that holds no values yet.
            string prefix;

            // sale_tax_d 매출 세금계산서 상품라인
            DataRow[] rows1 = dtFrom.Select("`part` = 1", "code, seq");
            // Sale invoice lines, those with part 1, in code and seq order.
            if (rows1.Length > 0)
            {
                /*
                 * CREATE TABLE `sale_tax_d` (
                    `midx`	INTEGER	NOT NULL,			// 마스터 인덱스
                    `seq`	INTEGER	NOT NULL,			// 일련번호
                    `dealdate`	TEXT	NOT NULL,
                    `pname`	TEXT	NOT NULL,
                    `unit`	TEXT	NOT NULL,
                    `qty`	INTEGER NOT NULL DEFAULT 0,	// 수량
                    `price` INTEGER NOT NULL DEFAULT 0,	// 단가
                    `sup_amt` INTEGER NOT NULL DEFAULT 0,	// 공급가액
                    `vat` INTEGER NOT NULL DEFAULT 0,	// 세액
                    `remarks` TEXT NULL,		// 비고
                    `data_created`	TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP, //등록일시
                    FOREIGN KEY(`midx`) REFERENCES `sale_tax_m`(`midx`) ON UPDATE CASCADE ON DELETE CASCADE	
                 * */
                sbAll.Clear();
                // The prefix ends with an opening parenthesis. The first value list follows it
                // directly, and each later one needs ", (" in front.
                prefix = "INSERT INTO sale_tax_d (midx, seq, dealdate, pname, unit, qty, price, sup_amt, vat, remarks, data_created) VALUES (";
                sbAll.Append(prefix);
                for (int i = 0; i < rows1.Length; i++)
                {
                    row = rows1[i];
                    sbOne.Clear();
                    // midx is looked up from the invoice code through GetTaxMidxSale, not copied
                    // from the source.
                    m_toDB.InsertAppendN(sbOne, GetTaxMidxSale(row["code"]));
                    m_toDB.InsertAppendN(sbOne, row["seq"]);
                    m_toDB.InsertAppendD(sbOne, row["dealdate"]);
                    m_toDB.InsertAppendA(sbOne, row["pname"]);
                    m_toDB.InsertAppendA(sbOne, row["unit"]);
                    // The source columns qnt, amount, tax and pbigo feed qty, sup_amt, vat and
                    // remarks.
                    m_toDB.InsertAppendN(sbOne, row["qnt"]);
                    m_toDB.InsertAppendN(sbOne, row["price"]);
                    m_toDB.InsertAppendN(sbOne, row["amount"]);
                    m_toDB.InsertAppendN(sbOne, row["tax"]);
                    m_toDB.InsertAppendA(sbOne, row["pbigo"]);
                    // NOW() goes in as text, so the target server fills in the timestamp when it
                    // runs the statement.
                    m_toDB.InsertAppendN(sbOne, "NOW()");
                    sbOne.Append(")");
                    // Outside MySQL, when multi-insert is off, or once sbAll is longer than
                    // SQL_MAX_PACKET, the pending statement is executed before this row is added.
                    // With three rows on a non-MySQL target: row 0 only fills the prefix, row 1
                    // sends row 0, row 2 sends row 1, and the execute after the loop sends row 2.
                    if (m_toDB.DataBaseKind != MjLibWinform.DB.Database.DbTypes.MySQL || sbAll.Length > SQL_MAX_PACKET || !m_useMultiInsert)
                    {
                        // The comparison with prefix skips the execute on the first row, when
                        // sbAll holds no value list yet.
                        if (sbAll.ToString() != prefix)
                        {
                            // A result of zero or less stops the conversion with false. Statements
                            // already executed stay in the target.
                            if (m_toDB.ExecuteNonQuery(sbAll.ToString()) <= 0) return false;
                            sbAll.Clear();
                            sbAll.Append(prefix);
                        }
                    }
                    else if (i > 0)
                    {
                        // This is reached only on the MySQL multi-insert path. Every row of this
                        // array is appended, so for i greater than 0 a value list is always
                        // already present and the separator is needed.
                        sbAll.Append(", (");
                    }
                    sbAll.Append(sbOne.ToString());
                    Progress1.Increment(1);     // 진행율 보여주기 용도
                }
                // 마지막에 실행된 쿼리들을 저장
                if (m_toDB.ExecuteNonQuery(sbAll.ToString()) <= 0) return false;
            }

            // buy_tax_d 매입 세금계산서 상품라인
            rows1 = dtFrom.Select("`part` = 0", "code, seq");
            // Buy invoice lines, those with part 0, use the same batching. Their midx comes from
            // GetTaxMidxBuy and they go into buy_tax_d.
            if (rows1.Length > 0)
            {
                /* 
                  CREATE TABLE `buy_tax_d` (
                    `midx`	INTEGER	NOT NULL,			// 마스터 인덱스
                    `seq`	INTEGER	NOT NULL,			// 일련번호
                    `dealdate`	TEXT	NOT NULL,
                    `pname`	TEXT	NOT NULL,
                    `unit`	TEXT	NOT NULL,
                    `qty`	INTEGER NOT NULL DEFAULT 0,	// 수량
                    `price` INTEGER NOT NULL DEFAULT 0,	// 단가
                    `sup_amt` INTEGER NOT NULL DEFAULT 0,	// 공급가액
                    `vat` INTEGER NOT NULL DEFAULT 0,	// 세액
                    `remarks` TEXT NULL,		// 비고
                    `data_created`	TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP, //등록일시
                    FOREIGN KEY(`midx`) REFERENCES `buy_tax_m`(`midx`) ON UPDATE CASCADE ON DELETE CASCADE
                */
                sbAll.Clear();
                // sbAll was cleared just above, so no leftover sale values can leak into the buy
                // statement.
                prefix = "INSERT INTO buy_tax_d (midx, seq, dealdate, pname, unit, qty, price, sup_amt, vat, remarks, data_created) VALUES (";
                sbAll.Append(prefix);
                for (int i = 0; i < rows1.Length; i++)
                {
                    row = rows1[i];
                    sbOne.Clear();
                    // The buy master index is resolved separately from the sale one, from the same
                    // source invoice code.
                    m_toDB.InsertAppendN(sbOne, GetTaxMidxBuy(row["code"]));
                    m_toDB.InsertAppendN(sbOne, row["seq"]);
                    m_toDB.InsertAppendD(sbOne, row["dealdate"]);
                    m_toDB.InsertAppendA(sbOne, row["pname"]);
                    m_toDB.InsertAppendA(sbOne, row["unit"]);
                    m_toDB.InsertAppendN(sbOne, row["qnt"]);
                    m_toDB.InsertAppendN(sbOne, row["price"]);
                    m_toDB.InsertAppendN(sbOne, row["amount"]);
                    m_toDB.InsertAppendN(sbOne, row["tax"]);
                    m_toDB.InsertAppendA(sbOne, row["pbigo"]);
                    m_toDB.InsertAppendN(sbOne, "NOW()");
                    sbOne.Append(")");
                    // Same flush rule as the sale lines: one row per statement unless MySQL
                    // multi-insert is active and sbAll is still under SQL_MAX_PACKET.
                    if (m_toDB.DataBaseKind != MjLibWinform.DB.Database.DbTypes.MySQL || sbAll.Length > SQL_MAX_PACKET || !m_useMultiInsert)
                    {
                        if (sbAll.ToString() != prefix)
                        {
                            if (m_toDB.ExecuteNonQuery(sbAll.ToString()) <= 0) return false;
                            sbAll.Clear();
                            sbAll.Append(prefix);
                        }
                    }
                    else if (i > 0)
                    {
                        sbAll.Append(", (");
                    }
                    sbAll.Append(sbOne.ToString());
                    Progress1.Increment(1);     // 진행율 보여주기 용도
                }
                // 마지막에 실행된 쿼리들을 저장
                if (m_toDB.ExecuteNonQuery(sbAll.ToString()) <= 0) return false;
            }

            return true;
        }

        /// <summary>
        /// 매출 매입 세금계산서 상품 목록라인
        /// </summary>
        private bool CV_sale_tax_d_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            // Opens the DAO work that daoWorkFinish closes after both loops.
            daoWorkBegin();

            DataRow row;

            // from new_shop_3d.taxlist_d to access.sale_tax_d
            // 매출 세금계산서 상품라인 sale_tax_d
            DataRow[] rows1 = dtFrom.Select("`part` = 1", "code, seq");
            if (rows1.Length > 0)
            {
                // The sale line target comes from _listItem, while buy lines go to a fixed table
                // name.
                Recordset recordset1 = m_toDao.OpenRecordset(_listItem.ToTableName);
                for (int i = 0; i < rows1.Length; i++)
                {
                    row = rows1[i];

                    recordset1.AddNew();
                    // The master index is resolved from the invoice code, the same code the header
                    // writer stored in j2_code.
                    recordset1.Fields["midx"].Value = GetTaxMidxSale(row["code"]);
                    recordset1.Fields["seq"].Value = Convert.ToInt32(row["seq"]);
                    // dealdate passes through GetDateEmptyToNull on this sale path before it is
                    // assigned.
                    recordset1.Fields["dealdate"].Value = GetDateEmptyToNull(row["dealdate"]);
                    recordset1.Fields["pname"].Value = row["pname"];
                    recordset1.Fields["unit"].Value = row["unit"];
                    recordset1.Fields["qty"].Value = row["qnt"];
                    recordset1.Fields["price"].Value = row["price"];
                    recordset1.Fields["sup_amt"].Value = row["amount"];
                    recordset1.Fields["vat"].Value = row["tax"];
                    recordset1.Fields["remarks"].Value = row["pbigo"];
                    // data_created always receives the current local time.
                    recordset1.Fields["data_created"].Value = DateTime.Now;  // 기존 프로그램에 사라진지 오레되어 무조건 Current_time으로 저장

                    recordset1.Update();
                    Progress1.Increment(1);     // 진행율 보여주기 용도
                }
                recordset1.Close();
            }

            // from new_shop_3d.taxlist_d to access.buy_tax_d
            // 매입 세금계산서 상품라인 buy_tax_d
            DataRow[] rows2 = dtFrom.Select("`part` = 0", "code, seq");
            if (rows2.Length > 0)
            {
                // Purchase lines go to buy_tax_d, the table that CV_sale_tax_d emptied at its
                // start.
                Recordset recordset2 = m_toDao.OpenRecordset("buy_tax_d");
                for (int i = 0; i < rows2.Length; i++)
                {
                    row = rows2[i];

                    recordset2.AddNew();
                    // Buy lines take their master index from GetTaxMidxBuy instead of
                    // GetTaxMidxSale.
                    recordset2.Fields["midx"].Value = GetTaxMidxBuy(row["code"]);
                    recordset2.Fields["seq"].Value = Convert.ToInt32(row["seq"]);
                    recordset2.Fields["dealdate"].Value = row["dealdate"];
                    recordset2.Fields["pname"].Value = row["pname"];
                    recordset2.Fields["unit"].Value = row["unit"];
                    recordset2.Fields["qty"].Value = row["qnt"];
                    recordset2.Fields["price"].Value = row["price"];
                    recordset2.Fields["sup_amt"].Value = row["amount"];
                    recordset2.Fields["vat"].Value = row["tax"];
                    recordset2.Fields["remarks"].Value = row["pbigo"];
                    recordset2.Fields["data_created"].Value = DateTime.Now;     // Updater(NewCode: updater -> data_updater) 의 원본 데이타가 없는 경우가 많아 2024.05.12에 수정
                    recordset2.Update();
                    Progress1.Increment(1);     // 진행율 보여주기 용도
                }
                recordset2.Close();
            }

            // Closes the DAO work after both sale and buy lines are written.
            daoWorkFinish();

            return true;
        }

        #endregion

        #region 매출 / 매입

        /// <summary>
        /// 매출 / 매입
        /// </summary>
        private bool CV_sale_m(TableListItem _listItem)
        {
            // sale_d is emptied before Ready prepares the master table, and before the source
            // count is known.
            TruncateForce("sale_d");

            if (Ready(_listItem, string.Empty, "midx") == false) return false;

            if (_listItem.FromDataCount == 0) return true;  // 원본에서 건수가 0건

            // Each writer advances progress once per source row in the master pass, merged rows
            // included, and once more in the detail pass. So 500 source rows give a maximum of
            // 1000.
            Progress1.Maximum = _listItem.FromDataCount * 2;
            // cntMidx counts master groups over all months and is passed by ref. Detail midx
            // numbering therefore continues from month to month instead of restarting at 1.
            int cntMidx = 0;

            // 거래일자기준으로 일자를 구함 
            using (DataTable dtDate = m_fromDB.GetDataTable("SELECT DISTINCT LEFT(dealdate, 7) AS yyyy_mm FROM " + _listItem.FromTableName + " ORDER BY LEFT(dealdate, 7)", true))
            {
                // No month values means no source rows, which counts as success.
                if (dtDate.Rows.Count == 0) return true;  // 원본에서 건수가 0건
                // row[0] holds the first seven characters of dealdate. The query below extends it
                // with -01 as the lower bound and uses LastDay of it as the upper bound.
                foreach (DataRow row in dtDate.Rows)
                {
                    // The inner join with product_m supplies taxmode and drops sales whose pcode
                    // has no product row, so progress may stop short of its maximum. Ordering by
                    // dealdate, ocode, deallistno and code keeps the rows of one deal adjacent,
                    // which the writers' grouping relies on.
                    using (DataTable dtFrom = m_fromDB.GetDataTable(string.Format("SELECT s.*, p.taxmode FROM " + _listItem.FromTableName + " AS s INNER JOIN product_m AS p ON s.pcode = p.code WHERE s.dealdate BETWEEN '{0}-01' AND '{1}' ORDER BY s.dealdate, s.ocode, s.deallistno, s.code", row[0].ToString(), LastDay(row[0].ToString())), true))
                    {
                        // A month with no joined rows is skipped without changing cntMidx.
                        if (dtFrom.Rows.Count == 0) continue;  // 원본에서 건수가 0건 // 해당월에 해당건이 없음.   
                        // A false from either writer ends the whole conversion. Months written
                        // earlier remain in the target.
                        if ((m_toDB.DataBaseKind) == MjLibWinform.DB.Database.DbTypes.MicrosoftAccess)
                        {
                            if (CV_sale_m_DAO(dtFrom, _listItem, ref cntMidx) == false) return false;
                        }
                        else
                        {
                            if (CV_sale_m_ADO(dtFrom, ref cntMidx) == false) return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// SQL 쿼리를 사용하여 매출 / 매입을 등록
        /// </summary>
        private bool CV_sale_m_ADO(DataTable dtFrom, ref int cntMidx)
        {
            // 매출 / 매입
            StringBuilder sbOne = new StringBuilder();
            // sbAll starts with the sale_m INSERT prefix. The same literal is compared in the
            // flush check below, so the copies must stay identical.
            StringBuilder sbAll = new StringBuilder();

            /***************************************************************************
             * CREATE TABLE `sale_m` ( // 매입 `buy_m` - 아래 설명 참고
               `midx` INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
               `dealdate` TEXT NOT NULL,                        // 거래일자
               `dealseq` INTEGER NOT NULL,                      // 거래번호
               `dealnum` TEXT NOT NULL,
               `ccode` INTEGER NOT NULL,                        // 거래처 코드
               `ocode` INTEGER NOT NULL,                        // 사업장 코드
               `input_type` TEXT NOT NULL DEFAULT '1',          // 1 : 단가등록, 2 : 현재고등록
               `receipt_yn` CHAR NOT NULL DEFAULT '0',
               `data_created` TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP,
               `data_creator` INTEGER NOT NULL,
               `data_updater` INTEGER NOT NULL
               );
             */
            // 매출은 `sale_m`
            sbAll.Append("INSERT INTO sale_m (dealdate, dealseq, dealnum, ccode, ocode, input_type, receipt_yn, data_created, data_creator, data_updater) VALUES (");
            DataRow row;
            // The prev values hold the key of the last master row written. A new master row starts
            // whenever any of the four key parts differs.
            string prevDealdate = string.Empty;
            int prevOcode = -1;
            // The sentinel "(NULL)" and an ocode of -1 make the first row differ from the starting
            // key, even when its deallistno is empty.
            string prevDealListNo = "(NULL)";
            string prevCcode = string.Empty;
            string cDealdate;
            int cOcode;
            string cDealListNo;
            string cCcode;
            // seq is the dealseq counter. It is incremented before use, so the first deal of a day
            // for one ocode gets 1.
            int seq = 0;

            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                row = dtFrom.Rows[i];
                cDealdate = row["dealdate"].ToString();
                cOcode = Convert.ToInt32(row["ocode"]);
                cDealListNo = row["deallistno"].ToString();
                cCcode = row["ccode"].ToString();

                // A row repeating the previous dealdate, ocode, deallistno and ccode belongs to
                // the master already written and only advances progress. Only adjacent rows merge,
                // so keys A, A, B, A give three masters.
                if (cDealdate == prevDealdate && cOcode == prevOcode && cDealListNo == prevDealListNo && cCcode == prevCcode)
                {
                    Progress1.Increment(1);     // 진행율 보여주기 용도
                    continue;
                }

                // 재 초기화
                sbOne.Clear();

                // seq restarts on a new dealdate or ocode but not on a new deallistno or ccode.
                // Rows (day 1, ocode 1, list X), (day 1, ocode 1, list Y), (day 2, ocode 1, list
                // X) give dealseq 1, 2, 1.
                if (prevDealdate != cDealdate)
                {
                    prevDealdate = cDealdate;
                    seq = 0;
                }
                if (prevOcode != cOcode)
                {
                    prevOcode = cOcode;
                    seq = 0;
                }
                // These two updates only record the new key parts and leave seq running.
                if (prevDealListNo != cDealListNo)
                {
                    prevDealListNo = cDealListNo;
                }
                if (prevCcode != cCcode)
                {
                    prevCcode = cCcode;
                }
                seq += 1;
                // deallistno goes into dealnum as is, possibly empty. Empty values are filled by
                // the UPDATE at the end of the method.
                m_toDB.InsertAppendA(sbOne, cDealdate);
                m_toDB.InsertAppendN(sbOne, seq);
                m_toDB.InsertAppendA(sbOne, cDealListNo);
                // The source ccode string is translated through GetCustomerCode.
                m_toDB.InsertAppendN(sbOne, GetCustomerCode(cCcode));
                m_toDB.InsertAppendN(sbOne, cOcode);
                m_toDB.InsertAppendN(sbOne, GetInputType(row["input_type"]));     // 1 : 단가등록, 2 : 현재고등록
                // receipt_yn is 1 when the row has a deallistno and 0 when it is empty.
                m_toDB.InsertAppendN(sbOne, (cDealListNo == string.Empty ? 0 : 1));
                m_toDB.InsertAppendN(sbOne, "NOW()");     // Now() 현재 서버에서 자동 입력
                // The registering employee, translated by GetEmployeeCode, is written as both
                // data_creator and data_updater.
                m_toDB.InsertAppendN(sbOne, GetEmployeeCode(row["regucode"]));
                m_toDB.InsertAppendN(sbOne, GetEmployeeCode(row["regucode"]));
                sbOne.Append(")");
                // Same flush rule as the other writers: a separate statement per row unless MySQL
                // multi-insert is on and sbAll is under SQL_MAX_PACKET.
                if (m_toDB.DataBaseKind != MjLibWinform.DB.Database.DbTypes.MySQL || sbAll.Length > SQL_MAX_PACKET || !m_useMultiInsert)
                {
                    if (sbAll.ToString() != "INSERT INTO sale_m (dealdate, dealseq, dealnum, ccode, ocode, input_type, receipt_yn, data_created, data_creator, data_updater) VALUES (")
                    {
                        if (m_toDB.ExecuteNonQuery(sbAll.ToString()) <= 0) return false;
                        sbAll.Clear();
                        sbAll.Append("INSERT INTO sale_m (dealdate, dealseq, dealnum, ccode, ocode, input_type, receipt_yn, data_created, data_creator, data_updater) VALUES (");
                    }
                }
                else if (i > 0)
                {
                    // Merged rows skip this code, but row 0 always starts a master. So for any i
                    // greater than 0 that reaches here, sbAll already holds a value list and the
                    // separator is correct.
                    sbAll.Append(", (");
                }
                sbAll.Append(sbOne.ToString());
                Progress1.Increment(1);     // 진행율 보여주기 용도
            }
            // 마지막에 실행된 쿼리들을 저장
            if (m_toDB.ExecuteNonQuery(sbAll.ToString()) <= 0) return false;

            /***************************************************************************
             * CREATE TABLE `buy_d` ( // 매입 `buy_m` - 아래 설명 참고
                `midx`	INTEGER NOT NULL,                   // 매출매입 인덱스
                `seq`	INTEGER NOT NULL,                   // 매출매입 일련번호
                `pcode`	INTEGER	NOT NULL,                    // 상품코드
                `pname`	TEXT NOT NULL,                      // 상품명
                `pnorm`	TEXT,                               // 규격
                `qty`	INTEGER NOT NULL DEFAULT 0,         // 수량
                `price`	INTEGER	NOT NULL DEFAULT 0,         // 단가
                `sup_amt` INTEGER NOT NULL DEFAULT 0,       // 공급가액
                `vat` INTEGER NOT NULL DEFAULT 0,           // 세금
                `dc` INTEGER NOT NULL DEFAULT 0,            // 할인금액
                `tot_amt` INTEGER NOT NULL DEFAULT 0,       // 총금액
                `tax_type` CHAR(1) NOT NULL DEFAULT '1',    // 과세구분 - 
                `scode`	INTEGER	NOT NULL,
                `charge_code` CHAR(20) NOT NULL DEFAULT '', // 담당자
                `gcode`	INTEGER NOT NULL DEFAULT 0,
                `box_qty` INTEGER NOT NULL DEFAULT 0,
                `pce_qty` INTEGER NOT NULL DEFAULT 0,
                `cost_amt` INTEGER NOT NULL DEFAULT 0,
                `input_type` CHAR(1) NOT NULL DEFAULT '1',
				`remarks` TEXT,                             // 비고
                `savepoint`	INTEGER NOT NULL DEFAULT 0,     // 적립포인트
                `taxmidx` INTEGER NOT NULL DEFAULT 0,
                `data_created` TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP,
                `data_creator`	INTEGER	NOT NULL,
                `data_updater`	INTEGER	NOT NULL,
                PRIMARY KEY(`midx`,`seq`)
            );
             */
            sbAll.Clear();
            // The column list also names taxno and j2_code, which the CREATE TABLE comment above
            // leaves out. The values below follow this order.
            sbAll.Append("INSERT INTO sale_d (midx, seq, pcode, pname, pnorm, qty, price, sup_amt, vat, dc, tot_amt, tax_type, scode, charge_code, gcode, box_qty, pce_qty, cost_amt, input_type, remarks, savepoint, taxno, data_created, data_creator, data_updater, j2_code) VALUES (");
            // The prev values are reset to the same sentinels as the master pass, so this pass
            // finds the same group boundaries. A change to the key test must be made in both
            // passes.
            prevDealdate = string.Empty;
            prevOcode = -1;
            prevDealListNo = "(NULL)";
            prevCcode = string.Empty;
            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                sbOne.Clear();
                row = dtFrom.Rows[i];
                cDealdate = row["dealdate"].ToString();

                cOcode = Convert.ToInt32(row["ocode"]);

                cDealListNo = row["deallistno"].ToString();
                cCcode = row["ccode"].ToString();

                // Each new group increments cntMidx. The lines are linked to sale_m by this
                // counted value, not by a value read back from the table. That works only if
                // sale_m assigns midx consecutively in insertion order: after 40 earlier masters,
                // the first group here becomes midx 41.
                if (cDealdate != prevDealdate || cOcode != prevOcode || cDealListNo != prevDealListNo || cCcode != prevCcode)
                {
                    cntMidx = cntMidx + 1;
                    seq = 0;
                    if (prevDealdate != cDealdate)
                    {
                        prevDealdate = cDealdate;
                    }
                    if (prevOcode != cOcode)
                    {
                        prevOcode = cOcode;
                    }
                    if (prevDealListNo != cDealListNo)
                    {
                        prevDealListNo = cDealListNo;
                    }
                    if (prevCcode != cCcode)
                    {
                        prevCcode = cCcode;
                    }
                }
                // Line seq restarts at 1 for every group, and together with midx it forms the
                // sale_d key.
                seq += 1;
                // 선별 
                double sup = (double)row["amount"];
                double vat = (double)row["tax"];
                double tot = (double)row["total"];
                // With a discount, supply and tax are rebuilt from total. With tax 0 the whole
                // total becomes supply. Otherwise supply is total / 1.1 rounded half away from
                // zero and tax takes the rest: total 10000 gives 9091 (from 9090.909) and 909.
                // Without a discount the source amount and tax are kept.
                if ((double)row["dc"] != 0)
                {
                    if (vat == 0)
                    {
                        sup = tot;
                    }
                    else
                    {
                        sup = Math.Round(tot / 1.1, 0, MidpointRounding.AwayFromZero);
                        vat = tot - sup;
                    }
                }
                //----------------------------
                m_toDB.InsertAppendN(sbOne, cntMidx);
                m_toDB.InsertAppendN(sbOne, seq);
                // The product code is translated through GetProductCode, while scode and gcode are
                // copied as they are.
                m_toDB.InsertAppendN(sbOne, GetProductCode(row["pcode"]));
                m_toDB.InsertAppendA(sbOne, row["pname"]);
                m_toDB.InsertAppendA(sbOne, row["pnorm"]);
                m_toDB.InsertAppendN(sbOne, row["qnt"]);
                m_toDB.InsertAppendN(sbOne, row["price"]);
                m_toDB.InsertAppendN(sbOne, sup);   // 선별
                m_toDB.InsertAppendN(sbOne, vat);   // 선별
                // dc and total are stored as in the source, even when sup and vat were recomputed
                // above.
                m_toDB.InsertAppendN(sbOne, row["dc"]);
                m_toDB.InsertAppendN(sbOne, row["total"]);
                // taxmode comes from the product_m join, not from the sale row itself.
                m_toDB.InsertAppendN(sbOne, row["taxmode"]);     // 영세니까 0으로 이미 들어감
                m_toDB.InsertAppendN(sbOne, row["scode"]);          // 매입사업장(자사코드는 ocode에 매입사업장은 scode 에 담아서 저장합니다)
                m_toDB.InsertAppendN(sbOne, GetEmployeeCode(row["charge"]));  // 매입담당자
                m_toDB.InsertAppendN(sbOne, row["gcode"]);          // 창고코드
                m_toDB.InsertAppendN(sbOne, row["boxqnt"]);
                m_toDB.InsertAppendN(sbOne, row["piceqnt"]);
                m_toDB.InsertAppendN(sbOne, row["cost"]);
                m_toDB.InsertAppendN(sbOne, GetInputType(row["input_type"]));
                m_toDB.InsertAppendA(sbOne, row["prnbigo"]);
                m_toDB.InsertAppendN(sbOne, row["savepoint"]);
                // The linked tax invoice number is resolved into a sale invoice master index
                // through GetTaxMidxSale.
                m_toDB.InsertAppendN(sbOne, GetTaxMidxSale(row["taxlistno"]));
                m_toDB.InsertAppendN(sbOne, "NOW()");     // Now() 현재 서버에서 자동 입력
                m_toDB.InsertAppendN(sbOne, GetEmployeeCode(row["regucode"]));
                m_toDB.InsertAppendN(sbOne, GetEmployeeCode(row["regucode"]));
                // The source line code is kept in j2_code.
                m_toDB.InsertAppendA(sbOne, row["code"]);
                sbOne.Append(")");
                // Every row reaches this batching step, so the i > 0 separator test below matches
                // what sbAll holds.
                if (m_toDB.DataBaseKind != MjLibWinform.DB.Database.DbTypes.MySQL || sbAll.Length > SQL_MAX_PACKET || !m_useMultiInsert)
                {
                    if (sbAll.ToString() != "INSERT INTO sale_d (midx, seq, pcode, pname, pnorm, qty, price, sup_amt, vat, dc, tot_amt, tax_type, scode, charge_code, gcode, box_qty, pce_qty, cost_amt, input_type, remarks, savepoint, taxno, data_created, data_creator, data_updater, j2_code) VALUES (")
                    {
                        if (m_toDB.ExecuteNonQuery(sbAll.ToString()) <= 0) return false;
                        sbAll.Clear();
                        sbAll.Append("INSERT INTO sale_d (midx, seq, pcode, pname, pnorm, qty, price, sup_amt, vat, dc, tot_amt, tax_type, scode, charge_code, gcode, box_qty, pce_qty, cost_amt, input_type, remarks, savepoint, taxno, data_created, data_creator, data_updater, j2_code) VALUES (");
                    }
                }
                else if (i > 0)
                {
                    sbAll.Append(", (");
                }
                sbAll.Append(sbOne.ToString());
                Progress1.Increment(1);     // 진행율 보여주기 용도
            }
            // 마지막에 실행된 쿼리들을 저장
            if (m_toDB.ExecuteNonQuery(sbAll.ToString()) <= 0) return false;
            // Masters whose dealnum is still empty get one built with MySQL functions: yymmdd of
            // dealdate, dealseq padded to four digits, then 99. dealseq 7 gives the six date
            // digits followed by 000799. The affected count is not checked, and the statement
            // covers the whole table each month.
            m_toDB.ExecuteNonQuery("UPDATE sale_m SET dealnum = CONCAT(DATE_FORMAT(dealdate,'%y%m%d'), LPAD(dealseq, 4, '0'), '99') WHERE dealnum = ''");

            return true;
        }

        /// <summary>
        /// DAO 코드를 사용하여 매출/매입 자료를 저장
        /// </summary>
        private bool CV_sale_m_DAO(DataTable dtFrom, TableListItem _listItem, ref int cntMidx)
        {
            // Opens the DAO work closed by daoWorkFinish after both passes and the dealnum update.
            daoWorkBegin();

            #region 매출/매입 등록

            DataRow row;
            // The key tracking and its sentinels match CV_sale_m_ADO, so both targets group rows
            // the same way.
            string prevDealdate = string.Empty;
            int prevOcode = -1;
            string prevDealListNo = "(NULL)";
            string prevCcode = string.Empty;
            string cDealdate;
            int cOcode;
            string cDealListNo;
            string cCcode;
            int seq = 0;

            // Master rows go to the table named by _listItem.ToTableName. Detail rows go to sale_d
            // further down.
            Recordset recordset = m_toDao.OpenRecordset(_listItem.ToTableName);
            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                row = dtFrom.Rows[i];

                cDealdate = row["dealdate"].ToString();
                cOcode = Convert.ToInt32(row["ocode"]);
                cDealListNo = row["deallistno"].ToString();
                cCcode = row["ccode"].ToString();

                // Rows repeating the previous four-part key only advance progress. They belong to
                // the master already added.
                if (cDealdate == prevDealdate && cOcode == prevOcode && cDealListNo == prevDealListNo && cCcode == prevCcode)
                {
                    Progress1.Increment(1); // 진행율 보여주기 용도
                    continue;
                }

                // dealseq restarts on a new dealdate or ocode and keeps counting through changes
                // of deallistno or ccode alone.
                if (prevDealdate != cDealdate)
                {
                    prevDealdate = cDealdate;
                    seq = 0;
                }
                if (prevOcode != cOcode)
                {
                    prevOcode = cOcode;
                    seq = 0;
                }
                if (prevDealListNo != cDealListNo)
                {
                    prevDealListNo = cDealListNo;
                }
                if (prevCcode != cCcode)
                {
                    prevCcode = cCcode;
                }
                seq += 1;

                recordset.AddNew();
                recordset.Fields["dealdate"].Value = cDealdate;
                recordset.Fields["dealseq"].Value = seq;
                // An empty deallistno is stored as an empty dealnum here and filled by the UPDATE
                // after the detail pass.
                recordset.Fields["dealnum"].Value = cDealListNo;
                recordset.Fields["ccode"].Value = GetCustomerCode(cCcode);
                recordset.Fields["ocode"].Value = cOcode;
                recordset.Fields["input_type"].Value = GetInputType(row["input_type"]);     // 1 : 단가등록, 2 : 현재고등록
                // receipt_yn is 1 when the row has a deallistno and 0 when it is empty.
                recordset.Fields["receipt_yn"].Value = (cDealListNo == string.Empty ? 0 : 1);   // 1 : 전표, 0 : 전표아님
                // The timestamp is the local clock at write time, not a server-side NOW() as on
                // the SQL path.
                recordset.Fields["data_created"].Value = DateTime.Now;
                recordset.Fields["data_creator"].Value = GetEmployeeCode(row["regucode"]);
                recordset.Fields["data_updater"].Value = GetEmployeeCode(row["regucode"]);

                recordset.Update();
                Progress1.Increment(1);     // 진행율 보여주기 용도
            }
            recordset.Close();

            #endregion

            #region 매출/매입 상세

            // Resetting to the master-pass sentinels lets this pass find the same group boundaries
            // and count the same number of groups.
            prevDealdate = string.Empty;
            prevOcode = -1;
            prevDealListNo = "(NULL)";
            prevCcode = string.Empty;
            // Detail rows go to sale_d by name, the table emptied by TruncateForce in CV_sale_m.
            recordset = m_toDao.OpenRecordset("sale_d");
            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                row = dtFrom.Rows[i];

                cDealdate = row["dealdate"].ToString();

                cOcode = Convert.ToInt32(row["ocode"]);

                cDealListNo = row["deallistno"].ToString();
                cCcode = row["ccode"].ToString();

                if (cDealdate != prevDealdate || cOcode != prevOcode || cDealListNo != prevDealListNo || cCcode != prevCcode)
                {
                    // The new group's midx is the counted value. It matches the master row only if
                    // Access numbered the masters consecutively after the previous month's last
                    // one.
                    cntMidx = cntMidx + 1;
                    seq = 0;

                    if (prevDealdate != cDealdate)
                    {
                        prevDealdate = cDealdate;
                    }
                    if (prevOcode != cOcode)
                    {
                        prevOcode = cOcode;
                    }
                    if (prevDealListNo != cDealListNo)
                    {
                        prevDealListNo = cDealListNo;
                    }
                    if (prevCcode != cCcode)
                    {
                        prevCcode = cCcode;
                    }
                }
                seq += 1;
                double sup = (double)row["amount"];
                double vat = (double)row["tax"];
                double tot = (double)row["total"];

                // 할인이 있는 경우 면세를 제외한 나머지는 매출금액을 할인금액만큼 빼주고 세금 재계산
                if ((double)row["dc"] != 0)
                {
                    if (vat == 0)
                    {
                        sup = tot;
                    }
                    else
                    {
                        // Example: total 1000 with tax gives supply 909 (from 909.09) and vat 91.
                        // Total 5500 gives 5000 and 500.
                        sup = Math.Round(tot / 1.1, 0, MidpointRounding.AwayFromZero);
                        vat = tot - sup;
                    }
                }

                recordset.AddNew();
                // midx is the counted group number, and seq restarts for each group.
                recordset.Fields["midx"].Value = cntMidx;
                recordset.Fields["seq"].Value = seq;
                recordset.Fields["pcode"].Value = GetProductCode(row["pcode"]);
                recordset.Fields["pname"].Value = row["pname"];
                recordset.Fields["pnorm"].Value = row["pnorm"];
                recordset.Fields["qty"].Value = row["qnt"];
                recordset.Fields["price"].Value = row["price"];
                recordset.Fields["sup_amt"].Value = sup;
                recordset.Fields["vat"].Value = vat;
                recordset.Fields["dc"].Value = row["dc"];
                recordset.Fields["tot_amt"].Value = row["total"];
                recordset.Fields["tax_type"].Value = row["taxmode"];     // 영세니까 0으로 이미 들어감
                // scode and gcode are converted with Convert.ToInt32 here, so a DBNull in either
                // throws InvalidCastException.
                recordset.Fields["scode"].Value = Convert.ToInt32(row["scode"]);     // 매입사업장(자사코드는 ocode에 매입사업장은 scode 에 담아서 저장합니다)
                recordset.Fields["charge_code"].Value = GetEmployeeCode(row["charge"]);     // 매입담당자
                recordset.Fields["gcode"].Value = Convert.ToInt32(row["gcode"]);     // 창고코드
                recordset.Fields["box_qty"].Value = row["boxqnt"];
                recordset.Fields["pce_qty"].Value = row["piceqnt"];
                recordset.Fields["cost_amt"].Value = row["cost"];
                recordset.Fields["input_type"].Value = GetInputType(row["input_type"]);
                recordset.Fields["remarks"].Value = row["prnbigo"];
                recordset.Fields["savepoint"].Value = row["savepoint"];
                // taxno holds the sale invoice master index looked up from the source taxlistno.
                recordset.Fields["taxno"].Value = GetTaxMidxSale(row["taxlistno"]);
                recordset.Fields["data_created"].Value = DateTime.Now;
                recordset.Fields["data_creator"].Value = GetEmployeeCode(row["regucode"]);
                recordset.Fields["data_updater"].Value = GetEmployeeCode(row["regucode"]);
                recordset.Fields["j2_code"].Value = row["code"];

                recordset.Update();
                Progress1.Increment(1);     // 진행율 보여주기 용도
            }
            recordset.Close();

            // This is the Access form of the dealnum fill. FORMAT gives yymmdd of dealdate and a
            // four-digit dealseq, and & joins them with 99. It runs through m_toDB, and its result
            // is ignored.
            m_toDB.ExecuteNonQuery("UPDATE sale_m SET dealnum = FORMAT(dealdate,'yymmdd') & FORMAT(dealseq, '0000') & '99' WHERE dealnum = ''");

            #endregion

            // Closes the DAO work opened at the top of the method.
            daoWorkFinish();

            return true;
        }

        /// <summary>
        /// 세트상품 매출 구성 라인
        /// </summary>
        private bool CV_sale_d_set(TableListItem _listItem)
        {
            // Ready must succeed before the source count is consulted. No target table is emptied
            // beforehand in this method.
            if (Ready(_listItem, string.Empty, string.Empty) == false) return false;

            if (_listItem.FromDataCount == 0) return true;  // 원본에서 건수가 0건

            // Reads the component lines of makelist_m entries with maketype 3 and a non-empty
            // bigo, with bigo attached to each line. GetSaleRow uses that bigo to find the sale
            // line each component belongs to.
            using (DataTable dtFrom = m_fromDB.GetDataTable("SELECT d.*, m.bigo FROM makelist_m AS m INNER JOIN " + _listItem.FromTableName + " AS d ON m.code = d.code WHERE m.maketype = 3 AND m.bigo <> '' ORDER BY d.code", true))
            {
                // The join and its filters can leave no rows even when FromDataCount is not zero.
                if (dtFrom.Rows.Count == 0) return true;  // 원본에서 건수가 0건
                if ((m_toDB.DataBaseKind) == MjLibWinform.DB.Database.DbTypes.MicrosoftAccess)
                {
                    if (CV_sale_d_set_DAO(dtFrom, _listItem) == false) return false;
                }
                else
                {
                    if (CV_sale_d_set_ADO(dtFrom) == false) return false;
                }
            }

            return true;
        }

        /// <summary>
        /// DAO 코드를 사용하여 세트상품 매출 구성 라인을 저장
        /// </summary>
        private bool CV_sale_d_set_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            daoWorkBegin();

            DataRow row;
            // The component rows go to the table named by _listItem.ToTableName.
            Recordset recordset = m_toDao.OpenRecordset(_listItem.ToTableName);
            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                row = dtFrom.Rows[i];

                // GetSaleRow returns the matched sale line, whose midx and seq become this
                // component's key. A null skips the line without a progress step.
                DataRow saleRow = GetSaleRow(row["bigo"]);
                if (saleRow == null) continue;   // 연결된 매출 상세 없음

                recordset.AddNew();
                recordset.Fields["midx"].Value = saleRow["midx"];
                recordset.Fields["seq"].Value = saleRow["seq"];
                recordset.Fields["pcode"].Value = GetProductCode(row["pcode"]);
                // qnt and unitqnt are copied into qty and unitqty unchanged.
                recordset.Fields["qty"].Value = row["qnt"];
                recordset.Fields["unitqty"].Value = row["unitqnt"];
                recordset.Fields["data_created"].Value = DateTime.Now;

                recordset.Update();
                Progress1.Increment(1);     // 진행율 보여주기 용도
            }
            recordset.Close();

            daoWorkFinish();

            return true;
        }

        /// <summary>
        /// SQL 쿼리를 사용하여 세트상품 매출 구성 라인을 등록
        /// </summary>
        private bool CV_sale_d_set_ADO(DataTable dtFrom)
        {
            StringBuilder sbOne = new StringBuilder();
            StringBuilder sbAll = new StringBuilder();
            DataRow row;
            // prefix marks an INSERT with no value lists. It also guards the final execute, so
            // nothing is sent when every line was skipped.
            string prefix = "INSERT INTO sale_d_set (midx, seq, pcode, qty, unitqty, data_created) VALUES (";
            sbAll.Append(prefix);
            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                row = dtFrom.Rows[i];

                DataRow saleRow = GetSaleRow(row["bigo"]);
                // Skipped lines leave sbAll untouched and do not advance progress.
                if (saleRow == null) continue;   // 연결된 매출 상세 없음

                sbOne.Clear();
                m_toDB.InsertAppendN(sbOne, saleRow["midx"]);
                m_toDB.InsertAppendN(sbOne, saleRow["seq"]);
                m_toDB.InsertAppendN(sbOne, GetProductCode(row["pcode"]));
                m_toDB.InsertAppendN(sbOne, row["qnt"]);
                m_toDB.InsertAppendN(sbOne, row["unitqnt"]);
                m_toDB.InsertAppendN(sbOne, "NOW()");
                sbOne.Append(")");
                // Same flush rule as the other SQL writers: a separate statement per row unless
                // MySQL multi-insert is on and sbAll is under SQL_MAX_PACKET.
                if (m_toDB.DataBaseKind != MjLibWinform.DB.Database.DbTypes.MySQL || sbAll.Length > SQL_MAX_PACKET || !m_useMultiInsert)
                {
                    if (sbAll.ToString() != prefix)
                    {
                        if (m_toDB.ExecuteNonQuery(sbAll.ToString()) <= 0) return false;
                        sbAll.Clear();
                        sbAll.Append(prefix);
                    }
                }
                else if (sbAll.ToString() != prefix)
                {
                    // Lines can be skipped, so the separator test compares sbAll with prefix
                    // instead of using i > 0. If rows 0 and 1 are skipped, row 2 is still the
                    // first value list and gets no ", (".
                    sbAll.Append(", (");
                }
                sbAll.Append(sbOne.ToString());
                Progress1.Increment(1);     // 진행율 보여주기 용도
            }
            // 마지막에 실행된 쿼리들을 저장
            if (sbAll.ToString() != prefix && m_toDB.ExecuteNonQuery(sbAll.ToString()) <= 0) return false;

            return true;
        }

        /// <summary>
        /// 매입
        /// </summary>
        private bool CV_buy_m(TableListItem _listItem)
        {
            // buy_d is emptied first and unconditionally, before Ready handles the master table.
            TruncateForce("buy_d");

            if (Ready(_listItem, string.Empty, "midx") == false) return false;

            if (_listItem.FromDataCount == 0) return true;  // 원본에서 건수가 0건

            // Twice the source count, one step per row for the master pass and one for the detail
            // pass, as in CV_sale_m.
            Progress1.Maximum = _listItem.FromDataCount * 2;
            // The purchase master counter starts at 0 and carries across months by ref, the same
            // way as for sales.
            int cntMidx = 0;

            // 거래일자기준으로 일자를 구함 
            using (DataTable dtDate = m_fromDB.GetDataTable("SELECT DISTINCT LEFT(dealdate, 7) AS yyyy_mm FROM " + _listItem.FromTableName + " ORDER BY LEFT(dealdate, 7)", true))
            {
                if (dtDate.Rows.Count == 0) return true;  // 원본에서 건수가 0건
                foreach (DataRow row in dtDate.Rows)
                {
                    // The same month window and product_m join as the sale conversion, applied to
                    // the purchase source table.
                    using (DataTable dtFrom = m_fromDB.GetDataTable(string.Format("SELECT s.*, p.taxmode FROM " + _listItem.FromTableName + " AS s INNER JOIN product_m AS p ON s.pcode = p.code WHERE s.dealdate BETWEEN '{0}-01' AND '{1}' ORDER BY s.dealdate, s.ocode, s.deallistno, s.code", row[0].ToString(), LastDay(row[0].ToString())), true))
                    {
                        if (dtFrom.Rows.Count == 0) continue;  // 해당월에 해당건이 없음.
                        if ((m_toDB.DataBaseKind) == MjLibWinform.DB.Database.DbTypes.MicrosoftAccess)
                        {
                            // A false from the purchase writers stops the conversion. Months
                            // already written are left in place.
                            if (CV_buy_m_DAO(dtFrom, _listItem, ref cntMidx) == false) return false;
                        }
                        else
                        {
                            if (CV_buy_m_ADO(dtFrom, ref cntMidx) == false) return false;
                        }
                    }
                }
            }

            return true;
        }

        #endregion
    }
}
