/*
 * Copies purchase, receipt and payment slips, and estimate headers, from the source database into
 * the target tables. Each public step (CV_receive, CV_payment, CV_estimate_m) calls Ready, reads
 * the whole source table ordered by code, then hands the rows to a DAO writer when the target is
 * Microsoft Access and to an ADO writer otherwise. The ADO writers build INSERT text and, on MySQL
 * with multi-insert enabled, join many value tuples into one statement until SQL_MAX_PACKET is
 * passed. The DAO writers add one recordset row per record between daoWorkBegin and daoWorkFinish.
 * The purchase writers take flat source rows, fold adjacent rows that share a key into one buy_m
 * header, and number the buy_d detail lines under a midx counter that the caller owns.
 */
using System;
using System.Linq;
using System.Text;
using MjLibWinform.DB;
using System.Data;
using Microsoft.Office.Interop.Access.Dao;
using DBCOMMON;
using Database = MjLibWinform.DB.Database;

namespace ValtaVex
{
    /// <summary>
    /// Data conversion class for the database
    /// </summary>
    partial class DbConvertWork
    {
        /// <summary>Purchase slip migration</summary>
        private bool CV_buy_m_ADO(DataTable dtFrom, ref int cntMidx)
        {
            // sb holds the value tuple for the current row only and is cleared before each use,
            // while sb2 holds the statement being sent, which may carry one tuple or a
            // comma-joined run of tuples.
            StringBuilder sb = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();

            // The prefix ends with the opening parenthesis of the first tuple, so the first row's
            // text is appended directly with no comma. The same exact string is compared later to
            // tell whether sb2 holds any tuple yet, so the three copies of it must stay identical.
            sb2.Append("INSERT INTO buy_m (dealdate, dealseq, dealnum, ccode, ocode, input_type, receipt_yn, data_created, data_creator, data_updater) VALUES (");

            DataRow row;
            // These four hold the key of the previous row. prevOcode starts at -1 so the first row
            // always counts as a new slip unless its ocode is -1.
            string prevDealdate = string.Empty;                                 // key field (unconverted string)
            int prevOcode = -1;                                                 // key field (unconverted number)
            string prevDeallistno = "(NULL)";                                   // key field (unconverted, NULL allowed)
            string prevCcode = string.Empty;                                    // key field (unconverted, special case)
            string dealdate, deallistno, ccode;
            int ocode;
            // In the header loop seq numbers the slips within one dealdate and ocode pair and
            // becomes dealseq. The detail loop reuses it to number the lines inside one slip.
            int seq = 0;

            // Header migration
            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                row = dtFrom.Rows[i];

                dealdate = row["dealdate"].ToString();
                // Convert.ToInt32 throws on DBNull, so every source row must carry an ocode.
                ocode = Convert.ToInt32(row["ocode"]);
                // DBNull.ToString() returns an empty string, so a null slip number and an empty
                // one count as the same key value and both give receipt_yn 0 below.
                deallistno = row["deallistno"].ToString();
                ccode = row["ccode"].ToString();

                // Only adjacent rows are merged. A key that comes back after a different key
                // starts a second header, so the row order of dtFrom decides how many slips are
                // written. Skipped rows still advance the progress bar, which keeps it at one step
                // per source row.
                if ((dealdate == prevDealdate) && (ocode == prevOcode) && (deallistno == prevDeallistno) && (ccode == prevCcode))
                {
                    // Same key, so continue
                    Progress1.Increment(1);
                    continue;
                }

                sb.Clear();

                // seq restarts only when dealdate or ocode changes. A change in deallistno or
                // ccode alone continues the count. Example: keys (d1,o1,A,c1), (d1,o1,A,c1),
                // (d1,o1,B,c2), (d2,o1,C,c1) give two skipped-into-one rows, then dealseq 1, 2, 1.
                if (prevDealdate != dealdate)
                {
                    prevDealdate = dealdate;
                    seq = 0;
                }
                if (prevOcode != ocode)
                {
                    prevOcode = ocode;
                    seq = 0;
                }
                if (prevDeallistno != deallistno)
                {
                    prevDeallistno = deallistno;
                }
                if (prevCcode != ccode)
                {
                    prevCcode = ccode;
                }

                // seq is incremented after any reset, so the first slip of a date and ocode pair
                // gets dealseq 1, never 0.
                seq++;
                m_toDB.InsertAppendA(sb, dealdate);             // dealdate
                m_toDB.InsertAppendN(sb, seq);                  // dealseq
                m_toDB.InsertAppendA(sb, deallistno);           // dealnum
                m_toDB.InsertAppendN(sb, GetCustomerCode(ccode));    // ccode
                m_toDB.InsertAppendN(sb, ocode);                // ocode
                m_toDB.InsertAppendN(sb, GetInputType(row["input_type"]));          // input_type
                // A slip with a non-empty deallistno is flagged 1, and an empty or null one is
                // flagged 0.
                m_toDB.InsertAppendN(sb, (deallistno == string.Empty) ? 0 : 1);     // receipt_yn
                m_toDB.InsertAppendN(sb, "NOW()");              // data_created
                m_toDB.InsertAppendN(sb, GetEmployeeCode(row["regucode"]));         // data_creator
                m_toDB.InsertAppendN(sb, GetEmployeeCode(row["regucode"]));         // data_updater

                // Closes this row's tuple. The opening parenthesis comes from the prefix or from
                // the ", (" separator.
                sb.Append(")");

                // The statement is sent before this row is added when the target is not MySQL,
                // when multi-insert is switched off, or when sb2 has already grown past
                // SQL_MAX_PACKET. The length is checked before the new tuple is appended, so a
                // batch can exceed the limit by up to one tuple. In single-row mode this makes
                // every statement hold exactly one tuple.
                if ((m_toDB.DataBaseKind != Database.DbTypes.MySQL) ||
                    (sb2.Length > SQL_MAX_PACKET) ||
                    !m_useMultiInsert)
                {
                    // No multi-row INSERT
                    if (sb2.ToString() != "INSERT INTO buy_m (dealdate, dealseq, dealnum, ccode, ocode, input_type, receipt_yn, data_created, data_creator, data_updater) VALUES (")
                    {
                        // This executes the rows already gathered, not the current one. A return
                        // of zero or less stops the whole migration with false, and rows already
                        // sent stay in the target.
                        if (m_toDB.ExecuteNonQuery(sb2.ToString()) <= 0) return false;
                        sb2.Clear();
                        sb2.Append("INSERT INTO buy_m (dealdate, dealseq, dealnum, ccode, ocode, input_type, receipt_yn, data_created, data_creator, data_updater) VALUES (");
                    }
                }
                else
                {
                    // In multi-row mode every emitted row after the first source row gets a comma
                    // and its own parenthesis. Skipped duplicate rows never reach this point, and
                    // after a size flush the if branch runs instead, so the fresh prefix never
                    // gets a leading comma.
                    if (i > 0)
                    {
                        sb2.Append(", (");
                    }
                }

                // The tuple is added after the decision above, so in single-row mode it waits in
                // sb2 until the next row or the final execute sends it.
                sb2.Append(sb.ToString());

                Progress1.Increment(1);
            }

