/*
 * Copies buy and sale order detail lines and stock adjustment, stock count, stock move and stock
 * move plan records from the source database into the target tables. Each converter takes source
 * rows as a DataTable. When the target is Microsoft Access it writes record by record through a
 * DAO Recordset. Otherwise it builds INSERT statements as text, joining several rows into one
 * statement only when the target is MySQL and multi-insert is on. Order details are split by the
 * part column: part 0 goes to the buy tables and part 1 to the sale tables. For each part the
 * detail rows are written first, then delivery rows derived from the detail rows, then rows from
 * the delivery history table. Each SQL-text writer returns false as soon as a statement reports no
 * affected rows.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Interop.Access.Dao;
using MjLibWinform;
using MjLibWinform.DB;
using System.Data;
using DbTypes = MjLibWinform.DB.Database.DbTypes;

namespace ValtaVex {
    internal partial class DbConvertWork {
        // buyorder, saleorder
        private bool CV_sale_ord_d_ADO(DataTable dtFrom, DataTable dtFrom2) {
            // For each part this writes buy_ord_d or sale_ord_d rows as SQL text, then delivery
            // rows into the matching _sd table, then more _sd rows from the history table dtFrom2.
            // sb holds the pending INSERT statement and sb_from holds the VALUES tuple being built
            // for the current row. A failed statement returns false at once, so later passes and
            // parts are not processed.
            StringBuilder sb_from = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            DataRow dtRow;
            string tbNameOd = null, tbNameSdDelivery = null, headSql;
            // The tax block reassigns supAmt, vat and totAmt on every row, so no amount carries
            // over from one detail line to the next.
            double supAmt = 0, vat = 0, totAmt = 0;

            // Only part values 0 and 1 are selected. A part with no detail rows is skipped whole,
            // including its history rows in dtFrom2, because the continue comes before the history
            // pass.
            for(int i = 0; i < 2; i++) {
                // Sorting by ordno and then seq keeps each order's lines together and in sequence
                // within the inserted batches.
                var rows = dtFrom.Select("`part` = " + i.ToString(), "ordno, seq");
                if(rows.Length == 0) {
                    continue;
                }

                if(i == 0) {
                    tbNameOd = "buy_ord_d";
                    // The _sd table chosen here is used by both the delivery pass and the history
                    // pass of the same part.
                    tbNameSdDelivery = "buy_ord_sd";
                } else {
                    tbNameOd = "sale_ord_d";
                    tbNameSdDelivery = "sale_ord_sd";
                }

                sb.Clear();
                // headSql is kept on its own so an empty batch can be recognised by comparing sb
                // with it, and so sb can be reset to it after each flush.
                headSql = "INSERT INTO " + tbNameOd + " (midx, seq, pcode, pname, pnorm, qty, price, sup_amt, " +
                    "vat, tot_amt, tax_type, box_qty, pce_qty, input_type, remarks, out_tot_qty, delivery_qty, " +
                    "cancel_qty, data_created) VALUES (";
                sb.Append(headSql);

                for(int j = 0; j < rows.Length; j++) {
                    dtRow = rows[j];
                    sb_from.Clear();

                    // 과세구분에 따라 공급가액, 부가세, 합계금액을 계산한다.
                    totAmt = Convert.ToDouble(dtRow["ordqnt"]) * Convert.ToDouble(dtRow["price"]);
                    // totAmt starts as ordqnt × price. When p_taxmode is 1, c_taxmode picks the
                    // split: 0 adds no VAT, 2 adds 10% on top, and 1 or any other value treats
                    // totAmt as VAT-inclusive. For ordqnt 3 and price 1000, case 2 gives sup 3000,
                    // vat 300, tot 3300. Case 1 gives sup round(2727.27) = 2727, vat 273, tot
                    // 3000. Any p_taxmode other than 1 gives vat 0.
                    if(Convert.ToSByte(dtRow["p_taxmode"]) == 1) {
                        switch(Convert.ToSByte(dtRow["c_taxmode"])) {
                            case 0:
                                supAmt = totAmt;
                                vat = 0;
                                break;
                            case 2:
                                supAmt = totAmt;
                                // AwayFromZero makes an exact .5 result round up to the next whole
                                // number instead of to the even one, as the default rounding
                                // would.
                                vat = Math.Round(supAmt * 0.1, 0, MidpointRounding.AwayFromZero);
                                totAmt = supAmt + vat;
                                break;
                            case 1:
                            default:
                                // vat is the remainder rather than a separately rounded value, so
                                // sup_amt plus vat reproduces the original totAmt.
                                supAmt = Math.Round(totAmt / 1.1, 0, MidpointRounding.AwayFromZero);
                                vat = totAmt - supAmt;
                                break;
                        }
                    } else {
                        supAmt = totAmt;
                        vat = 0;
                    }

                    double boxQty, pceQty;
                    // The order quantity and packqnt as the pack size go in; boxQty and pceQty
                    // come back as out values and fill box_qty and pce_qty.
                    CalculateQtyToBox(Convert.ToDouble(dtRow["ordqnt"]), Convert.ToInt32(dtRow["packqnt"]), // 포장단위
                        out boxQty, out pceQty);

                    double outTotQty, deliveryQty, cancelQty;
                    // For lines whose delivery date is empty but whose delqnt is nonzero,
                    // GetSaleOrdDeliveryQty reads the quantities from dtFrom2.
                    GetSaleOrdDeliveryQty(dtRow, dtFrom2, out outTotQty, out deliveryQty, out cancelQty);

                    // Values must be appended in the same order as the column list in headSql.
                    // InsertAppendA is used for the text columns, and InsertAppendN for numbers
                    // and for the NOW() expression.
                    m_toDB.InsertAppendN(sb_from, dtRow["ordno"]); // midx
                    m_toDB.InsertAppendN(sb_from, dtRow["seq"]); // seq
                    m_toDB.InsertAppendN(sb_from, GetProductCode(dtRow["pcode"])); // pcode
                    m_toDB.InsertAppendA(sb_from, dtRow["pname"]); // pname
                    m_toDB.InsertAppendA(sb_from, dtRow["pnorm"]); // pnorm
                    m_toDB.InsertAppendN(sb_from, dtRow["ordqnt"]); // qty
                    m_toDB.InsertAppendN(sb_from, dtRow["price"]); // price
                    m_toDB.InsertAppendN(sb_from, supAmt); // sup_amt, double
                    m_toDB.InsertAppendN(sb_from, vat); // vat, double, 세율은 10%로 일정
                    m_toDB.InsertAppendN(sb_from, totAmt); // tot_amt, double
                    m_toDB.InsertAppendN(sb_from, dtRow["p_taxmode"]); // tax_type, sbyte, OLD: p_taxmode
                    m_toDB.InsertAppendN(sb_from, boxQty); // box_qty, double
                    m_toDB.InsertAppendN(sb_from, pceQty); // pce_qty, double
                    // input_type is fixed at 1 for every converted line.
                    m_toDB.InsertAppendN(sb_from, 1); // input_type, sbyte
                    m_toDB.InsertAppendA(sb_from, dtRow["bigo"]); // remarks
                    m_toDB.InsertAppendN(sb_from, outTotQty); // out_tot_qty
                    m_toDB.InsertAppendN(sb_from, deliveryQty); // delivery_qty
                    m_toDB.InsertAppendN(sb_from, cancelQty); // cancel_qty
                    // NOW() is evaluated by the target server when the statement runs, whereas the
                    // DAO path stamps the client's DateTime.Now.
                    m_toDB.InsertAppendN(sb_from, "NOW()"); // data_created

                    // The tuple has no opening parenthesis because headSql ends with "VALUES ("
                    // and every later tuple is preceded by the ", (" separator.
                    sb_from.Append(")");

                    // MySql max_allowed_packet크기보다 큰 쿼리는 실행할 수 없다.
                    if(m_toDB.DataBaseKind == DbTypes.MySQL && sb.Length <= SQL_MAX_PACKET && m_useMultiInsert) {
                        // A j > 0 test is enough here because every iteration ends by appending a
                        // tuple, so after the first row sb never holds headSql alone.
                        if(j > 0) {
                            sb.Append(", (");
                        }
                    } else if(sb.ToString() != headSql) {
                        if(m_toDB.ExecuteNonQuery(sb.ToString()) <= 0) {
                            return false;
                        }

                        sb.Clear();
                        sb.Append(headSql);
                    }

                    sb.Append(sb_from.ToString());
                    // Progress advances once per detail row; the delivery and history passes below
                    // do not move it.
                    Progress1.Increment(1);
                }

                // rows is non-empty at this point, so sb always holds at least the last tuple when
                // this final execute runs.
                if(m_toDB.ExecuteNonQuery(sb.ToString()) <= 0) {
                    return false;
                }

                //############################################################
                sb.Clear();
                // Second pass: writes up to two _sd rows per detail line from that line's own
                // delqnt, deltype and dealdate.
                headSql = "INSERT INTO " + tbNameSdDelivery + " (midx, seq, subseq, dealdate, dealtype, dealqty, " +
                    "data_created) VALUES (";
                sb.Append(headSql);
                // isAddComma records whether sb already holds a tuple in this pass. The j > 0 test
                // from the first pass cannot be used because skipped rows mean the first tuple
                // written may come at any j.
                bool isAddComma = false;
                for(int j = 0; j < rows.Length; j++) {
                    dtRow = rows[j];
                    sb_from.Clear();

                    double cancelQty = 0;
                    sbyte delType = Convert.ToSByte(dtRow["deltype"]);
                    double delQnt = Convert.ToDouble(dtRow["delqnt"]);
                    string dealDate = dtRow["dealdate"].ToString();

                    // 출고처리 시점에서 출고수량이 있으면 또는 출고, 출고취소 상태라면
                    if((delQnt != 0 && dealDate == string.Empty) || delType == 0 || delType > 2) {
                        continue;
                    }

                    int subSeq = 0;
                    // subSeq numbers one detail line's _sd rows from 1. A delivery row with
                    // dealtype 0 and dealqty delqnt is built only when delqnt is nonzero. With
                    // delqnt 0 and deltype 1, nothing is built and the subSeq check below skips
                    // the line.
                    if(delQnt != 0) {
                        m_toDB.InsertAppendN(sb_from, dtRow["ordno"]); // midx
                        m_toDB.InsertAppendN(sb_from, dtRow["seq"]); // seq
                        m_toDB.InsertAppendN(sb_from, ++subSeq); // subseq
                        m_toDB.InsertAppendA(sb_from, dealDate); // dealdate
                        m_toDB.InsertAppendN(sb_from, 0); // dealtype
                        m_toDB.InsertAppendN(sb_from, delQnt); // dealqty
                        m_toDB.InsertAppendN(sb_from, "NOW()"); // data_created
                        sb_from.Append(")");
                    }

                    // 출고취소건이 있으면
                    if(delType == 2) {
                        // The cancelled amount is the undelivered remainder. An order of 10 with 4
                        // delivered gives subseq 1 with dealtype 0 and qty 4, then subseq 2 with
                        // dealtype 1 and qty 6. With delqnt 0, the cancel row takes subseq 1 and
                        // the full 10.
                        cancelQty = Convert.ToDouble(dtRow["ordqnt"]) - delQnt;

                        // 출고등록과 출고취소를 동시에 할 수 있다. 즉 20개주문했는데 출고는 13이고 출고취소는 7이면, 20이 한줄 13이 한줄, 7이 한줄로 꼭 3개의 로우로 나누어진다.
                        if(subSeq == 1) {
                            if(sb.ToString() != headSql) {
                                sb.Append(", (");
                            }
                            sb.Append(sb_from.ToString());
                            isAddComma = true;

                            sb_from.Clear();
                        }

                        m_toDB.InsertAppendN(sb_from, dtRow["ordno"]); // midx
                        m_toDB.InsertAppendN(sb_from, dtRow["seq"]); // seq
                        m_toDB.InsertAppendN(sb_from, ++subSeq); // subseq
                        m_toDB.InsertAppendA(sb_from, dealDate); // dealdate
                        m_toDB.InsertAppendN(sb_from, 1); // dealtype
                        m_toDB.InsertAppendN(sb_from, cancelQty); // dealqty
                        m_toDB.InsertAppendN(sb_from, "NOW()"); // data_created
                        sb_from.Append(")");
                    }

                    // Nothing was built for this line, so sb and isAddComma stay as they were.
                    if(subSeq == 0) {
                        continue;
                    }

                    // MySql max_allowed_packet크기보다 큰 쿼리는 실행할 수 없다.
                    if(m_toDB.DataBaseKind == DbTypes.MySQL && sb.Length <= SQL_MAX_PACKET && m_useMultiInsert) {
                        if(isAddComma) {
                            sb.Append(", (");
                        }
                    } else if(sb.ToString() != headSql) {
                        if(m_toDB.ExecuteNonQuery(sb.ToString()) <= 0) {
                            return false;
                        }

                        sb.Clear();
                        sb.Append(headSql);
                    }

                    sb.Append(sb_from.ToString());
                    isAddComma = true;
                }

                // Unlike in the detail pass, every row may have been skipped, so the final execute
                // runs only if sb holds a tuple.
                if(sb.ToString() != headSql) {
                    if(m_toDB.ExecuteNonQuery(sb.ToString()) <= 0) {
                        return false;
                    }
                }

                //########## 출고이력 ##########
                var rows2 = dtFrom2.Select(string.Format("`part` = {0}", i), "ordno, parentseq, seq");
                if(rows2.Length != 0) {
                    sb.Clear();
                    headSql = "INSERT INTO " + tbNameSdDelivery + " (midx, seq, subseq, dealdate, dealtype, " +
                        "dealqty, data_created) VALUES (";
                    sb.Append(headSql);
                    // ordNo and parentSeq remember the current group. Starting them at 0 is
                    // harmless even if the first row's keys are 0, because subSeq also starts at
                    // 0.
                    int ordNo = 0, parentSeq = 0, subSeq = 0;
                    isAddComma = false;

                    for(int j = 0; j < rows2.Length; j++) {
                        dtRow = rows2[j];
                        sb_from.Clear();
                        sbyte delType = Convert.ToSByte(dtRow["deltype"]);

                        // 출고, 출고취소 상태만
                        if(delType == 0 || delType > 2) {
                            continue;
                        }

                        double delQty = Convert.ToDouble(dtRow["delqnt"]);
                        int orderNo = Convert.ToInt32(dtRow["ordno"]);
                        int parentSeqNo = Convert.ToInt32(dtRow["parentseq"]);

                        // A new (ordno, parentseq) pair restarts subseq at 1. For example, entries
                        // for ordno 5 with parentseq 1, 1 and then 2 get subseq 1, 2 and then 1.
                        if(ordNo != orderNo || parentSeq != parentSeqNo) {
                            subSeq = 0;
                            ordNo = orderNo;
                            parentSeq = parentSeqNo;
                        }

                        m_toDB.InsertAppendN(sb_from, orderNo); // midx
                        m_toDB.InsertAppendN(sb_from, parentSeqNo); // seq
                        m_toDB.InsertAppendN(sb_from, ++subSeq); // subseq
                        // dealdate comes from the history row here, whereas the second pass uses
                        // the detail line's date.
                        m_toDB.InsertAppendA(sb_from, dtRow["dealdate"]); // dealdate
                        // deltype is shifted down by one: history deltype 1 becomes dealtype 0 and
                        // 2 becomes 1. These are the same codes the second pass writes for
                        // delivery and cancel rows.
                        m_toDB.InsertAppendN(sb_from, delType - 1); // dealtype
                        m_toDB.InsertAppendN(sb_from, delQty); // dealqty
                        m_toDB.InsertAppendN(sb_from, "NOW()"); // data_created
                        sb_from.Append(")");

                        // MySql max_allowed_packet크기보다 큰 쿼리는 실행할 수 없다.
                        if(m_toDB.DataBaseKind == DbTypes.MySQL && sb.Length <= SQL_MAX_PACKET && m_useMultiInsert) {
                            if(isAddComma) {
                                sb.Append(", (");
                            }
                        } else if(sb.ToString() != headSql) {
                            if(m_toDB.ExecuteNonQuery(sb.ToString()) <= 0) {
                                return false;
                            }

                            sb.Clear();
                            sb.Append(headSql);
                        }

                        sb.Append(sb_from.ToString());
                        isAddComma = true;
                    }

                    if(sb.ToString() != headSql) {
                        if(m_toDB.ExecuteNonQuery(sb.ToString()) <= 0) {
                            return false;
                        }
                    }
                }
                //################################
            }

            return true;
        }

        /// <summary>
        /// Fills the out total, delivered and cancelled quantities for one detail line. When delqnt
        /// is nonzero but dealdate is empty, they are summed from history rows matching the line's
        /// ordno, its seq as parentseq, and its part. Otherwise they come from the line's own
        /// deltype. All three start at 0, so any other deltype leaves zeros.
        /// </summary>
        private void GetSaleOrdDeliveryQty(DataRow _dtRow, DataTable dtFrom2, out double _outTotQty, out double _deliveryQty, out double _cancelQty) {
            _outTotQty = 0;
            _deliveryQty = 0;
            _cancelQty = 0;
            double delQty = Convert.ToDouble(_dtRow["delqnt"]);
            string dealDate = _dtRow["dealdate"].ToString();

            // 출고수량은 있는데 출고일자가 없으면 출고이력에서 합산한다.
            if(delQty != 0 && dealDate == string.Empty) {
                // 출고이력테이블에서
                foreach(DataRow r in dtFrom2.Select(string.Format("ordno = {0} AND parentseq = {1} AND `part` = {2}", _dtRow["ordno"],
                        _dtRow["seq"], _dtRow["part"]))) {
                    delQty = Convert.ToDouble(r["delqnt"]);
                    switch(Convert.ToSByte(r["deltype"])) {
                        case 1: // 출고
                            _deliveryQty += delQty;
                            _outTotQty += delQty;
                            break;
                        case 2: // 출고취소
                            _cancelQty += delQty;
                            _outTotQty += delQty;
                            break;
                    }
                }

                // Returning here keeps the single-row rules below from overwriting the summed
                // values.
                return;
            }

            switch(Convert.ToSByte(_dtRow["deltype"])) {
                case 1: // 출고
                    _outTotQty = delQty;
                    _deliveryQty = delQty;
                    _cancelQty = 0;
                    break;
                case 2: // 출고취소
                    // For a cancelled line the whole order counts as out: ordqnt 10 with delqnt 4
                    // gives out 10, delivery 4 and cancel 6.
                    double ordQnt = Convert.ToDouble(_dtRow["ordqnt"]);
                    _outTotQty = ordQnt;
                    _deliveryQty = delQty;
                    _cancelQty = ordQnt - delQty;
                    break;
            }
        }

        // buyorder, saleorder
        private bool CV_sale_ord_d_DAO(DataTable dtFrom, DataTable dtFrom2, TableListItem _listItem) {
            // Access counterpart of CV_sale_ord_d_ADO, with the same three passes and the same
            // tax, box and delivery rules. Each row is added through a Recordset with AddNew,
            // field assignments and Update instead of SQL text. Nothing between daoWorkBegin and
            // daoWorkFinish returns early, so the pair runs together unless an exception escapes.
            daoWorkBegin();

            DataRow dtRow;
            string tbNameOd = null, tbNameSdDelivery = null;
            double supAmt = 0, vat = 0, totAmt = 0;

            for(int i = 0; i < 2; i++) {
                var rows = dtFrom.Select("`part` = " + i.ToString(), "ordno, seq");
                if(rows.Length == 0) {
                    continue;
                }

                if(i == 0) {
                    tbNameOd = "buy_ord_d";
                    tbNameSdDelivery = "buy_ord_sd";
                } else {
                    tbNameOd = "sale_ord_d";
                    tbNameSdDelivery = "sale_ord_sd";
                }

                // One Recordset is open at a time: it is filled for one table and closed before
                // the next table's Recordset is opened.
                Recordset recordSet = m_toDao.OpenRecordset(tbNameOd);

                for(int j = 0; j < rows.Length; j++) {
                    dtRow = rows[j];

                    // 과세구분에 따라 공급가액, 부가세, 합계금액을 계산한다.
                    totAmt = Convert.ToDouble(dtRow["ordqnt"]) * Convert.ToDouble(dtRow["price"]);
                    if(Convert.ToSByte(dtRow["p_taxmode"]) == 1) {
                        switch(Convert.ToSByte(dtRow["c_taxmode"])) {
                            case 0:
                                supAmt = totAmt;
                                vat = 0;
                                break;
                            case 2:
                                supAmt = totAmt;
                                vat = Math.Round(supAmt * 0.1, 0, MidpointRounding.AwayFromZero);
                                totAmt = supAmt + vat;
                                break;
                            case 1:
                            default:
                                supAmt = Math.Round(totAmt / 1.1, 0, MidpointRounding.AwayFromZero);
                                vat = totAmt - supAmt;
                                break;
                        }
                    } else {
                        supAmt = totAmt;
                        vat = 0;
                    }

                    double boxQty, pceQty;
                    CalculateQtyToBox(Convert.ToDouble(dtRow["ordqnt"]), Convert.ToInt32(dtRow["packqnt"]), // 포장단위
                        out boxQty, out pceQty);

                    double outTotQty, deliveryQty, cancelQty;
                    GetSaleOrdDeliveryQty(dtRow, dtFrom2, out outTotQty, out deliveryQty, out cancelQty);

                    recordSet.AddNew();
                    // midx and seq are converted to Int32 before assignment, while the other
                    // source values are passed as they come from the DataTable.
                    recordSet.Fields["midx"].Value = Convert.ToInt32(dtRow["ordno"]);
                    recordSet.Fields["seq"].Value = Convert.ToInt32(dtRow["seq"]);
                    recordSet.Fields["pcode"].Value = GetProductCode(dtRow["pcode"]);
                    recordSet.Fields["pname"].Value = dtRow["pname"];
                    recordSet.Fields["pnorm"].Value = dtRow["pnorm"];
                    recordSet.Fields["qty"].Value = dtRow["ordqnt"];
                    recordSet.Fields["price"].Value = dtRow["price"];
                    recordSet.Fields["sup_amt"].Value = supAmt;
                    recordSet.Fields["vat"].Value = vat;
                    recordSet.Fields["tot_amt"].Value = totAmt;
                    recordSet.Fields["tax_type"].Value = dtRow["p_taxmode"];
                    recordSet.Fields["box_qty"].Value = boxQty;
                    recordSet.Fields["pce_qty"].Value = pceQty;
                    recordSet.Fields["input_type"].Value = 1;
                    recordSet.Fields["remarks"].Value = dtRow["bigo"];
                    recordSet.Fields["out_tot_qty"].Value = outTotQty;
                    recordSet.Fields["delivery_qty"].Value = deliveryQty;
                    recordSet.Fields["cancel_qty"].Value = cancelQty;
                    // data_created takes the client clock for each row, unlike the ADO path's
                    // NOW().
                    recordSet.Fields["data_created"].Value = DateTime.Now;

                    // Update writes the record prepared since AddNew, one record per detail line
                    // with no batching.
                    recordSet.Update((int)Microsoft.Office.Interop.Access.Dao.UpdateTypeEnum.dbUpdateRegular, false);
                    Progress1.Increment(1);
                }

                recordSet.Close();
                recordSet = m_toDao.OpenRecordset(tbNameSdDelivery);

                for(int j = 0; j < rows.Length; j++) {
                    dtRow = rows[j];

                    double cancelQty = 0;
                    sbyte delType = Convert.ToSByte(dtRow["deltype"]);
                    double delQnt = Convert.ToDouble(dtRow["delqnt"]);
                    string dealDate = dtRow["dealdate"].ToString();

                    // 출고처리 시점에서 출고수량이 있으면 또는 출고, 출고취소 상태라면
                    if((delQnt != 0 && dealDate == string.Empty) || delType == 0 || delType > 2) {
                        continue;
                    }

                    int subSeq = 0;
                    // Without batching, the delivery record is saved immediately and the cancel
                    // record follows as a separate record with the next subseq.
                    if(delQnt != 0) {
                        recordSet.AddNew();
                        recordSet.Fields["midx"].Value = Convert.ToInt32(dtRow["ordno"]);
                        recordSet.Fields["seq"].Value = Convert.ToInt32(dtRow["seq"]);
                        recordSet.Fields["subseq"].Value = ++subSeq;
                        recordSet.Fields["dealdate"].Value = dealDate;
                        recordSet.Fields["dealtype"].Value = 0;
                        recordSet.Fields["dealqty"].Value = delQnt;
                        recordSet.Fields["data_created"].Value = DateTime.Now;

                        recordSet.Update((int)Microsoft.Office.Interop.Access.Dao.UpdateTypeEnum.dbUpdateRegular, false);
                    }

                    // 출고취소건이 있으면
                    if(delType == 2) {
                        cancelQty = Convert.ToDouble(dtRow["ordqnt"]) - delQnt;

                        // 출고등록과 출고취소를 동시에 할 수 있다. 즉 20개주문했는데 출고는 13이고 출고취소는 7이면, 20이 한줄 13이 한줄, 7이 한줄로 꼭 3개의 로우로 나누어진다.
                        recordSet.AddNew();
                        recordSet.Fields["midx"].Value = Convert.ToInt32(dtRow["ordno"]);
                        recordSet.Fields["seq"].Value = Convert.ToInt32(dtRow["seq"]);
                        recordSet.Fields["subseq"].Value = ++subSeq;
                        recordSet.Fields["dealdate"].Value = dealDate;
                        recordSet.Fields["dealtype"].Value = 1;
                        recordSet.Fields["dealqty"].Value = cancelQty;
                        recordSet.Fields["data_created"].Value = DateTime.Now;
                        recordSet.Update((int)Microsoft.Office.Interop.Access.Dao.UpdateTypeEnum.dbUpdateRegular, false);
                    }
                }

                recordSet.Close();

                //########## 출고이력 ##########
                var rows2 = dtFrom2.Select(string.Format("`part` = {0}", i), "ordno, parentseq, seq");
                if(rows2.Length != 0) {
                    int ordNo = 0, parentSeq = 0, subSeq = 0;
                    // The _sd Recordset closed after the second pass is reopened for the history
                    // rows of the same part.
                    recordSet = m_toDao.OpenRecordset(tbNameSdDelivery);

                    for(int j = 0; j < rows2.Length; j++) {
                        dtRow = rows2[j];
                        sbyte delType = Convert.ToSByte(dtRow["deltype"]);

                        // 출고, 출고취소 상태만
                        if(delType == 0 || delType > 2) {
                            continue;
                        }

                        double delQty = Convert.ToDouble(dtRow["delqnt"]);
                        int orderNo = Convert.ToInt32(dtRow["ordno"]);
                        int parentSeqNo = Convert.ToInt32(dtRow["parentseq"]);

                        if(ordNo != orderNo || parentSeq != parentSeqNo) {
                            subSeq = 0;
                            ordNo = orderNo;
                            parentSeq = parentSeqNo;
                        }

                        recordSet.AddNew();
                        recordSet.Fields["midx"].Value = orderNo;
                        recordSet.Fields["seq"].Value = parentSeqNo;
                        recordSet.Fields["subseq"].Value = ++subSeq;
                        recordSet.Fields["dealdate"].Value = dtRow["dealdate"];
                        // delType is an sbyte, so delType - 1 is an int: 1 becomes 0 and 2 becomes
                        // 1.
                        recordSet.Fields["dealtype"].Value = delType - 1;
                        recordSet.Fields["dealqty"].Value = delQty;
                        recordSet.Fields["data_created"].Value = DateTime.Now;
                        recordSet.Update((int)Microsoft.Office.Interop.Access.Dao.UpdateTypeEnum.dbUpdateRegular, false);
                    }

                    recordSet.Close();
                }
                //################################
            }

            daoWorkFinish();
            return true;
        }

        // 재고조정
        private bool CV_stock_edit(TableListItem _listItem) {
            // Stock adjustment conversion. A false result from Ready is passed up as failure. An
            // empty source, whether reported by FromDataCount or found in the loaded rows, counts
            // as success.
            if(!Ready(_listItem, string.Empty, "nidx")) {
                return false;
            }

            if(_listItem.FromDataCount == 0) {
                return true;
            }

            // The source rows are loaded in code order, and the using block disposes the DataTable
            // after whichever writer runs.
            using(var dtFrom = m_fromDB.GetDataTable("SELECT * FROM " + _listItem.FromTableName +
                    " ORDER BY code", true)) {
                if(dtFrom.Rows.Count == 0) {
                    return true;
                }

                if(m_toDB.DataBaseKind == DbTypes.MicrosoftAccess) {
                    if(!CV_stock_edit_DAO(dtFrom, _listItem)) {
                        return false;
                    }
                } else {
                    if(!CV_stock_edit_ADO(dtFrom)) {
                        return false;
                    }
                }
            }

            return true;
        }

        private bool CV_stock_edit_ADO(DataTable dtFrom) {
            // Builds stock_edit INSERTs from every source row in order, using the same batching as
            // the order details. The callers return early on zero rows, so the final execute
            // always has at least one tuple.
            StringBuilder sb_tmp = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            DataRow dtRow;
            string headSql = "INSERT INTO stock_edit (dealdate, pcode, ocode, scode, qty, price, remarks, " +
                "data_created, data_creator, data_updater) VALUES (";
            sb.Append(headSql);

            for(int i = 0; i < dtFrom.Rows.Count; i++) {
                sb_tmp.Clear();
                dtRow = dtFrom.Rows[i];

                // The ten values follow the column order in headSql. dealdate goes through
                // InsertAppendD, pcode through GetProductCode, and regucode through
                // GetEmployeeCode, which fills both data_creator and data_updater.
                m_toDB.InsertAppendD(sb_tmp, dtRow["dealdate"]);
                m_toDB.InsertAppendN(sb_tmp, GetProductCode(dtRow["pcode"]));
                m_toDB.InsertAppendN(sb_tmp, dtRow["ocode"]);
                m_toDB.InsertAppendN(sb_tmp, dtRow["scode"]);
                m_toDB.InsertAppendN(sb_tmp, dtRow["qnt"]);
                m_toDB.InsertAppendN(sb_tmp, dtRow["price"]);
                m_toDB.InsertAppendA(sb_tmp, dtRow["bigo"]);
                m_toDB.InsertAppendN(sb_tmp, "NOW()");
                m_toDB.InsertAppendN(sb_tmp, GetEmployeeCode(dtRow["regucode"]));
                m_toDB.InsertAppendN(sb_tmp, GetEmployeeCode(dtRow["regucode"]));
                sb_tmp.Append(")");

                // MySql max_allowed_packet크기보다 큰 쿼리는 실행할 수 없다.
                if(m_toDB.DataBaseKind == DbTypes.MySQL && sb.Length <= SQL_MAX_PACKET && m_useMultiInsert) {
                    if(i > 0) {
                        sb.Append(", (");
                    }
                } else if(sb.ToString() != headSql) {
                    if(m_toDB.ExecuteNonQuery(sb.ToString()) <= 0) {
                        return false;
                    }

                    sb.Clear();
                    sb.Append(headSql);
                }

                sb.Append(sb_tmp.ToString());
                Progress1.Increment(1);
            }

            if(m_toDB.ExecuteNonQuery(sb.ToString()) <= 0) {
                return false;
            }

            return true;
        }

        private bool CV_stock_edit_DAO(DataTable dtFrom, TableListItem _listItem) {
            // Access path: appends one record per source row to the table named by
            // _listItem.ToTableName. ocode and scode are converted to Int32, and data_created is
            // stamped with client time.
            daoWorkBegin();

            DataRow dtRow;
            Recordset recordSet = m_toDao.OpenRecordset(_listItem.ToTableName);

            for(int i = 0; i < dtFrom.Rows.Count; i++) {
                dtRow = dtFrom.Rows[i];
                recordSet.AddNew();
                recordSet.Fields["dealdate"].Value = dtRow["dealdate"];
                recordSet.Fields["pcode"].Value = GetProductCode(dtRow["pcode"]);
                recordSet.Fields["ocode"].Value = Convert.ToInt32(dtRow["ocode"]);
                recordSet.Fields["scode"].Value = Convert.ToInt32(dtRow["scode"]);
                recordSet.Fields["qty"].Value = dtRow["qnt"];
                recordSet.Fields["price"].Value = dtRow["price"];
                recordSet.Fields["remarks"].Value = dtRow["bigo"];
                recordSet.Fields["data_created"].Value = DateTime.Now;
                recordSet.Fields["data_creator"].Value = GetEmployeeCode(dtRow["regucode"]);
                recordSet.Fields["data_updater"].Value = GetEmployeeCode(dtRow["regucode"]);
                recordSet.Update((int)Microsoft.Office.Interop.Access.Dao.UpdateTypeEnum.dbUpdateRegular, false);

                Progress1.Increment(1);
            }

            recordSet.Close();

            daoWorkFinish();
            return true;
        }

        // 재고조사
        private bool CV_stock_check(TableListItem _listItem) {
            // Same readiness, empty-source and dispatch steps as CV_stock_edit, applied to the
            // stock count table.
            if(!Ready(_listItem, string.Empty, "nidx")) {
                return false;
            }

            if(_listItem.FromDataCount == 0) {
                return true;
            }

            using(var dtFrom = m_fromDB.GetDataTable("SELECT * FROM " + _listItem.FromTableName +
                    " ORDER BY code", true)) {
                if(dtFrom.Rows.Count == 0) {
                    return true;
                }

                if(m_toDB.DataBaseKind == DbTypes.MicrosoftAccess) {
                    if(!CV_stock_check_DAO(dtFrom, _listItem)) {
                        return false;
                    }
                } else {
                    if(!CV_stock_check_ADO(dtFrom)) {
                        return false;
                    }
                }
            }

            return true;
        }

        private bool CV_stock_check_ADO(DataTable dtFrom) {
            // Same as CV_stock_edit_ADO except that stock_check has no price column, so each tuple
            // carries nine values.
            StringBuilder sb_tmp = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            DataRow dtRow;
            string headSql = "INSERT INTO stock_check (dealdate, pcode, ocode, scode, qty, remarks, " +
                "data_created, data_creator, data_updater) VALUES (";
            sb.Append(headSql);

            for(int i = 0; i < dtFrom.Rows.Count; i++) {
                sb_tmp.Clear();
                dtRow = dtFrom.Rows[i];

                m_toDB.InsertAppendD(sb_tmp, dtRow["dealdate"]);
                m_toDB.InsertAppendN(sb_tmp, GetProductCode(dtRow["pcode"]));
                m_toDB.InsertAppendN(sb_tmp, dtRow["ocode"]);
                m_toDB.InsertAppendN(sb_tmp, dtRow["scode"]);
                m_toDB.InsertAppendN(sb_tmp, dtRow["qnt"]);
                m_toDB.InsertAppendA(sb_tmp, dtRow["bigo"]);
                m_toDB.InsertAppendN(sb_tmp, "NOW()");
                m_toDB.InsertAppendN(sb_tmp, GetEmployeeCode(dtRow["regucode"]));
                m_toDB.InsertAppendN(sb_tmp, GetEmployeeCode(dtRow["regucode"]));
                sb_tmp.Append(")");

                // MySql max_allowed_packet크기보다 큰 쿼리는 실행할 수 없다.
                if(m_toDB.DataBaseKind == DbTypes.MySQL && sb.Length <= SQL_MAX_PACKET && m_useMultiInsert) {
                    if(i > 0) {
                        sb.Append(", (");
                    }
                } else if(sb.ToString() != headSql) {
                    if(m_toDB.ExecuteNonQuery(sb.ToString()) <= 0) {
                        return false;
                    }

                    sb.Clear();
                    sb.Append(headSql);
                }

                sb.Append(sb_tmp.ToString());
                Progress1.Increment(1);
            }

            if(m_toDB.ExecuteNonQuery(sb.ToString()) <= 0) {
                return false;
            }

            return true;
        }

        private bool CV_stock_check_DAO(DataTable dtFrom, TableListItem _listItem) {
            // Same record-by-record Access write as CV_stock_edit_DAO, without the price field.
            daoWorkBegin();

            DataRow dtRow;
            Recordset recordSet = m_toDao.OpenRecordset(_listItem.ToTableName);

            for(int i = 0; i < dtFrom.Rows.Count; i++) {
                dtRow = dtFrom.Rows[i];
                recordSet.AddNew();
                recordSet.Fields["dealdate"].Value = dtRow["dealdate"];
                recordSet.Fields["pcode"].Value = GetProductCode(dtRow["pcode"]);
                recordSet.Fields["ocode"].Value = Convert.ToInt32(dtRow["ocode"]);
                recordSet.Fields["scode"].Value = Convert.ToInt32(dtRow["scode"]);
                recordSet.Fields["qty"].Value = dtRow["qnt"];
                recordSet.Fields["remarks"].Value = dtRow["bigo"];
                recordSet.Fields["data_created"].Value = DateTime.Now;
                recordSet.Fields["data_creator"].Value = GetEmployeeCode(dtRow["regucode"]);
                recordSet.Fields["data_updater"].Value = GetEmployeeCode(dtRow["regucode"]);
                recordSet.Update((int)Microsoft.Office.Interop.Access.Dao.UpdateTypeEnum.dbUpdateRegular, false);

                Progress1.Increment(1);
            }

            recordSet.Close();

            daoWorkFinish();
            return true;
        }

        // 재고이동
        private bool CV_stock_move(TableListItem _listItem) {
            // Stock move conversion, done one month at a time so that only one month's source rows
            // are loaded at once.
            if(!Ready(_listItem, string.Empty, "nidx")) {
                return false;
            }

            if(_listItem.FromDataCount == 0) {
                return true;
            }

            // Yields one row per distinct seven-character dealdate prefix, in ascending order. The
            // query below turns each prefix into a range from prefix + "-01" to LastDay(prefix).
            using(var dtFrom = m_fromDB.GetDataTable("SELECT DISTINCT LEFT(dealdate, 7) AS yyyy_mm FROM " +
                    _listItem.FromTableName + " ORDER BY LEFT(dealdate, 7)", true)) {
                if(dtFrom.Rows.Count == 0) {
                    return true;
                }

                // Each month is written by a separate writer call, so on Access daoWorkBegin and
                // daoWorkFinish run once per month and the SQL path starts a fresh batch per
                // month.
                foreach(DataRow dtRow in dtFrom.Rows) {
                    using(var dtFrom2 = m_fromDB.GetDataTable(string.Format("SELECT * FROM " + _listItem.FromTableName +
                            " WHERE dealdate BETWEEN '{0}-01' AND '{1}' ORDER BY code", dtRow[0], LastDay(dtRow[0])), true)) {
                        if(dtFrom2.Rows.Count == 0) {
                            return true;
                        }

                        if(m_toDB.DataBaseKind == DbTypes.MicrosoftAccess) {
                            if(!CV_stock_move_DAO(dtFrom2, _listItem)) {
                                return false;
                            }
                        } else {
                            if(!CV_stock_move_ADO(dtFrom2)) {
                                return false;
                            }
                        }
                    }
                }
            }

            return true;
        }

        private bool CV_stock_move_ADO(DataTable dtFrom) {
            // stock_move takes fifteen values per row. Both the outgoing and incoming ocode and
            // scode pairs are written alongside box, piece and total quantities.
            StringBuilder sb_tmp = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            DataRow dtRow;
            string headSql = "INSERT INTO stock_move (dealdate, dealnum, ocode_o, ocode_i, scode_o, scode_i, pcode, " +
                "qty_box, qty_ea, qty, price, remarks, data_created, data_creator, data_updater) VALUES (";
            sb.Append(headSql);

            for(int i = 0; i < dtFrom.Rows.Count; i++) {
                sb_tmp.Clear();
                dtRow = dtFrom.Rows[i];

                m_toDB.InsertAppendD(sb_tmp, dtRow["dealdate"]);
                // deallistno is appended as text into dealnum, and prnbigo fills remarks.
                m_toDB.InsertAppendA(sb_tmp, dtRow["deallistno"]);
                m_toDB.InsertAppendN(sb_tmp, dtRow["ocode_o"]);
                m_toDB.InsertAppendN(sb_tmp, dtRow["ocode_i"]);
                m_toDB.InsertAppendN(sb_tmp, dtRow["scode_o"]);
                m_toDB.InsertAppendN(sb_tmp, dtRow["scode_i"]);
                m_toDB.InsertAppendN(sb_tmp, GetProductCode(dtRow["pcode"]));
                m_toDB.InsertAppendN(sb_tmp, dtRow["boxqnt"]);
                m_toDB.InsertAppendN(sb_tmp, dtRow["piceqnt"]);
                m_toDB.InsertAppendN(sb_tmp, dtRow["qnt"]);
                m_toDB.InsertAppendN(sb_tmp, dtRow["price"]);
                m_toDB.InsertAppendA(sb_tmp, dtRow["prnbigo"]);
                m_toDB.InsertAppendN(sb_tmp, "NOW()");
                m_toDB.InsertAppendN(sb_tmp, GetEmployeeCode(dtRow["regucode"]));
                m_toDB.InsertAppendN(sb_tmp, GetEmployeeCode(dtRow["regucode"]));
                sb_tmp.Append(")");

                // MySql max_allowed_packet크기보다 큰 쿼리는 실행할 수 없다.
                if(m_toDB.DataBaseKind == DbTypes.MySQL && sb.Length <= SQL_MAX_PACKET && m_useMultiInsert) {
                    if(i > 0) {
                        sb.Append(", (");
                    }
                } else if(sb.ToString() != headSql) {
                    if(m_toDB.ExecuteNonQuery(sb.ToString()) <= 0) {
                        return false;
                    }

                    sb.Clear();
                    sb.Append(headSql);
                }

                sb.Append(sb_tmp.ToString());
                Progress1.Increment(1);
            }

            if(m_toDB.ExecuteNonQuery(sb.ToString()) <= 0) {
                return false;
            }

            return true;
        }

        private bool CV_stock_move_DAO(DataTable dtFrom, TableListItem _listItem) {
            // Opens a fresh Recordset on the target table for each month's batch and closes it
            // before daoWorkFinish.
            daoWorkBegin();

            DataRow dtRow;
            Recordset recordSet = m_toDao.OpenRecordset(_listItem.ToTableName);

            for(int i = 0; i < dtFrom.Rows.Count; i++) {
                dtRow = dtFrom.Rows[i];
                recordSet.AddNew();
                recordSet.Fields["dealdate"].Value = dtRow["dealdate"];
                recordSet.Fields["dealnum"].Value = dtRow["deallistno"];
                recordSet.Fields["ocode_o"].Value = Convert.ToInt32(dtRow["ocode_o"]);
                recordSet.Fields["ocode_i"].Value = Convert.ToInt32(dtRow["ocode_i"]);
                recordSet.Fields["scode_o"].Value = Convert.ToInt32(dtRow["scode_o"]);
                recordSet.Fields["scode_i"].Value = Convert.ToInt32(dtRow["scode_i"]);
                recordSet.Fields["pcode"].Value = GetProductCode(dtRow["pcode"]);
                recordSet.Fields["qty_box"].Value = dtRow["boxqnt"];
                recordSet.Fields["qty_ea"].Value = dtRow["piceqnt"];
                recordSet.Fields["qty"].Value = dtRow["qnt"];
                recordSet.Fields["price"].Value = dtRow["price"];
                recordSet.Fields["remarks"].Value = dtRow["prnbigo"];
                recordSet.Fields["data_created"].Value = DateTime.Now;
                recordSet.Fields["data_creator"].Value = GetEmployeeCode(dtRow["regucode"]);
                recordSet.Fields["data_updater"].Value = GetEmployeeCode(dtRow["regucode"]);
                recordSet.Update((int)Microsoft.Office.Interop.Access.Dao.UpdateTypeEnum.dbUpdateRegular, false);

                Progress1.Increment(1);
            }

            recordSet.Close();

            daoWorkFinish();
            return true;
        }

        // 재고이동계획
        private bool CV_stock_move_plan(TableListItem _listItem) {
            // Stock move plan conversion, with the same readiness and empty-source checks. All
            // rows are loaded in code order and passed to the Access or SQL writer according to
            // the target kind.
            if(!Ready(_listItem, string.Empty, "nidx")) {
                return false;
            }

            if(_listItem.FromDataCount == 0) {
                return true;
            }

            using(var dtFrom = m_fromDB.GetDataTable("SELECT * FROM " + _listItem.FromTableName +
                    " ORDER BY code", true)) {
                if(dtFrom.Rows.Count == 0) {
                    return true;
                }

                if(m_toDB.DataBaseKind == DbTypes.MicrosoftAccess) {
                    if(!CV_stock_move_plan_DAO(dtFrom, _listItem)) {
                        return false;
                    }
                } else {
                    if(!CV_stock_move_plan_ADO(dtFrom)) {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
