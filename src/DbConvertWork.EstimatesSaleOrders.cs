/*
 * Converts estimates and sale/purchase orders from the source database into the destination tables
 * estimate_m, estimate_d, sale_ord_m and buy_ord_m, and sets up the order detail conversion. The
 * entry methods (CV_estimate_d, CV_sale_ord_m, CV_sale_ord_d) check the list item with Ready, read
 * source rows through m_fromDB, and then choose a writer by destination kind. For Microsoft Access
 * the writer uses DAO recordsets between daoWorkBegin and daoWorkFinish. For any other kind it
 * builds SQL INSERT text for m_toDB, grouping many rows into one statement on MySQL when
 * m_useMultiInsert is set. Estimate details need estimate_m to be filled first, because each
 * detail line finds its master's midx through j2_code. Every written row advances Progress1, and
 * codes pass through GetCustomerCode, GetProductCode or GetEmployeeCode.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;
using Microsoft.Office.Interop.Access.Dao;
using MjLibWinform.DB;

namespace ValtaVex
{
    internal partial class DbConvertWork
    {
        /// <summary>
        /// Writes dtFrom's estimate master rows into estimate_m as SQL text. Each row becomes a
        /// value list in frag, ended with a closing parenthesis. The row is then added to the
        /// growing statement, or the statement built so far is executed first. Returns false as
        /// soon as an ExecuteNonQuery call reports zero or fewer affected rows, and statements
        /// already sent stay in the destination.
        /// </summary>
        private Boolean CV_estimate_m_ADO(DataTable dtFrom)
        {
            StringBuilder frag   = new StringBuilder();
            StringBuilder insert = new StringBuilder();
            DataRow row;
            // prefix ends with the opening parenthesis of the first value list, so the first
            // fragment, and any fragment after a flush, can be appended directly. The flush check
            // below compares the buffer against this exact text to tell whether it holds any rows
            // yet.
            String prefix = "INSERT INTO estimate_m (estidate, deliverydate, ccode, ocode, refer, title, amount, validate, paytype, vattype, input_type, deal_state, gcode, remarks, extra1, extra2, data_created, j2_code) VALUES (";
            insert.Append(prefix);

            Int32 vattype = 0;

            for (Int32 i = 0; i < dtFrom.Rows.Count; i++)
            {
                row = dtFrom.Rows[i];
                frag.Clear();

                // Source vattype codes are reversed into the destination scheme: 0 becomes 2, 1
                // stays 1, 2 becomes 0, and any other value falls back to 2. This matches the
                // tax_type list in the DAO variant. Convert.ToSByte throws on DBNull or on values
                // outside -128..127, which ends the conversion with an exception rather than a
                // false return.
                switch (Convert.ToSByte(row["vattype"]))
                {
                    case 0: vattype = 2; break; // 과세
                    case 1: vattype = 1; break; // 영세
                    case 2: vattype = 0; break; // 면세
                    default: vattype = 2; break; // 과세
                }

                // The column order here must match prefix's column list one for one. The source
                // column derivedate feeds deliverydate, and bigo feeds remarks.
                m_toDB.InsertAppendD(frag, row["estidate"]);                // estidate
                m_toDB.InsertAppendA(frag, row["derivedate"]);              // deliverydate
                m_toDB.InsertAppendN(frag, GetCustomerCode(row["ccode"]));  // ccode
                m_toDB.InsertAppendN(frag, row["ocode"]);                   // ocode
                m_toDB.InsertAppendA(frag, row["refer"]);                   // refer
                m_toDB.InsertAppendA(frag, row["title"]);                   // title
                m_toDB.InsertAppendN(frag, row["amount"]);                  // amount
                m_toDB.InsertAppendA(frag, row["validate"]);                // validate
                m_toDB.InsertAppendA(frag, row["paytype"]);                 // paytype
                m_toDB.InsertAppendN(frag, vattype);                        // vattype
                // input_type is written as the constant 1 for every converted estimate.
                m_toDB.InsertAppendN(frag, 1);                              // input_type
                m_toDB.InsertAppendN(frag, Convert.ToSByte(row["state"]));  // deal_state
                m_toDB.InsertAppendN(frag, row["gcode"]);                   // gcode
                m_toDB.InsertAppendA(frag, row["bigo"]);                    // remarks
                m_toDB.InsertAppendA(frag, row["extra1"]);                  // extra1
                m_toDB.InsertAppendA(frag, row["extra2"]);                  // extra2
                // The creation time is passed as the SQL text NOW(), so the destination server
                // supplies it, whereas the DAO variant writes the client's DateTime.Now.
                m_toDB.InsertAppendN(frag, "NOW()");                        // data_created
                // j2_code keeps the source estimate code, and CV_estimate_d later finds each
                // master's midx by matching detail mcode against this column.
                m_toDB.InsertAppendA(frag, row["code"]);                    // j2_code

                frag.Append(")");

                // On MySQL with m_useMultiInsert set, rows keep joining one statement while the
                // buffer is at most SQL_MAX_PACKET characters. The length is checked before the
                // current row is added, so a statement can run one row past the limit. Once the
                // limit is passed, or on any other database, control goes to the else branch,
                // which sends the pending statement first.
                if (m_toDB.DataBaseKind == MjLibWinform.DB.Database.DbTypes.MySQL && insert.Length <= SQL_MAX_PACKET && m_useMultiInsert)
                {
                    // The first row already follows the opening parenthesis in prefix, so only
                    // later rows need the separator and their own parenthesis. Example with three
                    // rows under the limit: prefix + row0 + ", (" + row1 + ", (" + row2, all sent
                    // once after the loop.
                    if (i > 0) insert.Append(", (");
                }
                else
                {
                    // Flushes only when the buffer holds at least one row. On a non-MySQL
                    // destination, row 0 is just appended; row 1 sends row 0 and starts a new
                    // buffer; and so on. The result is one statement per row, with the last one
                    // sent after the loop.
                    if (insert.ToString() != prefix)
                    {
                        if (m_toDB.ExecuteNonQuery(insert.ToString()) <= 0) return false;

                        insert.Clear();
                        insert.Append(prefix);
                    }
                }

                insert.Append(frag.ToString());
                Progress1.Increment(1);
            }

            // Sends whatever the loop left in the buffer, either the final single row or the last
            // multi-row batch.
            if (m_toDB.ExecuteNonQuery(insert.ToString()) <= 0) return false;

            return true;
        }

        /// <summary>
        /// DAO counterpart of CV_estimate_m_ADO, adding one recordset row per source row to
        /// _listItem.ToTableName between daoWorkBegin and daoWorkFinish. The field mapping and
        /// vattype reversal match the ADO path, with some differences: ocode and gcode are
        /// converted to Int32, remarks is cut with SafeSubstring to 100, and data_created gets
        /// DateTime.Now. It returns true whenever it finishes; problems surface only as exceptions
        /// from the DAO or Convert calls.
        /// </summary>
        private Boolean CV_estimate_m_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            daoWorkBegin();

            DataRow row;

            //tax_type = 2 : 과세
            //tax_type = 1 : 영세
            //tax_type = 0 : 면세
            Int32 vattype = 0;

            Recordset rst = this.m_toDao.OpenRecordset(_listItem.ToTableName);

            for (Int32 i = 0; i < dtFrom.Rows.Count; i++)
            {
                row = dtFrom.Rows[i];

                switch (Convert.ToSByte(row["vattype"]))
                {
                    case 0: vattype = 2; break; // 과세
                    case 1: vattype = 1; break; // 영세
                    case 2: vattype = 0; break; // 면세
                    default: vattype = 2; break; // 과세
                }

                // AddNew opens a pending row and Update stores it, so every field for the row has
                // to be set between these two calls.
                rst.AddNew();
                rst.Fields["estidate"].Value       = row["estidate"];
                rst.Fields["deliverydate"].Value   = row["derivedate"];
                rst.Fields["ccode"].Value          = GetCustomerCode(row["ccode"]);
                rst.Fields["ocode"].Value          = Convert.ToInt32(row["ocode"]);
                rst.Fields["refer"].Value          = row["refer"];
                rst.Fields["title"].Value          = row["title"];
                rst.Fields["amount"].Value         = row["amount"];
                rst.Fields["validate"].Value       = row["validate"];
                rst.Fields["paytype"].Value        = row["paytype"];
                rst.Fields["vattype"].Value        = vattype;
                rst.Fields["input_type"].Value     = 1;
                rst.Fields["deal_state"].Value     = Convert.ToSByte(row["state"]);
                rst.Fields["gcode"].Value          = Convert.ToInt32(row["gcode"]);
                rst.Fields["remarks"].Value        = SafeSubstring(row["bigo"].ToString(), 100);
                rst.Fields["extra1"].Value         = row["extra1"];
                rst.Fields["extra2"].Value         = row["extra2"];
                rst.Fields["data_created"].Value   = DateTime.Now;
                rst.Fields["j2_code"].Value        = row["code"];
                rst.Update();
                Progress1.Increment(1);
            }

            rst.Close();

            daoWorkFinish();

            return true;
        }

        /// <summary>
        /// Converts estimate detail lines. It needs estimate_m already written to the destination,
        /// because each source line's mcode is matched against estimate_m.j2_code to get the
        /// master's midx. Returns true without writing when the source is empty, and false when
        /// Ready fails or the chosen writer fails.
        /// </summary>
        private Boolean CV_estimate_d(TableListItem _listItem)
        {
            if (!Ready(_listItem, String.Empty, String.Empty)) return false;
            if (_listItem.FromDataCount == 0) return true;

            // Loads every destination master's midx and j2_code. Making j2_code the primary key
            // lets both writers call Rows.Find with a source mcode.
            String sql1 = "SELECT midx, j2_code FROM estimate_m";
            using (DataTable dtMst = m_toDB.GetDataTable(sql1, true))
            {
                m_toDB.CreateTablePrimaryKey(dtMst, new String[] { "j2_code" });

                // The INNER JOIN with product_m supplies taxmode and drops any detail line whose
                // pcode has no product row. Ordering by mcode then seq keeps all lines of one
                // estimate together, so the writers look up midx only when mcode changes.
                String sql2 = "SELECT s.*, p.taxmode FROM " + _listItem.FromTableName + " AS s " +
                                "INNER JOIN product_m AS p ON s.pcode = p.code ORDER BY s.mcode, s.seq";
                using (DataTable dtDtl = m_fromDB.GetDataTable(sql2, true))
                {
                    if (dtDtl.Rows.Count == 0) return true;

                    // Access destinations go through DAO recordsets; every other kind goes through
                    // SQL text.
                    if (this.m_toDB.DataBaseKind == MjLibWinform.DB.Database.DbTypes.MicrosoftAccess)
                    {
                        if (!CV_estimate_d_DAO(dtDtl, _listItem, dtMst)) return false;
                    }
                    else
                    {
                        if (!CV_estimate_d_ADO(dtDtl, dtMst)) return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Writes estimate detail rows with the same batching scheme as CV_estimate_m_ADO. It adds
        /// a midx looked up in dtMst and a computed VAT-inclusive total. Returns false when a
        /// master is missing or an insert affects no rows.
        /// </summary>
        private Boolean CV_estimate_d_ADO(DataTable dtFrom, DataTable dtMst)
        {
            StringBuilder frag   = new StringBuilder();
            StringBuilder insert = new StringBuilder();
            DataRow row;
            String prefix = "INSERT INTO estimate_d (midx, seq, pcode, pname, pnorm, unit, qty, price, sup_amt, vat, tot_amt, tax_type, input_type, remarks, data_created) VALUES (";
            insert.Append(prefix);

            // midx and prevMcode cache the last master lookup. Because rows arrive sorted by
            // mcode, a run of lines for one estimate costs a single Find.
            Int32 midx = -1;
            String prevMcode = String.Empty, thisMcode = String.Empty;
            double vat_included_amt;

            for (Int32 i = 0; i < dtFrom.Rows.Count; i++)
            {
                row = dtFrom.Rows[i];
                frag.Clear();
                thisMcode = row["mcode"].ToString();

                if (prevMcode != thisMcode)
                {
                    // Find matches on j2_code, the key set in CV_estimate_d. A missing master logs
                    // the estimate number and stops the whole conversion; batches already executed
                    // remain in estimate_d.
                    DataRow rowMst = dtMst.Rows.Find(thisMcode);
                    if (rowMst == null)
                    {
                        m_frmMain.AddLog(String.Format("[ERR] 견적서 마스터번호 매칭실패! 견적번호: {0}", thisMcode));
                        return false;
                    }

                    // These casts are unboxing, so midx must come back as Int32, and amount and
                    // vat as double, or an InvalidCastException is thrown.
                    midx = (int)rowMst["midx"];
                    prevMcode = thisMcode;
                }

                // The total is supply amount plus VAT; for example, amount 10000 and vat 1000 give
                // tot_amt 11000.
                vat_included_amt = (double)row["amount"] + (double)row["vat"];

                m_toDB.InsertAppendN(frag, midx);
                m_toDB.InsertAppendN(frag, row["seq"]);
                // The order must match prefix: qnt feeds qty, amount feeds sup_amt, the product's
                // taxmode feeds tax_type, and dtlbigo feeds remarks. Product codes are mapped with
                // GetProductCode.
                m_toDB.InsertAppendN(frag, GetProductCode(row["pcode"]));
                m_toDB.InsertAppendA(frag, row["pname"]);
                m_toDB.InsertAppendA(frag, row["pnorm"]);
                m_toDB.InsertAppendA(frag, row["unit"]);
                m_toDB.InsertAppendN(frag, row["qnt"]);
                m_toDB.InsertAppendN(frag, row["price"]);
                m_toDB.InsertAppendN(frag, row["amount"]);
                m_toDB.InsertAppendN(frag, row["vat"]);
                m_toDB.InsertAppendN(frag, vat_included_amt);
                m_toDB.InsertAppendN(frag, row["taxmode"]);
                m_toDB.InsertAppendN(frag, 1); // 본사 임의입력
                m_toDB.InsertAppendA(frag, row["dtlbigo"]);
                m_toDB.InsertAppendN(frag, "NOW()");
                frag.Append(")");

                // Uses the same flush rule as the master writer: grow one statement on MySQL with
                // multi-insert while under SQL_MAX_PACKET, otherwise send the pending statement
                // before adding this row.
                if (m_toDB.DataBaseKind == MjLibWinform.DB.Database.DbTypes.MySQL && insert.Length <= SQL_MAX_PACKET && m_useMultiInsert)
                {
                    if (i > 0) insert.Append(", (");
                }
                else
                {
                    if (insert.ToString() != prefix)
                    {
                        if (m_toDB.ExecuteNonQuery(insert.ToString()) <= 0) return false;

                        insert.Clear();
                        insert.Append(prefix);
                    }
                }

                insert.Append(frag.ToString());
                Progress1.Increment(1);
            }

            if (m_toDB.ExecuteNonQuery(insert.ToString()) <= 0) return false;

            return true;
        }

        /// <summary>
        /// DAO counterpart of CV_estimate_d_ADO. It uses one recordset on _listItem.ToTableName
        /// with the same midx caching and total computation.
        /// </summary>
        private Boolean CV_estimate_d_DAO(DataTable dtFrom, TableListItem _listItem, DataTable dtMst)
        {
            daoWorkBegin();

            DataRow row;

            Int32 midx = -1;
            String prevMcode = String.Empty, thisMcode = String.Empty;
            double vat_included_amt;

            Recordset rst = this.m_toDao.OpenRecordset(_listItem.ToTableName);

            for (Int32 i = 0; i < dtFrom.Rows.Count; i++)
            {
                row = dtFrom.Rows[i];

                thisMcode = row["mcode"].ToString();

                if (prevMcode != thisMcode)
                {
                    // On an unmatched master it closes the recordset and calls daoWorkFinish
                    // before returning false, keeping the begin/finish pair balanced. Rows already
                    // added stay in the table.
                    DataRow rowMst = dtMst.Rows.Find(thisMcode);
                    if (rowMst == null)
                    {
                        m_frmMain.AddLog(String.Format("[ERR] 견적서 마스터번호 매칭실패! 견적번호: {0}", thisMcode));
                        rst.Close();
                        daoWorkFinish();
                        return false;
                    }

                    midx = (int)rowMst["midx"];
                    prevMcode = thisMcode;
                }

                vat_included_amt = (double)row["amount"] + (double)row["vat"];

                rst.AddNew();
                rst.Fields["midx"].Value            = midx;
                // seq is converted to Int32 and pcode is mapped, while the other values are
                // assigned as read from the source row.
                rst.Fields["seq"].Value             = Convert.ToInt32(row["seq"]);
                rst.Fields["pcode"].Value           = GetProductCode(row["pcode"]);
                rst.Fields["pname"].Value           = row["pname"];
                rst.Fields["pnorm"].Value           = row["pnorm"];
                rst.Fields["unit"].Value            = row["unit"];
                rst.Fields["qty"].Value             = row["qnt"];
                rst.Fields["price"].Value           = row["price"];
                rst.Fields["sup_amt"].Value         = row["amount"];
                rst.Fields["vat"].Value             = row["vat"];
                rst.Fields["tot_amt"].Value         = vat_included_amt;
                rst.Fields["tax_type"].Value        = row["taxmode"];
                rst.Fields["input_type"].Value      = 1; // 본사 임의입력
                rst.Fields["remarks"].Value         = row["dtlbigo"];
                rst.Fields["data_created"].Value    = DateTime.Now;
                rst.Update();
                Progress1.Increment(1);
            }

            rst.Close();

            daoWorkFinish();

            return true;
        }

        /// <summary>
        /// sale_ord_m + buy_ord_m 변환
        /// </summary>
        private Boolean CV_sale_ord_m(TableListItem _listItem)
        {
            // Fills both sale_ord_m and buy_ord_m from one source table. Before Ready it runs
            // TruncateForce on buy_ord_m, which is not this list item's target, and on four order
            // detail tables.
            TruncateForce("buy_ord_m"   );
            TruncateForce("buy_ord_d"   );
            TruncateForce("buy_ord_sd"  );
            TruncateForce("sale_ord_d"  );
            TruncateForce("sale_ord_sd" );

            if (!Ready(_listItem, String.Empty, "midx")) return false;
            if (_listItem.FromDataCount == 0) return true;

            // Orders are read sorted by ordno; the writers reselect them by part with the same
            // sort.
            String sql    = "SELECT * FROM " + _listItem.FromTableName + " ORDER BY ordno";
            using (DataTable dt = m_fromDB.GetDataTable(sql, true))
            {
                if (dt.Rows.Count == 0) return true;

                // Picks the DAO writer for Access destinations and the SQL-text writer for all
                // others.
                if (this.m_toDB.DataBaseKind == MjLibWinform.DB.Database.DbTypes.MicrosoftAccess)
                {
                    if (!CV_sale_ord_m_DAO(dt, _listItem)) return false;
                }
                else
                {
                    if (!CV_sale_ord_m_ADO(dt)) return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Splits the source orders by part: part 1 rows go to sale_ord_m and part 0 rows to
        /// buy_ord_m. Each table gets its own prefix, with the same batching rule as the estimate
        /// writers. Rows with any other part value reach neither table. The buy section runs only
        /// if every sale insert succeeded, since a failed one returns false at once.
        /// </summary>
        private Boolean CV_sale_ord_m_ADO(DataTable dtFrom)
        {
            StringBuilder frag   = new StringBuilder();
            StringBuilder insert = new StringBuilder();
            DataRow row;
            String prefix;

            // 매출전표
            DataRow[] orders = dtFrom.Select("`part` = 1", "ordno");
            // The sale section is skipped entirely when no part 1 rows exist, so no statement is
            // built or sent for it.
            if (orders.Length > 0)
            {
                // Clearing before adding prefix makes the buffer start with exactly prefix, which
                // the flush check compares against.
                insert.Clear();
                prefix = "INSERT INTO sale_ord_m (midx, orddate, deliverydate, route, ordstate, ccode, ocode, charge_code, input_type, remarks, gcode, consignee_name, consignee_zipcode, consignee_addr_m, consignee_telno, consignee_hpno, transport_msg, tracking_number, data_created, data_creator, data_updater) VALUES (";
                insert.Append(prefix);

                for (Int32 i = 0; i < orders.Length; i++)
                {
                    row = orders[i];
                    frag.Clear();

                    // midx takes the source ordno directly, so order numbers carry over unchanged.
                    // route and ordstate go through Convert.ToSByte, which throws for DBNull or
                    // values outside -128..127.
                    m_toDB.InsertAppendN(frag, row["ordno"          ]); // midx
                    m_toDB.InsertAppendD(frag, row["orddate"        ]); // orddate
                    m_toDB.InsertAppendD(frag, row["deldate"        ]); // deliverydate
                    m_toDB.InsertAppendN(frag, Convert.ToSByte(row["route"    ]));  // route
                    m_toDB.InsertAppendN(frag, Convert.ToSByte(row["ordstate" ]));  // ordstate
                    m_toDB.InsertAppendN(frag, GetCustomerCode(row["ccode"]));      // ccode
                    m_toDB.InsertAppendN(frag, row["ocode"          ]); // ocode
                    // ucode maps to charge_code through GetEmployeeCode. regucode is mapped the
                    // same way twice, for data_creator and data_updater.
                    m_toDB.InsertAppendN(frag, GetEmployeeCode(row["ucode"]));      // charge_code
                    m_toDB.InsertAppendN(frag, 1                     ); // input_type
                    m_toDB.InsertAppendA(frag, row["bigo"           ]); // remarks
                    m_toDB.InsertAppendN(frag, row["gcode"          ]); // gcode
                    // The shop_ receiver columns map to the consignee fields, shop_memo to
                    // transport_msg, and shop_phone02 to tracking_number.
                    m_toDB.InsertAppendA(frag, row["shop_receiver_uname"   ]); // consignee_name
                    m_toDB.InsertAppendA(frag, row["shop_receiver_zipcode" ]); // consignee_zipcode
                    m_toDB.InsertAppendA(frag, row["shop_receiver_address" ]); // consignee_addr_m
                    m_toDB.InsertAppendA(frag, row["shop_receiver_phone01" ]); // consignee_telno
                    m_toDB.InsertAppendA(frag, row["shop_receiver_phone02" ]); // consignee_hpno
                    m_toDB.InsertAppendA(frag, row["shop_memo"             ]); // transport_msg
                    m_toDB.InsertAppendA(frag, row["shop_phone02"          ]); // tracking_number
                    m_toDB.InsertAppendN(frag, "NOW()"               ); // data_created
                    m_toDB.InsertAppendN(frag, GetEmployeeCode(row["regucode"]));   // data_creator
                    m_toDB.InsertAppendN(frag, GetEmployeeCode(row["regucode"]));   // data_updater

                    frag.Append(")");

                    if (m_toDB.DataBaseKind == MjLibWinform.DB.Database.DbTypes.MySQL && insert.Length <= SQL_MAX_PACKET && m_useMultiInsert)
                    {
                        if (i > 0) insert.Append(", (");
                    }
                    else
                    {
                        if (insert.ToString() != prefix)
                        {
                            if (m_toDB.ExecuteNonQuery(insert.ToString()) <= 0) return false;

                            insert.Clear();
                            insert.Append(prefix);
                        }
                    }

                    insert.Append(frag.ToString());
                    Progress1.Increment(1);
                }

                // Sends the last batch of sale rows before the buy section reuses frag and insert.
                if (m_toDB.ExecuteNonQuery(insert.ToString()) <= 0) return false;
            }

            // 매입전표
            orders = dtFrom.Select("`part` = 0", "ordno");
            // The buy section is skipped when no part 0 rows exist.
            if (orders.Length > 0)
            {
                // insert still holds the last sale statement here, so it must be cleared and given
                // the buy prefix. i restarts at 0, so the first buy row gets no separator.
                insert.Clear();
                prefix = "INSERT INTO buy_ord_m (midx, orddate, deliverydate, route, ordstate, ccode, ocode, charge_code, input_type, remarks, gcode, consignee_name, consignee_zipcode, consignee_addr_m, consignee_telno, consignee_hpno, transport_msg, tracking_number, data_created, data_creator, data_updater) VALUES (";
                insert.Append(prefix);

                for (Int32 i = 0; i < orders.Length; i++)
                {
                    row = orders[i];
                    frag.Clear();

                    // Same field mapping as the sale section, only the target table differs.
                    m_toDB.InsertAppendN(frag, row["ordno"          ]); // midx
                    m_toDB.InsertAppendD(frag, row["orddate"        ]); // orddate
                    m_toDB.InsertAppendD(frag, row["deldate"        ]); // deliverydate
                    m_toDB.InsertAppendN(frag, Convert.ToSByte(row["route"    ]));  // route
                    m_toDB.InsertAppendN(frag, Convert.ToSByte(row["ordstate" ]));  // ordstate
                    m_toDB.InsertAppendN(frag, GetCustomerCode(row["ccode"]));      // ccode
                    m_toDB.InsertAppendN(frag, row["ocode"          ]); // ocode
                    m_toDB.InsertAppendN(frag, GetEmployeeCode(row["ucode"]));      // charge_code
                    m_toDB.InsertAppendN(frag, 1                     ); // input_type
                    m_toDB.InsertAppendA(frag, row["bigo"           ]); // remarks
                    m_toDB.InsertAppendN(frag, row["gcode"          ]); // gcode
                    m_toDB.InsertAppendA(frag, row["shop_receiver_uname"   ]); // consignee_name
                    m_toDB.InsertAppendA(frag, row["shop_receiver_zipcode" ]); // consignee_zipcode
                    m_toDB.InsertAppendA(frag, row["shop_receiver_address" ]); // consignee_addr_m
                    m_toDB.InsertAppendA(frag, row["shop_receiver_phone01" ]); // consignee_telno
                    m_toDB.InsertAppendA(frag, row["shop_receiver_phone02" ]); // consignee_hpno
                    m_toDB.InsertAppendA(frag, row["shop_memo"             ]); // transport_msg
                    m_toDB.InsertAppendA(frag, row["shop_phone02"          ]); // tracking_number
                    m_toDB.InsertAppendN(frag, "NOW()"               ); // data_created
                    m_toDB.InsertAppendN(frag, GetEmployeeCode(row["regucode"]));   // data_creator
                    m_toDB.InsertAppendN(frag, GetEmployeeCode(row["regucode"]));   // data_updater

                    frag.Append(")");

                    if (m_toDB.DataBaseKind == MjLibWinform.DB.Database.DbTypes.MySQL && insert.Length <= SQL_MAX_PACKET && m_useMultiInsert)
                    {
                        if (i > 0) insert.Append(", (");
                    }
                    else
                    {
                        if (insert.ToString() != prefix)
                        {
                            if (m_toDB.ExecuteNonQuery(insert.ToString()) <= 0) return false;

                            insert.Clear();
                            insert.Append(prefix);
                        }
                    }

                    insert.Append(frag.ToString());
                    Progress1.Increment(1);
                }

                // Sends the last batch of buy rows.
                if (m_toDB.ExecuteNonQuery(insert.ToString()) <= 0) return false;
            }

            return true;
        }

        /// <summary>
        /// DAO version of the split: sale rows go to _listItem.ToTableName and buy rows to
        /// buy_ord_m, named directly. Each part has its own recordset, opened only when that part
        /// has rows and closed after its loop. Both parts run inside a single
        /// daoWorkBegin/daoWorkFinish pair. ordno, ocode and gcode are converted to Int32. It
        /// returns true whenever it finishes.
        /// </summary>
        private Boolean CV_sale_ord_m_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            daoWorkBegin();

            DataRow row;

            // 매출전표
            DataRow[] orders = dtFrom.Select("`part` = 1", "ordno");
            if (orders.Length > 0)
            {
                Recordset rst = this.m_toDao.OpenRecordset(_listItem.ToTableName);
                for (Int32 i = 0; i < orders.Length; i++)
                {
                    row = orders[i];
                    rst.AddNew();
                    // Mirrors the ADO sale mapping, except that data_created gets the client's
                    // DateTime.Now instead of NOW().
                    rst.Fields["midx"              ].Value = Convert.ToInt32(row["ordno"    ]);
                    rst.Fields["orddate"           ].Value = row["orddate"  ];
                    rst.Fields["deliverydate"      ].Value = row["deldate"  ];
                    rst.Fields["route"             ].Value = Convert.ToSByte(row["route"    ]);
                    rst.Fields["ordstate"          ].Value = Convert.ToSByte(row["ordstate" ]);
                    rst.Fields["ccode"             ].Value = GetCustomerCode(row["ccode"]);
                    rst.Fields["ocode"             ].Value = Convert.ToInt32(row["ocode"    ]);
                    rst.Fields["charge_code"       ].Value = GetEmployeeCode(row["ucode"]);
                    rst.Fields["input_type"        ].Value = 1                            ;
                    rst.Fields["remarks"           ].Value = row["bigo"     ];
                    rst.Fields["gcode"             ].Value = Convert.ToInt32(row["gcode"    ]);
                    rst.Fields["consignee_name"    ].Value = row["shop_receiver_uname"   ];
                    rst.Fields["consignee_zipcode" ].Value = row["shop_receiver_zipcode" ];
                    rst.Fields["consignee_addr_m"  ].Value = row["shop_receiver_address"];
                    rst.Fields["consignee_telno"   ].Value = row["shop_receiver_phone01"];
                    rst.Fields["consignee_hpno"    ].Value = row["shop_receiver_phone02"];
                    rst.Fields["transport_msg"     ].Value = row["shop_memo"             ];
                    rst.Fields["tracking_number"   ].Value = row["shop_phone02"          ];
                    rst.Fields["data_created"      ].Value = DateTime.Now                 ;
                    rst.Fields["data_creator"      ].Value = GetEmployeeCode(row["regucode"]);
                    rst.Fields["data_updater"      ].Value = GetEmployeeCode(row["regucode"]);
                    rst.Update();
                    Progress1.Increment(1);
                }
                rst.Close();
            }

            // 매입전표
            orders = dtFrom.Select("`part` = 0", "ordno");
            if (orders.Length > 0)
            {
                // buy_ord_m is opened by name because the list item's target table receives the
                // sale orders.
                Recordset rst = this.m_toDao.OpenRecordset("buy_ord_m");   // 테이블 다수 업데이트
                for (Int32 i = 0; i < orders.Length; i++)
                {
                    row = orders[i];
                    rst.AddNew();
                    rst.Fields["midx"              ].Value = Convert.ToInt32(row["ordno"    ]);
                    rst.Fields["orddate"           ].Value = row["orddate"  ];
                    rst.Fields["deliverydate"      ].Value = row["deldate"  ];
                    rst.Fields["route"             ].Value = Convert.ToSByte(row["route"    ]);
                    rst.Fields["ordstate"          ].Value = Convert.ToSByte(row["ordstate" ]);
                    rst.Fields["ccode"             ].Value = GetCustomerCode(row["ccode"]);
                    rst.Fields["ocode"             ].Value = Convert.ToInt32(row["ocode"    ]);
                    rst.Fields["charge_code"       ].Value = GetEmployeeCode(row["ucode"]);
                    rst.Fields["input_type"        ].Value = 1                            ;
                    rst.Fields["remarks"           ].Value = row["bigo"     ];
                    rst.Fields["gcode"             ].Value = Convert.ToInt32(row["gcode"    ]);
                    rst.Fields["consignee_name"    ].Value = row["shop_receiver_uname"   ];
                    rst.Fields["consignee_zipcode" ].Value = row["shop_receiver_zipcode" ];
                    rst.Fields["consignee_addr_m"  ].Value = row["shop_receiver_address"];
                    rst.Fields["consignee_telno"   ].Value = row["shop_receiver_phone01"];
                    rst.Fields["consignee_hpno"    ].Value = row["shop_receiver_phone02"];
                    rst.Fields["transport_msg"     ].Value = row["shop_memo"             ];
                    rst.Fields["tracking_number"   ].Value = row["shop_phone02"          ];
                    rst.Fields["data_created"      ].Value = DateTime.Now                 ;
                    rst.Fields["data_creator"      ].Value = GetEmployeeCode(row["regucode"]);
                    rst.Fields["data_updater"      ].Value = GetEmployeeCode(row["regucode"]);
                    rst.Update();
                    Progress1.Increment(1);
                }
                rst.Close();
            }

            // daoWorkFinish runs once after both sections, whether or not either had rows.
            daoWorkFinish();

            return true;
        }

        /// <summary>
        /// sale_ord_d + buy_ord_d + sale_ord_sd + buy_ord_sd
        /// </summary>
        private Boolean CV_sale_ord_d(TableListItem _listItem)
        {
            // Sets up the order detail conversion. It runs TruncateForce on buy_ord_d, buy_ord_sd
            // and sale_ord_sd before Ready, loads two row sets, and passes both to
            // CV_sale_ord_d_DAO or CV_sale_ord_d_ADO by destination kind. Returns true early when
            // there is no source data or no top-level line.
            TruncateForce("buy_ord_d"   );
            TruncateForce("buy_ord_sd"  );
            TruncateForce("sale_ord_sd" );

            if (!Ready(_listItem, String.Empty, String.Empty)) return false;
            if (_listItem.FromDataCount == 0) return true;

            // The first set holds top-level lines, those with parentseq 0 or equal to their own
            // seq. It joins ordbook_m for part, product_m for the product taxmode (p_taxmode) and
            // packqnt, and customer for the customer taxmode (c_taxmode). The inner joins drop
            // lines whose order, product or customer row is missing, and results are sorted by
            // ordno then seq.
            String sql1    = "SELECT d.*, m.part, p.taxmode AS p_taxmode, p.packqnt, c.taxmode AS c_taxmode FROM " + _listItem.FromTableName + " AS d " +
                             "INNER JOIN ordbook_m AS m ON m.ordno = d.ordno " + 
                             "INNER JOIN product_m AS p ON d.pcode = p.code " + 
                             "INNER JOIN customer AS c ON m.ccode = c.code " + 
                             "WHERE (d.parentseq = 0 OR d.parentseq = d.seq) ORDER BY d.ordno, d.seq";

            // The second set holds child lines whose parentseq points at another seq, limited to
            // nonzero delqnt. It carries the delivered quantity, delivery type and date, plus the
            // order's part.
            String sql2    = "SELECT d.ordno, d.parentseq, d.seq, d.delqnt, d.deltype, dealdate, m.part FROM " + _listItem.FromTableName + " AS d " +
                             "INNER JOIN ordbook_m AS m ON m.ordno = d.ordno " + 
                             "WHERE d.parentseq <> 0 AND d.parentseq <> d.seq AND d.delqnt <> 0";

            using (DataTable dt1 = m_fromDB.GetDataTable(sql1, true))
            {
                // An empty top-level set ends the step before the second query runs, while an
                // empty second set is still passed to the writer.
                if (dt1.Rows.Count == 0) return true;

                using (DataTable dt2 = m_fromDB.GetDataTable(sql2, true))
                {
                    if (this.m_toDB.DataBaseKind == MjLibWinform.DB.Database.DbTypes.MicrosoftAccess)
                    {
                        if (!CV_sale_ord_d_DAO(dt1, dt2, _listItem)) return false;
                    }
                    else
                    {
                        if (!CV_sale_ord_d_ADO(dt1, dt2)) return false;
                    }
                }
            }

            return true;
        }
    }
}