            // Sends the last pending statement, which holds the last tuple in single-row mode or
            // the final batch in multi-row mode.
            if (m_toDB.ExecuteNonQuery(sb2.ToString()) <= 0) return false;

            // Detail migration
            sb2.Clear();
            // The detail statement is rebuilt from an empty sb2, because the header statement has
            // already been executed.
            sb2.Append("INSERT INTO buy_d (midx, seq, pcode, pname, pnorm, qty, price, sup_amt, vat, dc, tot_amt, tax_type, scode, charge_code, gcode, box_qty, pce_qty, input_type, remarks, taxno, data_created, data_creator, data_updater, j2_code) VALUES (");

            // The key trackers are reset to the same starting values as the header loop. This
            // makes the detail loop find exactly the same slip boundaries, so cntMidx advances
            // once for each header row inserted above.
            prevDealdate = string.Empty;
            prevOcode = -1;
            prevDeallistno = "(NULL)";
            prevCcode = string.Empty;
            seq = 0;

            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                sb.Clear();

                row = dtFrom.Rows[i];

                dealdate = row["dealdate"].ToString();
                ocode = Convert.ToInt32(row["ocode"]);
                deallistno = row["deallistno"].ToString();
                ccode = row["ccode"].ToString();

                // A new slip is detected with the same four-field test as the header loop,
                // inverted. Each one advances the caller's running midx counter and restarts the
                // line numbering.
                if ((dealdate != prevDealdate) || (ocode != prevOcode) || (deallistno != prevDeallistno) || (ccode != prevCcode))
                {
                    // cntMidx is passed by reference, so the caller sees the count after this
                    // table. Example: if it enters at 100 and three slips are found, their details
                    // carry midx 101, 102 and 103, and the caller gets back 103.
                    cntMidx++;
                    seq = 0;

                    if (prevDealdate != dealdate)
                    {
                        prevDealdate = dealdate;
                    }
                    if (prevOcode != ocode)
                    {
                        prevOcode = ocode;
                    }
                    if (prevDeallistno != deallistno)
                    {
                        prevDeallistno = deallistno;
                    }
                    if (prevCcode != ccode)
                    {
                        prevCcode = ccode;
                    }
                }

                // seq is 1 for the first line of each slip and counts up for every source row in
                // that slip, including rows the header loop skipped.
                seq++;

                // These are unboxing casts, so the source columns must hold double values. Any
                // other numeric type, or DBNull, throws InvalidCastException.
                double sup_amt = (double)row["amount"];
                double vat = (double)row["tax"];
                double tot_amt = (double)row["total"];

                // When a discount is present, the supply amount and the tax are rebuilt from the
                // total. With no tax, the whole total becomes sup_amt. Otherwise the total is
                // split by dividing by 1.1, and the remainder becomes vat.
                if ((double)row["dc"] != 0)
                {
                    if (vat == 0)
                    {
                        sup_amt = tot_amt;
                    }
                    else
                    {
                        // Rounding is to whole units with halves away from zero, and vat takes the
                        // difference, so sup_amt plus vat always equals the total. Example: total
                        // 1000 gives 909.09, rounded to 909, and vat 91. Total 11000 gives 10000
                        // and 1000.
                        sup_amt = Math.Round(tot_amt / 1.1, 0 , MidpointRounding.AwayFromZero);
                        vat = tot_amt - sup_amt;
                    }
                }

                // midx ties the detail row to the header counted above. It comes from the counter,
                // not from any value read back from buy_m.
                m_toDB.InsertAppendN(sb, cntMidx);                          // midx
                m_toDB.InsertAppendN(sb, seq);                              // seq
                m_toDB.InsertAppendN(sb, GetProductCode(row["pcode"]));     // pcode
                m_toDB.InsertAppendA(sb, row["pname"]);                     // pname
                m_toDB.InsertAppendA(sb, row["pnorm"]);                     // pnorm
                m_toDB.InsertAppendN(sb, row["qnt"]);                       // qty
                m_toDB.InsertAppendN(sb, row["price"]);                     // price
                m_toDB.InsertAppendN(sb, sup_amt);                          // sup_amt
                m_toDB.InsertAppendN(sb, vat);                              // vat
                // dc and tot_amt are written from the source unchanged. Only sup_amt and vat may
                // have been recomputed.
                m_toDB.InsertAppendN(sb, row["dc"]);                        // dc
                m_toDB.InsertAppendN(sb, row["total"]);                     // tot_amt
                m_toDB.InsertAppendN(sb, row["taxmode"]);                   // tax_type
                m_toDB.InsertAppendN(sb, row["scode"]);                     // scode
                m_toDB.InsertAppendN(sb, GetEmployeeCode(row["charge"]));   // charge_code
                m_toDB.InsertAppendN(sb, row["gcode"]);                     // gcode
                m_toDB.InsertAppendN(sb, row["boxqnt"]);                    // box_qty
                m_toDB.InsertAppendN(sb, row["piceqnt"]);                   // pce_qty
                m_toDB.InsertAppendN(sb, GetInputType(row["input_type"]));  // input_type
                m_toDB.InsertAppendA(sb, row["prnbigo"]);                   // remarks
                // The tax invoice reference is resolved through GetTaxMidxBuy from the source
                // taxlistno, not copied directly.
                m_toDB.InsertAppendN(sb, GetTaxMidxBuy(row["taxlistno"]));  // taxno
                m_toDB.InsertAppendN(sb, "NOW()");                          // data_created
                m_toDB.InsertAppendN(sb, GetEmployeeCode(row["regucode"]));             // data_creator
                m_toDB.InsertAppendN(sb, GetEmployeeCode(row["regucode"]));             // data_updater
                m_toDB.InsertAppendA(sb, row["code"]);                                  // J2 code of the goods-received data

                sb.Append(")");

                // The batching rule is the same as in the header loop. Flush first when required,
                // then append this line's tuple.
                if ((m_toDB.DataBaseKind != Database.DbTypes.MySQL) ||
                    (sb2.Length > SQL_MAX_PACKET) ||
                    !m_useMultiInsert)
                {
                    // No multi-row INSERT
                    if (sb2.ToString() != "INSERT INTO buy_d (midx, seq, pcode, pname, pnorm, qty, price, sup_amt, vat, dc, tot_amt, tax_type, scode, charge_code, gcode, box_qty, pce_qty, input_type, remarks, taxno, data_created, data_creator, data_updater, j2_code) VALUES (")
                    {
                        if (m_toDB.ExecuteNonQuery(sb2.ToString()) <= 0) return false;
                        sb2.Clear();
                        sb2.Append("INSERT INTO buy_d (midx, seq, pcode, pname, pnorm, qty, price, sup_amt, vat, dc, tot_amt, tax_type, scode, charge_code, gcode, box_qty, pce_qty, input_type, remarks, taxno, data_created, data_creator, data_updater, j2_code) VALUES (");
                    }
                }
                else
                {
                    if (i > 0)
                    {
                        sb2.Append(", (");
                    }
                }

                sb2.Append(sb.ToString());

                Progress1.Increment(1);
            }

            // Sends the last detail batch or single row. A failure returns false after every
            // header has been written.
            if (m_toDB.ExecuteNonQuery(sb2.ToString()) <= 0) return false;

            // Reached only when every executed statement reported at least one affected row.
            return true;
        }

        /// <summary>Purchase slip migration</summary>
        private bool CV_buy_m_DAO(DataTable dtFrom, TableListItem _listItem ,ref int cntMidx)
        {
            // Opens the DAO session that daoWorkFinish closes at the end of this method. There is
            // no path that returns false in between.
            daoWorkBegin();

            DataRow row;
            string prevDealdate = string.Empty;                                 // key field (unconverted string)
            int prevOcode = -1;                                                 // key field (unconverted number)
            string prevDeallistno = "(NULL)";                                   // key field (unconverted, NULL allowed)
            string prevCcode = string.Empty;                                    // key field (unconverted, special case)
            string dealdate, deallistno, ccode;
            int ocode;
            int seq = 0;

            // Header migration
            Recordset rs = m_toDao.OpenRecordset(_listItem.ToTableName);

            // This uses the same adjacent-row grouping and seq rules as CV_buy_m_ADO, so both
            // targets get the same slips and dealseq values.
            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                row = dtFrom.Rows[i];

                dealdate = row["dealdate"].ToString();
                ocode = Convert.ToInt32(row["ocode"]);
                deallistno = row["deallistno"].ToString();
                ccode = row["ccode"].ToString();

                if ((dealdate == prevDealdate) && (ocode == prevOcode) && (deallistno == prevDeallistno) && (ccode == prevCcode))
                {
                    // Same key, so continue
                    Progress1.Increment(1);
                    continue;
                }

                if (prevDealdate != dealdate)
                {
                    prevDealdate = dealdate;
                    seq = 0;
                }
                if (prevOcode != ocode)
                {
                    prevOcode = ocode;
                    seq = 0;
                }
                if (prevDeallistno != deallistno)
                {
                    prevDeallistno = deallistno;
                }
                if (prevCcode != ccode)
                {
                    prevCcode = ccode;
                }

                seq++;

                // Each new slip becomes one recordset row. AddNew starts it and Update commits it,
                // and every field must be set between the two calls.
                rs.AddNew();
                rs.Fields["dealdate"].Value = dealdate;
                rs.Fields["dealseq"].Value = seq;
                rs.Fields["dealnum"].Value = deallistno;
                rs.Fields["ccode"].Value = GetCustomerCode(ccode);
                rs.Fields["ocode"].Value = ocode;
                rs.Fields["input_type"].Value = GetInputType(row["input_type"]);
                rs.Fields["receipt_yn"].Value = (deallistno == string.Empty) ? 0 : 1;
                // The timestamp is taken on the client for each record, while the ADO path writes
                // NOW() into the SQL text.
                rs.Fields["data_created"].Value = DateTime.Now;
                rs.Fields["data_creator"].Value = GetEmployeeCode(row["regucode"]);
                rs.Fields["data_updater"].Value = GetEmployeeCode(row["regucode"]);
                rs.Update();

                Progress1.Increment(1);
            }

            // The header recordset is closed before the detail recordset is opened on the same DAO
            // connection.
            rs.Close();

            // Detail migration
            prevDealdate = string.Empty;
            prevOcode = -1;
            prevDeallistno = "(NULL)";
            prevCcode = string.Empty;
            seq = 0;

            // The detail table name is fixed here, while the header table name comes from
            // _listItem.
            rs = m_toDao.OpenRecordset("buy_d");

            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                row = dtFrom.Rows[i];

                dealdate = row["dealdate"].ToString();
                ocode = Convert.ToInt32(row["ocode"]);
                deallistno = row["deallistno"].ToString();
                ccode = row["ccode"].ToString();

                // Same boundary test as the header loop above. It advances cntMidx once per slip
                // so the detail rows line up with the headers that were just added.
                if ((dealdate != prevDealdate) || (ocode != prevOcode) || (deallistno != prevDeallistno) || (ccode != prevCcode))
                {
                    cntMidx++;
                    seq = 0;

                    if (prevDealdate != dealdate)
                    {
                        prevDealdate = dealdate;
                    }
                    if (prevOcode != ocode)
                    {
                        prevOcode = ocode;
                    }
                    if (prevDeallistno != deallistno)
                    {
                        prevDeallistno = deallistno;
                    }
                    if (prevCcode != ccode)
                    {
                        prevCcode = ccode;
                    }
                }

                seq++;

                double sup_amt = (double)row["amount"];
                double vat = (double)row["tax"];
                double tot_amt = (double)row["total"];

                // Same discount split as the ADO path. Example: a taxed line totalling 2200 with a
                // non-zero dc becomes sup_amt 2000 and vat 200.
                if ((double)row["dc"] != 0)
                {
                    if (vat == 0)
                    {
                        sup_amt = tot_amt;
                    }
                    else
                    {
                        sup_amt = Math.Round(tot_amt / 1.1, 0, MidpointRounding.AwayFromZero);
                        vat = tot_amt - sup_amt;
                    }
                }

                // Each source row becomes one detail record, and midx is the running counter set
                // at the slip boundary.
                rs.AddNew();
                rs.Fields["midx"].Value = cntMidx;
                rs.Fields["seq"].Value = seq;
                rs.Fields["pcode"].Value = GetProductCode(row["pcode"]);
                rs.Fields["pname"].Value = row["pname"];
                rs.Fields["pnorm"].Value = row["pnorm"];
                rs.Fields["qty"].Value = row["qnt"];
                rs.Fields["price"].Value = row["price"];
                rs.Fields["sup_amt"].Value = sup_amt;
                rs.Fields["vat"].Value = vat;
                rs.Fields["dc"].Value = row["dc"];
                rs.Fields["tot_amt"].Value = row["total"];
                rs.Fields["tax_type"].Value = row["taxmode"];
                // scode and gcode are converted to int before assignment here, while the ADO path
                // passes the raw values.
                rs.Fields["scode"].Value = Convert.ToInt32(row["scode"]);
                rs.Fields["charge_code"].Value = GetEmployeeCode(row["charge"]);
                rs.Fields["gcode"].Value = Convert.ToInt32(row["gcode"]);
                rs.Fields["box_qty"].Value = row["boxqnt"];
                rs.Fields["pce_qty"].Value = row["piceqnt"];
                rs.Fields["input_type"].Value = GetInputType(row["input_type"]);
                rs.Fields["remarks"].Value = row["prnbigo"];
                rs.Fields["taxno"].Value = GetTaxMidxBuy(row["taxlistno"]);
                rs.Fields["data_created"].Value = DateTime.Now;
                rs.Fields["data_creator"].Value = GetEmployeeCode(row["regucode"]);
                rs.Fields["data_updater"].Value = GetEmployeeCode(row["regucode"]);
                rs.Fields["j2_code"].Value = row["code"];
                rs.Update();

                Progress1.Increment(1);
            }

            rs.Close();

            // Closes the DAO session begun at the start of the method, after both recordsets are
            // closed.
            daoWorkFinish();

            // The DAO path reports success whenever it completes. A failing DAO call surfaces as
            // an exception rather than a false return.
            return true;
        }

        /// <summary>Receipt slip migration</summary>
        private bool CV_receive(TableListItem _listItem)
        {
            // Ready is given nidx as its key column. A false result aborts this table's migration.
            if (Ready(_listItem, string.Empty, "nidx") == false) return false;
            // An empty source counts as success, and no query or insert is run.
            if (_listItem.FromDataCount == 0) return true;

            // All source rows are loaded into memory at once, ordered by code, and the using block
            // disposes the table after the writer returns.
            using (DataTable dtFrom = m_fromDB.GetDataTable("SELECT * FROM " + _listItem.FromTableName + " ORDER BY code", true))
            {
                // This second empty check covers the case where the loaded query returns no rows
                // even though the earlier count did not.
                if (dtFrom.Rows.Count == 0) return true;

                // Only a Microsoft Access target goes through DAO. Every other database kind,
                // MySQL included, goes through the ADO string builder.
                if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                {
                    // Master database registration (DAO)
                    if (CV_receive_DAO(dtFrom, _listItem) == false) return false;
                }
                else
                {
                    // Master database registration (ADO)
                    if (CV_receive_ADO(dtFrom) == false) return false;
                }
            }

            return true;
        }

        /// <summary>Receipt slip migration</summary>
        private bool CV_receive_ADO(DataTable dtFrom)
        {
            // Same two-buffer scheme as the purchase writer. sb holds one tuple and sb2 holds the
            // statement being batched.
            StringBuilder sb = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();

            // The column list and value order must match the appends below one for one. nidx is
            // written explicitly from the source code.
            sb2.Append("INSERT INTO receive (nidx, ocode, dealdate, ccode, dealtype, amount, dc, total, fee, savepoint, usepoint, subcode, submemo, billnote_code, card_code, bankbook_code, expiredate, charge_code, remarks, dealidx, gcode, input_type, cancel_flag, ret_pair_nidx, data_created, data_creator, data_updater, userstype) VALUES (");

            DataRow row;

            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                row = dtFrom.Rows[i];

                sb.Clear();
                
                int dealtype;
                // Maps the source type to dealtype. 1 becomes 0, 2 to 4 become 3, 5 becomes 1, 6
                // becomes 2, 7 becomes 4, and anything else becomes 0. Convert.ToSByte throws on
                // DBNull or on values outside -128 to 127.
                switch (Convert.ToSByte(row["type"]))
                {
                    case 1:
                        dealtype = 0;
                        break;
                    case 2:
                    case 3:
                    case 4:
                        dealtype = 3;
                        break;
                    case 5:
                        dealtype = 1;
                        break;
                    case 6:
                        dealtype = 2;
                        break;
                    case 7:
                        dealtype = 4;
                        break;
                    default:
                        dealtype = 0;
                        break;
                }
                
                // total is the sum of the cash amount, the discount and the points used. Example:
                // amount 9000, dc 500 and usepoint 500 give 10000. The casts need double columns.
                double total = (double)row["amount"] + (double)row["dc"] + (double)row["usepoint"];

                string subcode = row["subcode"].ToString();
                string billnote_code = null;
                int? card_code = null;
                int? bank_code = null;

                // The type also decides how subcode is read. For 2 to 4 it is kept as the bill
                // note code when non-empty. For 5 it is replaced by the looked-up card code. For 6
                // it is parsed as the bankbook code. Other types leave all three codes null.
                switch (Convert.ToSByte(row["type"]))
                {
                    case 2:
                    case 3:
                    case 4:
                        if (subcode != string.Empty)
                        {
                            billnote_code = subcode;
                        }
                        break;
                    case 5:
                        // subcode is overwritten with the card code's text, so the stored subcode
                        // for card receipts is the converted code, not the source value.
                        card_code = GetCardCode(subcode, 1);
                        subcode = card_code.ToString();
                        break;
                    case 6:
                        // int.Parse throws on an empty or non-numeric subcode, which ends the
                        // migration for any type 6 row that lacks a numeric code.
                        bank_code = int.Parse(subcode);
                        break;
                }


                // nidx is copied straight from the source code column, so source codes become
                // target keys unchanged.
                m_toDB.InsertAppendN(sb, row["code"]);                                   // nidx
                m_toDB.InsertAppendN(sb, row["ocode"]);                                 // ocode
                // Date columns go through InsertAppendD, the date appender, instead of the numeric
                // or text appenders.
                m_toDB.InsertAppendD(sb, row["dealdate"]);                              // dealdate
                m_toDB.InsertAppendN(sb, GetCustomerCode(row["ccode"]));                 // ccode
                m_toDB.InsertAppendN(sb, dealtype);                                     // dealtype
                m_toDB.InsertAppendN(sb, row["amount"]);                                // amount
                m_toDB.InsertAppendN(sb, row["dc"]);                                    // dc
                m_toDB.InsertAppendN(sb, total);                                        // total
                m_toDB.InsertAppendN(sb, row["fee"]);                                   // fee
                m_toDB.InsertAppendN(sb, row["savepoint"]);                             // savepoint
                m_toDB.InsertAppendN(sb, row["usepoint"]);                              // usepoint
                m_toDB.InsertAppendA(sb, subcode);                                      // subcode
                m_toDB.InsertAppendA(sb, row["subMemo"]);                               // submemo
                m_toDB.InsertAppendA(sb, billnote_code);                                // billnote_code
                m_toDB.InsertAppendN(sb, card_code);                                    // card_code
                m_toDB.InsertAppendN(sb, bank_code);                                    // bankbook_code
                m_toDB.InsertAppendD(sb, row["expiredate"]);                            // expiredate
                m_toDB.InsertAppendN(sb, GetEmployeeCode(row["charge"]));                         // charge_code
                m_toDB.InsertAppendA(sb, row["bigo"]);                                  // remarks
                // dealidx links the receipt to a sale slip found from the source deallistno
                // through GetSaleMidxByDeallistno.
                m_toDB.InsertAppendN(sb, GetSaleMidxByDeallistno(row["deallistno"]));                            // dealidx
                m_toDB.InsertAppendN(sb, row["gcode"]);                                 // gcode
                m_toDB.InsertAppendN(sb, GetInputType(row["input_type"]));              // input_type
                m_toDB.InsertAppendN(sb, row["cancel_flag"]);                           // cancel_flag
                m_toDB.InsertAppendN(sb, row["ret_pair_code"]);                         // ret_pair_nidx
                m_toDB.InsertAppendN(sb, "NOW()");                                      // data_created
                m_toDB.InsertAppendN(sb, GetEmployeeCode(row["regucode"]));                       // data_creator
                m_toDB.InsertAppendN(sb, GetEmployeeCode(row["regucode"]));                       // data_updater
                m_toDB.InsertAppendA(sb, row["userstype"]);                             // userstype

                sb.Append(")");

                // Same flush-then-append rule as the purchase writer. Multi-row statements are
                // used only on MySQL with m_useMultiInsert set and while sb2 is within
                // SQL_MAX_PACKET.
                if ((m_toDB.DataBaseKind != Database.DbTypes.MySQL) ||
                    (sb2.Length > SQL_MAX_PACKET) ||
                    !m_useMultiInsert)
                {
                    // No multi-row INSERT
                    if (sb2.ToString() != "INSERT INTO receive (nidx, ocode, dealdate, ccode, dealtype, amount, dc, total, fee, savepoint, usepoint, subcode, submemo, billnote_code, card_code, bankbook_code, expiredate, charge_code, remarks, dealidx, gcode, input_type, cancel_flag, ret_pair_nidx, data_created, data_creator, data_updater, userstype) VALUES (")
                    {
                        // Executes the statement gathered before this row. A count of zero or less
                        // aborts with rows already committed.
                        if (m_toDB.ExecuteNonQuery(sb2.ToString()) <= 0) return false;
                        sb2.Clear();
                        sb2.Append("INSERT INTO receive (nidx, ocode, dealdate, ccode, dealtype, amount, dc, total, fee, savepoint, usepoint, subcode, submemo, billnote_code, card_code, bankbook_code, expiredate, charge_code, remarks, dealidx, gcode, input_type, cancel_flag, ret_pair_nidx, data_created, data_creator, data_updater, userstype) VALUES (");
                    }
                }
                else
                {
                    // Every source row produces a tuple here, so any i above 0 means sb2 already
                    // holds one, unless the flush branch just reset it.
                    if (i > 0)
                    {
                        sb2.Append(", (");
                    }
                }

                sb2.Append(sb.ToString());

                Progress1.Increment(1);
            }

            // Sends the final pending statement.
            if (m_toDB.ExecuteNonQuery(sb2.ToString()) <= 0) return false;

            return true;
        }

        /// <summary>Receipt slip migration</summary>
        private bool CV_receive_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            // Opens the DAO session that daoWorkFinish closes after the recordset is closed.
            daoWorkBegin();

            DataRow row;

            // The recordset is opened on the target table named in _listItem.
            Recordset rs = m_toDao.OpenRecordset(_listItem.ToTableName);

            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                row = dtFrom.Rows[i];

                int dealtype;
                // Same type-to-dealtype table as CV_receive_ADO. Both paths must be changed
                // together to keep Access and other targets consistent.
                switch (Convert.ToSByte(row["type"]))
                {
                    case 1:
                        dealtype = 0;
                        break;
                    case 2:
                    case 3:
                    case 4:
                        dealtype = 3;
                        break;
                    case 5:
                        dealtype = 1;
                        break;
                    case 6:
                        dealtype = 2;
                        break;
                    case 7:
                        dealtype = 4;
                        break;
                    default:
                        dealtype = 0;
                        break;
                }

                string subcode = row["subcode"].ToString();
                string billnote_code = null;
                int? card_code = null;
                int? bank_code = null;

                // Same subcode rules as the ADO path, including the int.Parse on type 6 and the
                // replacement of subcode for cards.
                switch (Convert.ToSByte(row["type"]))
                {
                    case 2:
                    case 3:
                    case 4:
                        if (subcode != string.Empty)
                        {
                            billnote_code = subcode;
                        }
                        break;
                    case 5:
                        card_code = GetCardCode(subcode, 1);
                        subcode = card_code.ToString();
                        break;
                    case 6:
                        bank_code = int.Parse(subcode);
                        break;
                }

                // Computed after the subcode switch here, but it depends only on the amounts, so
                // the order does not change the result.
                double total = (double)row["amount"] + (double)row["dc"] + (double)row["usepoint"];

                rs.AddNew();
                // code and ocode are converted to int for the DAO fields, while the ADO path
                // passes them as they come.
                rs.Fields["nidx"].Value = Convert.ToInt32(row["code"]);
                rs.Fields["ocode"].Value = Convert.ToInt32(row["ocode"]);
                // dealdate is assigned as the raw source value, while expiredate below goes
                // through GetDateEmptyToNull.
                rs.Fields["dealdate"].Value = row["dealdate"];
                rs.Fields["ccode"].Value = GetCustomerCode(row["ccode"]);
                rs.Fields["dealtype"].Value = dealtype;
                rs.Fields["amount"].Value = row["amount"];
                rs.Fields["dc"].Value = row["dc"];
                rs.Fields["total"].Value = total;
                rs.Fields["fee"].Value = row["fee"];
                rs.Fields["savepoint"].Value = row["savepoint"];
                rs.Fields["usepoint"].Value = row["usepoint"];
                rs.Fields["subcode"].Value = subcode;
                rs.Fields["submemo"].Value = row["subMemo"];
                rs.Fields["billnote_code"].Value = billnote_code;
                rs.Fields["card_code"].Value = card_code;
                rs.Fields["bankbook_code"].Value = bank_code;
                // The DAO path passes expiredate through GetDateEmptyToNull, while the ADO path
                // hands the raw value to InsertAppendD.
                rs.Fields["expiredate"].Value = GetDateEmptyToNull(row["expiredate"]);
                rs.Fields["charge_code"].Value = GetEmployeeCode(row["charge"]);
                rs.Fields["remarks"].Value = row["bigo"];
                // Same sale slip lookup as the ADO path, so a receipt points at the sale found for
                // its deallistno.
                rs.Fields["dealidx"].Value = GetSaleMidxByDeallistno(row["deallistno"]);
                rs.Fields["gcode"].Value = Convert.ToInt32(row["gcode"]);
                rs.Fields["input_type"].Value = GetInputType(row["input_type"]);
                rs.Fields["cancel_flag"].Value = row["cancel_flag"];
                rs.Fields["ret_pair_nidx"].Value = row["ret_pair_code"];
                rs.Fields["data_created"].Value = DateTime.Now;
                rs.Fields["data_creator"].Value = GetEmployeeCode(row["regucode"]);
                rs.Fields["data_updater"].Value = GetEmployeeCode(row["regucode"]);
                rs.Fields["userstype"].Value = row["userstype"];
                rs.Update();

                Progress1.Increment(1);
            }

            // The recordset is closed before the DAO session ends.
            rs.Close();

            // Ends the session begun at the top of the method.
            daoWorkFinish();

            return true;
        }

        /// <summary>Payment slip migration</summary>
        private bool CV_payment(TableListItem _listItem)
        {
            // Payment migration uses the same Ready key column, nidx, as receipts.
            if (Ready(_listItem, string.Empty, "nidx") == false) return false;
            if (_listItem.FromDataCount == 0) return true;

            // Source rows are read in code order and kept in memory for the writer.
            using (DataTable dtFrom = m_fromDB.GetDataTable("SELECT * FROM " + _listItem.FromTableName + " ORDER BY code", true))
            {
                if (dtFrom.Rows.Count == 0) return true;

                // Access targets use DAO and every other target uses ADO, as for receipts.
                if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                {
                    // Master database registration (DAO)
                    if (CV_payment_DAO(dtFrom, _listItem) == false) return false;
                }
                else
                {
                    // Master database registration (ADO)
                    if (CV_payment_ADO(dtFrom) == false) return false;
                }
            }

            return true;
        }

        /// <summary>Payment slip migration</summary>
        private bool CV_payment_ADO(DataTable dtFrom)
        {
            // Same two-buffer batching scheme as CV_receive_ADO.
            StringBuilder sb = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();

            // Unlike the receipt insert, this column list has no nidx, dealidx, cancel_flag or
            // ret_pair_nidx, so the source code is not carried into the payment rows.
            sb2.Append("INSERT INTO payment (ocode, dealdate, ccode, dealtype, amount, dc, total, fee, savepoint, usepoint, subcode, submemo, billnote_code, card_code, bankbook_code, expiredate, charge_code, remarks, gcode, input_type, data_created, data_creator, data_updater, userstype) VALUES (");

            DataRow row;

            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                row = dtFrom.Rows[i];

                sb.Clear();

                int dealtype;
                // Same type-to-dealtype table as the receipt writers.
                switch (Convert.ToSByte(row["type"]))
                {
                    case 1:
                        dealtype = 0;
                        break;
                    case 2:
                    case 3:
                    case 4:
                        dealtype = 3;
                        break;
                    case 5:
                        dealtype = 1;
                        break;
                    case 6:
                        dealtype = 2;
                        break;
                    case 7:
                        dealtype = 4;
                        break;
                    default:
                        dealtype = 0;
                        break;
                }

                string subcode = row["subcode"].ToString();
                string billnote_code = null;
                int? card_code = null;
                int? bank_code = null;

                // Same subcode rules as for receipts, except that the card lookup below passes
                // CardAcctGubun.Withdraw instead of 1.
                switch (Convert.ToSByte(row["type"]))
                {
                    case 2:
                    case 3:
                    case 4:
                        if (subcode != string.Empty)
                        {
                            billnote_code = subcode;
                        }
                        break;
                    case 5:
                        // subcode becomes the card code's text, so the looked-up code is stored in
                        // both subcode and card_code.
                        card_code = GetCardCode(subcode, (sbyte)CardAcctGubun.Withdraw);
                        subcode = card_code.ToString();
                        break;
                    case 6:
                        bank_code = int.Parse(subcode);
                        break;
                }

                // total is amount plus dc plus usepoint. Example: 4800 + 200 + 0 gives 5000.
                double total = (double)row["amount"] + (double)row["dc"] + (double)row["usepoint"];

                m_toDB.InsertAppendN(sb, row["ocode"]);                                 // ocode
                m_toDB.InsertAppendD(sb, row["dealdate"]);                              // dealdate
                m_toDB.InsertAppendN(sb, GetCustomerCode(row["ccode"]));                 // ccode
                m_toDB.InsertAppendN(sb, dealtype);                                     // dealtype
                m_toDB.InsertAppendN(sb, row["amount"]);                                // amount
                m_toDB.InsertAppendN(sb, row["dc"]);                                    // dc
                m_toDB.InsertAppendN(sb, total);                                        // total
                m_toDB.InsertAppendN(sb, row["fee"]);                                   // fee
                m_toDB.InsertAppendN(sb, row["savepoint"]);                             // savepoint
                m_toDB.InsertAppendN(sb, row["usepoint"]);                              // usepoint
                m_toDB.InsertAppendA(sb, subcode);                                      // subcode
                m_toDB.InsertAppendA(sb, row["subMemo"]);                               // submemo
                m_toDB.InsertAppendA(sb, billnote_code);                                // billnote_code
                m_toDB.InsertAppendN(sb, card_code);                                    // card_code
                m_toDB.InsertAppendN(sb, bank_code);                                    // bankbook_code
                m_toDB.InsertAppendD(sb, row["expiredate"]);                            // expiredate
                m_toDB.InsertAppendN(sb, GetEmployeeCode(row["charge"]));                         // charge_code
                m_toDB.InsertAppendA(sb, row["bigo"]);                                  // remarks
                m_toDB.InsertAppendN(sb, row["gcode"]);                                 // gcode
                m_toDB.InsertAppendN(sb, GetInputType(row["input_type"]));              // input_type
                m_toDB.InsertAppendN(sb, "NOW()");                                      // data_created
                m_toDB.InsertAppendN(sb, GetEmployeeCode(row["regucode"]));                       // data_creator
                m_toDB.InsertAppendN(sb, GetEmployeeCode(row["regucode"]));                       // data_updater
                m_toDB.InsertAppendA(sb, row["userstype"]);                             // userstype

                sb.Append(")");

                // Flush rule shared with the other ADO writers. The statement is executed before
                // this row's tuple is appended whenever multi-row mode is off or the size limit
                // has been passed.
                if ((m_toDB.DataBaseKind != Database.DbTypes.MySQL) ||
                    (sb2.Length > SQL_MAX_PACKET) ||
                    !m_useMultiInsert)
                {
                    // No multi-row INSERT
                    if (sb2.ToString() != "INSERT INTO payment (ocode, dealdate, ccode, dealtype, amount, dc, total, fee, savepoint, usepoint, subcode, submemo, billnote_code, card_code, bankbook_code, expiredate, charge_code, remarks, gcode, input_type, data_created, data_creator, data_updater, userstype) VALUES (")
                    {
                        if (m_toDB.ExecuteNonQuery(sb2.ToString()) <= 0) return false;
                        sb2.Clear();
                        sb2.Append("INSERT INTO payment (ocode, dealdate, ccode, dealtype, amount, dc, total, fee, savepoint, usepoint, subcode, submemo, billnote_code, card_code, bankbook_code, expiredate, charge_code, remarks, gcode, input_type, data_created, data_creator, data_updater, userstype) VALUES (");
                    }
                }
                else
                {
                    if (i > 0)
                    {
                        sb2.Append(", (");
                    }
                }

                sb2.Append(sb.ToString());

                Progress1.Increment(1);
            }

            // Sends the last payment statement. A non-positive count returns false.
            if (m_toDB.ExecuteNonQuery(sb2.ToString()) <= 0) return false;

            return true;
        }

        /// <summary>Payment slip migration</summary>
        private bool CV_payment_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            // Opens the DAO session closed by daoWorkFinish.
            daoWorkBegin();

            DataRow row;

            // Rows are added to the target table named in _listItem.
            Recordset rs = m_toDao.OpenRecordset(_listItem.ToTableName);

            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                row = dtFrom.Rows[i];

                int dealtype;
                switch (Convert.ToSByte(row["type"]))
                {
                    case 1:
                        dealtype = 0;
                        break;
                    case 2:
                    case 3:
                    case 4:
                        dealtype = 3;
                        break;
                    case 5:
                        dealtype = 1;
                        break;
                    case 6:
                        dealtype = 2;
                        break;
                    case 7:
                        dealtype = 4;
                        break;
                    default:
                        dealtype = 0;
                        break;
                }

                string subcode = row["subcode"].ToString();
                string billnote_code = null;
                int? card_code = null;
                int? bank_code = null;

                // Subcode rules match CV_payment_ADO, including the Withdraw card lookup.
                switch (Convert.ToSByte(row["type"]))
                {
                    case 2:
                    case 3:
                    case 4:
                        if (subcode != string.Empty)
                        {
                            billnote_code = subcode;
                        }
                        break;
                    case 5:
                        // For card payments the stored subcode is the converted card code.
                        card_code = GetCardCode(subcode, (sbyte)CardAcctGubun.Withdraw);
                        subcode = card_code.ToString();
                        break;
                    case 6:
                        bank_code = int.Parse(subcode);
                        break;
                }

                double total = (double)row["amount"] + (double)row["dc"] + (double)row["usepoint"];

                rs.AddNew();
                // No nidx is set here, matching the ADO payment insert.
                rs.Fields["ocode"].Value = Convert.ToInt32(row["ocode"]);
                rs.Fields["dealdate"].Value = row["dealdate"];
                rs.Fields["ccode"].Value = GetCustomerCode(row["ccode"]);
                rs.Fields["dealtype"].Value = dealtype;
                rs.Fields["amount"].Value = row["amount"];
                rs.Fields["dc"].Value = row["dc"];
                rs.Fields["total"].Value = total;
                rs.Fields["fee"].Value = row["fee"];
                rs.Fields["savepoint"].Value = row["savepoint"];
                rs.Fields["usepoint"].Value = row["usepoint"];
                rs.Fields["subcode"].Value = subcode;
                rs.Fields["submemo"].Value = row["subMemo"];
                rs.Fields["billnote_code"].Value = billnote_code;
                rs.Fields["card_code"].Value = card_code;
                rs.Fields["bankbook_code"].Value = bank_code;
                // Empty expire dates go through GetDateEmptyToNull on this path only.
                rs.Fields["expiredate"].Value = GetDateEmptyToNull(row["expiredate"]);
                rs.Fields["charge_code"].Value = GetEmployeeCode(row["charge"]);
                rs.Fields["remarks"].Value = row["bigo"];
                rs.Fields["gcode"].Value = Convert.ToInt32(row["gcode"]);
                rs.Fields["input_type"].Value = GetInputType(row["input_type"]);
                rs.Fields["data_created"].Value = DateTime.Now;
                rs.Fields["data_creator"].Value = GetEmployeeCode(row["regucode"]);
                rs.Fields["data_updater"].Value = GetEmployeeCode(row["regucode"]);
                rs.Fields["userstype"].Value = row["userstype"];
                rs.Update();

                Progress1.Increment(1);
            }

            rs.Close();

            // Ends the DAO session after the recordset is closed.
            daoWorkFinish();

            // Always returns true. DAO errors surface as exceptions.
            return true;
        }

        /// <summary>Provisional estimate processing</summary>
        private bool CV_estimate_m(TableListItem _listItem)
        {
            // sb is used only for the UPDATE built after the rows are copied.
            StringBuilder sb = new StringBuilder();

            //Delete all estimate details first
            TruncateForce("estimate_d");

            // estimate_d has already been emptied by TruncateForce at this point, so a false Ready
            // still leaves the detail table empty.
            if (Ready(_listItem, string.Empty, "midx") == false) return false;
            if (_listItem.FromDataCount == 0) return true;

            // The estimate headers are read in code order and kept in memory for the writer.
            using (DataTable dtFrom = m_fromDB.GetDataTable("SELECT * FROM " + _listItem.FromTableName + " ORDER BY code", true))
            {
                if (dtFrom.Rows.Count == 0) return true;

                // Access targets go through DAO and every other target goes through ADO.
                if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                {
                    // Master database registration (DAO)
                    if (CV_estimate_m_DAO(dtFrom, _listItem) == false) return false;
                }
                else
                {
                    // Master database registration (ADO)
                    if (CV_estimate_m_ADO(dtFrom) == false) return false;
                }
            }

            // Where the estimate's company name is blank, take it from the customer master
            sb.Clear();
            // Runs for both the DAO and ADO paths, but only when rows were copied. The early
            // returns above skip it.
            sb.Append("UPDATE estimate_m e");
            sb.Append(" INNER JOIN customers c ON e.ccode = c.code");
            sb.Append(" SET e.comp_name = c.comp_alias");
            sb.Append(", e.telno = c.telno");
            sb.Append(", e.faxno = c.faxno");
            sb.Append(", e.email = c.email");
            // Only estimates with an empty company name are filled. comp_name, telno, faxno and
            // email all come from the matched customer row, so existing phone, fax and email
            // values on those estimates are overwritten too.
            sb.Append(" WHERE e.comp_name = ''");
            // The affected count is ignored, so an update that changes no rows does not fail the
            // step.
            m_toDB.ExecuteNonQuery(sb.ToString());

            // Returns true once the copy succeeded, whatever the UPDATE did.
            return true;
        }
    }
}
