/*
 * Copies product, product-detail, set-component, stock and price rows from a source database into
 * a target schema, renaming columns and mapping codes on the way. Each table has an entry method
 * with the same flow: call Ready, stop early when the source is empty, load the source rows into a
 * DataTable, then pass them to a DAO writer when the target is Microsoft Access or to an SQL-text
 * writer otherwise. The SQL-text writers build one row's value list in sb1 and queue it in sb2. On
 * MySQL with multi-insert enabled, rows are joined into one multi-row INSERT until the packet
 * limit is reached; on other targets each row goes out as its own statement. Progress1 advances by
 * one for every row handled, and the product-detail step finishes by rebuilding product_buy and
 * product_loadplace from the converted details.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using MjLibWinform.DB;

namespace ValtaVex
{
    partial class DbConvertWork
    {
        #region Product master
        /// <summary>
        /// Writes every product master row in dtFrom as SQL text. Values are placed by position, so
        /// the append order in the loop must match the column list in sql1 exactly. It returns
        /// false as soon as one statement affects no rows, and later rows are then never read.
        /// </summary>
        private bool CV_product_m_ADO(DataTable dtFrom, bool _useBoxBarcode)
        {
            // Holds only the current row's value list. It is cleared at the top of each iteration
            // and ends with the closing parenthesis.
            StringBuilder sb1 = new StringBuilder();
            // Holds the pending INSERT: sql1 followed by one or more row value lists. It is sent,
            // then reset to sql1, whenever a flush happens.
            StringBuilder sb2 = new StringBuilder();
            DataRow dr;
            // One array is reused for every row. GetBarcodes fills it for the current row; slots
            // 0-2 feed the three piece barcode columns and slots 3-5 the three box barcode
            // columns, in the order they are appended below.
            String[] barcodes = new String[6];
            // Ends with an opening parenthesis, so the first row's values follow it directly and
            // each later row in the same statement needs ", (" in front.
            String sql1 = "INSERT INTO product_m (code1, code2, prod_cate_code, name, norm, pce_bcode1, pce_bcode2, pce_bcode3, box_bcode1, box_bcode2, box_bcode3, tax_yn, packqty, unit, stock_mng_yn, set_yn, hidden, remarks, pic1, pic2, pic3, pic4, pic5, pic6, color_code, color_name, prod_wt, eord_hidden, eord_stop_yn, eord_stop_reason, data_created, stockuseup, bowl_bcode1, bowl_bcode2, bowl_bcode3) VALUES (";
            sb2.Append(sql1);

            for (int fi = 0; fi < dtFrom.Rows.Count; fi++)
            {
                sb1.Clear();
                dr = dtFrom.Rows[fi];

                GetBarcodes(barcodes, dr, _useBoxBarcode);

                m_toDB.InsertAppendA(sb1, dr["code"]);
                m_toDB.InsertAppendA(sb1, dr["code2"]);
                // The source category code is mapped through GetProdCategoryCode and written with
                // the numeric variant.
                m_toDB.InsertAppendN(sb1, GetProdCategoryCode(dr["classcode"]));
                m_toDB.InsertAppendA(sb1, dr["name"]);
                m_toDB.InsertAppendA(sb1, dr["norm"]);
                m_toDB.InsertAppendA(sb1, barcodes[0]);
                m_toDB.InsertAppendA(sb1, barcodes[1]);
                m_toDB.InsertAppendA(sb1, barcodes[2]);
                m_toDB.InsertAppendA(sb1, barcodes[3]);
                m_toDB.InsertAppendA(sb1, barcodes[4]);
                m_toDB.InsertAppendA(sb1, barcodes[5]);
                m_toDB.InsertAppendN(sb1, dr["taxmode"]);
                m_toDB.InsertAppendN(sb1, dr["packqnt"]);
                m_toDB.InsertAppendA(sb1, dr["unit"]);
                // A bmanage value of 2 is moved into the set flag: stock_mng_yn gets 0 and set_yn
                // on the next line gets 1. Any other value goes into stock_mng_yn unchanged, with
                // set_yn 0. For example, bmanage 1 gives (1, 0) and bmanage 2 gives (0, 1).
                // Convert.ToSByte throws on DBNull or on a value outside -128..127, so bmanage
                // must be filled.
                m_toDB.InsertAppendN(sb1, Convert.ToSByte(dr["bmanage"]) == 2 ? 0 : dr["bmanage"]);
                // Uses the same test as the line above, so the two flags are always derived from
                // one decision.
                m_toDB.InsertAppendN(sb1, Convert.ToSByte(dr["bmanage"]) == 2 ? 1 : 0);
                m_toDB.InsertAppendN(sb1, dr["hidden"]);
                m_toDB.InsertAppendA(sb1, dr["bigo"]);
                m_toDB.InsertAppendA(sb1, dr["pic1"]);
                m_toDB.InsertAppendA(sb1, dr["pic2"]);
                m_toDB.InsertAppendA(sb1, dr["pic3"]);
                m_toDB.InsertAppendA(sb1, dr["pic4"]);
                m_toDB.InsertAppendA(sb1, dr["pic5"]);
                m_toDB.InsertAppendA(sb1, dr["pic6"]);
                // Any other colour value is written unchanged. Convert.ToInt32 throws on DBNull
                // here.
                m_toDB.InsertAppendN(sb1, Convert.ToInt32(dr["color"]) == 16777215 ? -1 : dr["color"]); // FFFFFF becomes -1
                m_toDB.InsertAppendA(sb1, dr["colorname"]);
                m_toDB.InsertAppendN(sb1, dr["weight"]);
                m_toDB.InsertAppendN(sb1, dr["onlinehidden"]);
                m_toDB.InsertAppendN(sb1, dr["onlinestop"]);
                m_toDB.InsertAppendA(sb1, dr["onlinestopbigo"]);
                // NOW() goes through the variant used for numeric values, not the text variant
                // used for names and remarks.
                m_toDB.InsertAppendN(sb1, "NOW()");
                m_toDB.InsertAppendN(sb1, dr["stockuseup"]);
                // The three bowl barcode columns have no source field and are filled with empty
                // strings.
                m_toDB.InsertAppendA(sb1, string.Empty);
                m_toDB.InsertAppendA(sb1, string.Empty);
                m_toDB.InsertAppendA(sb1, string.Empty);
                // Closes this row's tuple. The opening "(" comes from sql1 or from the ", ("
                // separator added to sb2.
                sb1.Append(")");

                // Flushes the queued statement when the target is not MySQL, when multi-insert is
                // off, or when the queued text already exceeds SQL_MAX_PACKET. The length is
                // checked before this row is added, so a batch that is sent can be one row longer
                // than the limit.
                if (m_toDB.DataBaseKind != Database.DbTypes.MySQL ||
                    sb2.Length > SQL_MAX_PACKET || !m_useMultiInsert)
                {
                    // On the first row nothing is queued yet, so nothing is done.
                    if (sb2.ToString() != sql1)
                    {
                        // A result of zero or less stops the conversion of this table with false.
                        if (m_toDB.ExecuteNonQuery(sb2.ToString()) <= 0)
                        {
                            return false;
                        }
                        // After a flush, sb2 is back to sql1, so the current row is appended
                        // directly, without a leading separator.
                        sb2.Clear();
                        sb2.Append(sql1);
                    }
                }
                else
                {
                    // In multi-insert mode each row after the first is joined to the previous
                    // tuple; three rows become "VALUES (r1), (r2), (r3)". After a mid-loop flush
                    // the flush branch has already put one row back into sb2, so fi > 0 still adds
                    // the separator correctly.
                    if (fi > 0)
                    {
                        sb2.Append(", (");
                    }
                }
                // Queues this row. On a non-MySQL target it is the only row of a statement that is
                // sent on the next iteration or after the loop. Traced for three rows: iteration 0
                // sends nothing, iterations 1 and 2 each send one statement, and the loop end
                // sends the third.
                sb2.Append(sb1.ToString());

                // Counts the row when it is queued, which may be before it is actually sent.
                Progress1.Increment(1);
            }

            // Sends the last batch before finishing.
            if (m_toDB.ExecuteNonQuery(sb2.ToString()) <= 0)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Converts product details, then rebuilds product_buy and product_loadplace from what now
        /// sits in the target's product_d. It returns false only when Ready fails or the chosen
        /// writer returns false. The results of the insert for product code 1 and of the two
        /// rebuild statements are not checked.
        /// </summary>
        private bool CV_product_d(TableListItem _listItem)
        {
            StringBuilder sb2 = new StringBuilder();

            if (!Ready(_listItem, string.Empty, string.Empty))
            {
                return false;
            }

            // Runs before the source count check, so one product_d row with product code 1 is
            // created for every office, in office-code order, even when the source table is empty.
            m_toDB.ExecuteNonQuery("INSERT INTO `product_d` (`pcode`, `ocode`) SELECT 1, code FROM offices ORDER BY code");

            // With no source rows the method returns here, and the product_buy and
            // product_loadplace rebuilds below are skipped.
            if (_listItem.FromDataCount == 0)
            {
                return true;
            }

            // The source's product_m is joined so each detail row also carries m.ccode and
            // m.hidden. Rows come ordered by product, then office.
            using (DataTable dtFrom = m_fromDB.GetDataTable("SELECT d.*, m.ccode, m.hidden FROM " +
                                    _listItem.FromTableName + " AS d" +
                                    " INNER JOIN product_m AS m ON m.code = d.pcode" + // Rows whose code is not in the product master are excluded.
                                    " WHERE d.pcode <> '000000'" + // The empty product code is a fixed value, so it is excluded.
                                    " ORDER BY d.pcode, d.ocode", true))
            {
                // A zero count here, after a nonzero FromDataCount, means the join or the code
                // exclusion filtered out every row. The rebuilds below are skipped in this case
                // too.
                if (dtFrom.Rows.Count == 0)
                {
                    return true;
                }
                // Only a Microsoft Access target uses DAO recordsets; every other target receives
                // generated SQL text.
                if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                {
                    if (!CV_product_d_DAO(dtFrom,_listItem))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!CV_product_d_ADO(dtFrom))
                    {
                        return false;
                    }
                }
            }

            // TruncateForce is called on product_buy before it is refilled from the target's
            // product_d. Each product_d row with a non-null cust_buy_code_d yields one row with
            // main_yn set to 1.
            TruncateForce("product_buy");
            sb2.Clear();
            sb2.Append("INSERT INTO product_buy");
            sb2.Append(" (ocode, pcode, ccode, main_yn, data_created)");
            // Office and product codes are taken from product_d, and the customer code from
            // cust_buy_code_d, which the writers fill through GetCustomerCode.
            sb2.Append(" SELECT ocode, pcode, cust_buy_code_d, 1, NOW() FROM product_d");
            sb2.Append(" WHERE cust_buy_code_d IS NOT NULL");
            m_toDB.ExecuteNonQuery(sb2.ToString());

            // product_loadplace is refilled the same way, but each qualifying detail row is
            // repeated once for every storehouse linked to its office in office_x_storehouse. For
            // example, a detail with a load place in an office with two storehouses yields two
            // rows; an office with no storehouse yields none.
            TruncateForce("product_loadplace");
            sb2.Clear();
            sb2.Append("INSERT INTO product_loadplace");
            sb2.Append(" (ocode, pcode, scode, loadplace, min_optimum_qty, max_optimum_qty, data_created)");
            sb2.Append(" SELECT d.ocode, d.pcode, s.scode, d.loadplace, d.min_optimum_qty, d.max_optimum_qty, NOW() FROM product_d d");
            sb2.Append(" INNER JOIN office_x_storehouse s ON d.ocode = s.ocode");
            // A detail qualifies when it has a non-empty load place or either optimum quantity is
            // non-zero. A row with an empty load place and both quantities at 0 is left out.
            sb2.Append(" WHERE d.loadplace <> '' OR d.min_optimum_qty <> 0 OR d.max_optimum_qty <> 0");
            m_toDB.ExecuteNonQuery(sb2.ToString());

            return true;
        }
        /// <summary>
        /// Writes product details as SQL text with the same queueing as the product master: one
        /// statement per row, or one multi-row statement per batch when MySQL multi-insert is
        /// active.
        /// </summary>
        private bool CV_product_d_ADO(DataTable dtFrom)
        {
            StringBuilder sb1 = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();
            DataRow dr;
            String sql1 = "INSERT INTO product_d (pcode, ocode, buyprice, saleprice, baseprice, sale_charge_code, pointrate, cust_buy_code_d, hidden, loadplace, min_optimum_qty, max_optimum_qty) VALUES (";
            sb2.Append(sql1);

            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                sb1.Clear();
                dr = dtFrom.Rows[i];

                // Product, employee and customer codes are mapped through GetProductCode,
                // GetEmployeeCode and GetCustomerCode; the other numbers are copied as read.
                m_toDB.InsertAppendN(sb1, GetProductCode(dr["pcode"]));
                m_toDB.InsertAppendN(sb1, dr["ocode"]);
                m_toDB.InsertAppendN(sb1, dr["buyprice"]);
                m_toDB.InsertAppendN(sb1, dr["saleprice"]);
                m_toDB.InsertAppendN(sb1, dr["baseprice"]);
                m_toDB.InsertAppendN(sb1, GetEmployeeCode(dr["salecharge"]));
                m_toDB.InsertAppendN(sb1, dr["pointrate"]);
                // This column later drives the product_buy rebuild in CV_product_d, which keeps
                // only details whose cust_buy_code_d is not null.
                m_toDB.InsertAppendN(sb1, GetCustomerCode(dr["ccode"]));
                m_toDB.InsertAppendN(sb1, dr["hidden"]);
                m_toDB.InsertAppendA(sb1, dr["loadplace"]);
                m_toDB.InsertAppendN(sb1, dr["safeqnt"]);      // Safety stock lower limit (column renamed)
                m_toDB.InsertAppendN(sb1, dr["safeqntmax"]);   // Safety stock upper limit (column renamed)
                sb1.Append(")");

                // Same flush test as in the product master: the statement goes out per row unless
                // MySQL multi-insert is on, and a batch can exceed SQL_MAX_PACKET by one row.
                if (m_toDB.DataBaseKind != Database.DbTypes.MySQL ||
                    sb2.Length > SQL_MAX_PACKET || !m_useMultiInsert)
                {
                    // On the first row nothing is queued yet, so nothing is done.
                    if (sb2.ToString() != sql1)
                    {
                        if (m_toDB.ExecuteNonQuery(sb2.ToString()) <= 0)
                        {
                            return false;
                        }
                        sb2.Clear();
                        sb2.Append(sql1);
                    }
                }
                else
                {
                    // Adds the tuple separator to every row after the first; after a flush, sb2
                    // already holds one row, so the separator is still correct.
                    if (i > 0)
                    {
                        sb2.Append(", (");
                    }
                }
                sb2.Append(sb1.ToString());

                Progress1.Increment(1);
            }

            // Sends the last batch before finishing.
            if (m_toDB.ExecuteNonQuery(sb2.ToString()) <= 0)
            {
                // The last statement holds at least one row, because CV_product_d returns before
                // calling here when the table is empty.
                return false;
            }

            return true;
        }
        /// <summary>
        /// Adds each detail row through a DAO recordset opened on _listItem.ToTableName, with the
        /// work bracketed by daoWorkBegin and daoWorkFinish. No path here returns false.
        /// </summary>
        private bool CV_product_d_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            daoWorkBegin();

            DataRow dr;
            Microsoft.Office.Interop.Access.Dao.Recordset rs;
            rs = m_toDao.OpenRecordset(_listItem.ToTableName);
            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                dr = dtFrom.Rows[i];

                rs.AddNew();
                rs.Fields["pcode"].Value = GetProductCode(dr["pcode"]);
                // ocode is converted to Int32 before assignment, while the SQL-text writer passes
                // it as read. A DBNull ocode throws here.
                rs.Fields["ocode"].Value = Convert.ToInt32(dr["ocode"]);
                rs.Fields["buyprice"].Value = dr["buyprice"];
                rs.Fields["saleprice"].Value = dr["saleprice"];
                rs.Fields["baseprice"].Value = dr["baseprice"];
                rs.Fields["sale_charge_code"].Value = GetEmployeeCode(dr["salecharge"]);
                rs.Fields["pointrate"].Value = dr["pointrate"];
                rs.Fields["cust_buy_code_d"].Value = GetCustomerCode(dr["ccode"]);
                rs.Fields["hidden"].Value = dr["hidden"];
                // Copied as read. The product_loadplace rebuild later compares this column against
                // an empty string.
                rs.Fields["loadplace"].Value = dr["loadplace"];
                rs.Fields["min_optimum_qty"].Value = dr["safeqnt"]; // Column renamed
                rs.Fields["max_optimum_qty"].Value = dr["safeqntmax"]; // Column renamed
                // Update stores the row started by AddNew, so each source row needs its own AddNew
                // and Update pair.
                rs.Update();

                Progress1.Increment(1);
            }
            // Closed before daoWorkFinish is called, in the same order as the other DAO writers in
            // this file.
            rs.Close();

            daoWorkFinish();

            return true;
        }
        #endregion

        #region Set product components
        /// <summary>
        /// Converts set components as parent and child product pairs, using the same steps as the
        /// other entry methods: Ready, the empty-source check, the load, then the DAO or SQL-text
        /// writer.
        /// </summary>
        private bool CV_product_set(TableListItem _listItem)
        {
            if (!Ready(_listItem, string.Empty, string.Empty))
            {
                return false;
            }

            if (_listItem.FromDataCount == 0)
            {
                return true;
            }

            // Ordering by pcode, then seq, inserts each parent's children in their sequence order.
            using (DataTable dtFrom = m_fromDB.GetDataTable("SELECT * FROM " + _listItem.FromTableName + " ORDER BY pcode, seq", true))
            {
                if (dtFrom.Rows.Count == 0)
                {
                    return true;
                }
                if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                {
                    if (!CV_product_set_DAO(dtFrom, _listItem))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!CV_product_set_ADO(dtFrom))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Adds each component pair through a DAO recordset on the target table. It always returns
        /// true once the loop completes.
        /// </summary>
        private bool CV_product_set_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            daoWorkBegin();

            DataRow dr;
            Microsoft.Office.Interop.Access.Dao.Recordset rs;
            rs = m_toDao.OpenRecordset(_listItem.ToTableName);
            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                dr = dtFrom.Rows[i];

                rs.AddNew();
                // Parent and child codes both go through GetProductCode, the same mapping used for
                // every product code in this file.
                rs.Fields["parent_pcode"].Value = GetProductCode(dr["pcode"]);
                rs.Fields["child_pcode"].Value = GetProductCode(dr["pscode"]);
                rs.Fields["child_seq"].Value = Convert.ToInt32(dr["seq"]);
                rs.Fields["child_qty"].Value = dr["qnt"];
                // data_created comes from DateTime.Now on this machine, while the SQL-text writer
                // passes NOW() instead.
                rs.Fields["data_created"].Value = DateTime.Now;
                rs.Update();

                Progress1.Increment(1);
            }
            rs.Close();

            daoWorkFinish();

            return true;
        }
        /// <summary>
        /// Writes component pairs as SQL text, with the same per-row or batched queueing as the
        /// other SQL-text writers.
        /// </summary>
        private bool CV_product_set_ADO(DataTable dtFrom)
        {
            StringBuilder sb1 = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();
            DataRow dr;
            String sql1 = "INSERT INTO product_set (parent_pcode, child_pcode, child_seq, child_qty, data_created) VALUES (";
            sb2.Append(sql1);

            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                sb1.Clear();
                dr = dtFrom.Rows[i];

                m_toDB.InsertAppendN(sb1, GetProductCode(dr["pcode"]));
                m_toDB.InsertAppendN(sb1, GetProductCode(dr["pscode"]));
                // seq is written as read here, while the DAO writer converts it to Int32 first.
                m_toDB.InsertAppendN(sb1, dr["seq"]);
                m_toDB.InsertAppendN(sb1, dr["qnt"]);
                m_toDB.InsertAppendN(sb1, "NOW()");
                sb1.Append(")");

                // Flushes per row on non-MySQL targets or with multi-insert off, and per oversized
                // batch on MySQL.
                if (m_toDB.DataBaseKind != Database.DbTypes.MySQL ||
                    sb2.Length > SQL_MAX_PACKET || !m_useMultiInsert)
                {
                    // On the first row nothing is queued yet, so nothing is done.
                    if (sb2.ToString() != sql1)
                    {
                        if (m_toDB.ExecuteNonQuery(sb2.ToString()) <= 0)
                        {
                            return false;
                        }
                        sb2.Clear();
                        sb2.Append(sql1);
                    }
                }
                else
                {
                    // The separator only joins tuples within one statement; a fresh sql1 takes the
                    // row directly.
                    if (i > 0)
                    {
                        sb2.Append(", (");
                    }
                }
                sb2.Append(sb1.ToString());

                Progress1.Increment(1);
            }

            // Sends the last batch before finishing.
            if (m_toDB.ExecuteNonQuery(sb2.ToString()) <= 0)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Opening stock, stocktake carry-over, purchase adjustment
        /// <summary>
        /// Converts opening stock. Ready receives "nidx" as its third argument here, as it does for
        /// the price tables, unlike the product steps.
        /// </summary>
        private bool CV_stock_begin(TableListItem _listItem)
        {
            if (!Ready(_listItem, string.Empty, "nidx"))
            {
                return false;
            }

            if (_listItem.FromDataCount == 0)
            {
                return true;
            }

            // Reads only rows whose yyyymm is the text '000000' and whose qnt is non-zero. Rows
            // with zero quantity never reach the target.
            using (DataTable dtFrom = m_fromDB.GetDataTable("SELECT * FROM " + _listItem.FromTableName + " WHERE yyyymm = '000000' AND qnt <> 0 ORDER BY code", true))
            {
                if (dtFrom.Rows.Count == 0)
                {
                    return true;
                }
                if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                {
                    if (!CV_stock_begin_DAO(dtFrom, _listItem))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!CV_stock_begin_ADO(dtFrom))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Adds each opening-stock row through a DAO recordset, setting data_created to
        /// DateTime.Now.
        /// </summary>
        private bool CV_stock_begin_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            daoWorkBegin();

            DataRow dr;
            Microsoft.Office.Interop.Access.Dao.Recordset rs;
            rs = m_toDao.OpenRecordset(_listItem.ToTableName);
            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                dr = dtFrom.Rows[i];

                rs.AddNew();
                // Every row gets period 0, the numeric form of the '000000' filter in the query.
                rs.Fields["yyyymm"].Value = 0;
                rs.Fields["pcode"].Value = GetProductCode(dr["pcode"]);
                rs.Fields["ocode"].Value = Convert.ToInt32(dr["ocode"]);
                rs.Fields["scode"].Value = Convert.ToInt32(dr["scode"]);
                rs.Fields["qty"].Value = dr["qnt"];
                rs.Fields["price"].Value = dr["price"];
                // bigo is the source column for remarks, as in the other tables here.
                rs.Fields["remarks"].Value = dr["bigo"];
                rs.Fields["data_created"].Value = DateTime.Now;
                rs.Update();

                Progress1.Increment(1);
            }
            rs.Close();

            daoWorkFinish();

            return true;
        }
        /// <summary>
        /// Writes opening stock as SQL text with yyyymm fixed at 0 for every row.
        /// </summary>
        private bool CV_stock_begin_ADO(DataTable dtFrom)
        {
            StringBuilder sb1 = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();
            DataRow dr;
            String sql1 = "INSERT INTO stock_begin (yyyymm, pcode, ocode, scode, qty, price, remarks, data_created) VALUES (";
            sb2.Append(sql1);

            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                sb1.Clear();
                dr = dtFrom.Rows[i];

                m_toDB.InsertAppendN(sb1, 0);
                m_toDB.InsertAppendN(sb1, GetProductCode(dr["pcode"]));
                m_toDB.InsertAppendN(sb1, dr["ocode"]);
                m_toDB.InsertAppendN(sb1, dr["scode"]);
                m_toDB.InsertAppendN(sb1, dr["qnt"]);
                m_toDB.InsertAppendN(sb1, dr["price"]);
                m_toDB.InsertAppendA(sb1, dr["bigo"]);
                m_toDB.InsertAppendN(sb1, "NOW()");
                sb1.Append(")");

                // The length test uses the queued text before this row, so a MySQL batch may pass
                // SQL_MAX_PACKET by one row.
                if (m_toDB.DataBaseKind != Database.DbTypes.MySQL ||
                    sb2.Length > SQL_MAX_PACKET || !m_useMultiInsert)
                {
                    // On the first row nothing is queued yet, so nothing is done.
                    if (sb2.ToString() != sql1)
                    {
                        if (m_toDB.ExecuteNonQuery(sb2.ToString()) <= 0)
                        {
                            return false;
                        }
                        sb2.Clear();
                        sb2.Append(sql1);
                    }
                }
                else
                {
                    // Joins this tuple to the previous one in the multi-row statement.
                    if (i > 0)
                    {
                        sb2.Append(", (");
                    }
                }
                sb2.Append(sb1.ToString());

                Progress1.Increment(1);
            }

            // Sends the last batch before finishing.
            if (m_toDB.ExecuteNonQuery(sb2.ToString()) <= 0)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Current stock
        /// <summary>
        /// Converts current stock; only rows with a non-zero qnt are read, so products with no
        /// stock get no row.
        /// </summary>
        private bool CV_stock_current(TableListItem _listItem)
        {
            if (!Ready(_listItem, string.Empty, string.Empty))
            {
                return false;
            }

            if (_listItem.FromDataCount == 0)
            {
                return true;
            }

            using (DataTable dtFrom = m_fromDB.GetDataTable("SELECT * FROM " + _listItem.FromTableName + " WHERE qnt <> 0 ORDER BY code", true))
            {
                if (dtFrom.Rows.Count == 0)
                {
                    return true;
                }
                if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                {
                    if (!CV_stock_current_DAO(dtFrom, _listItem))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!CV_stock_current_ADO(dtFrom))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Adds current-stock rows through DAO. Unlike the other DAO writers here, it sets no
        /// data_created field.
        /// </summary>
        private bool CV_stock_current_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            daoWorkBegin();

            DataRow dr;
            Microsoft.Office.Interop.Access.Dao.Recordset rs;
            rs = m_toDao.OpenRecordset(_listItem.ToTableName);
            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                dr = dtFrom.Rows[i];

                rs.AddNew();
                rs.Fields["pcode"].Value = GetProductCode(dr["pcode"]);
                rs.Fields["ocode"].Value = Convert.ToInt32(dr["ocode"]);
                rs.Fields["scode"].Value = Convert.ToInt32(dr["scode"]);
                rs.Fields["qty"].Value = dr["qnt"];
                rs.Update();

                Progress1.Increment(1);
            }
            rs.Close();

            daoWorkFinish();

            return true;
        }
        /// <summary>
        /// Writes current stock as SQL text. Its column list is the only one in this file without
        /// data_created.
        /// </summary>
        private bool CV_stock_current_ADO(DataTable dtFrom)
        {
            StringBuilder sb1 = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();
            DataRow dr;
            String sql1 = "INSERT INTO stock_current (pcode, ocode, scode, qty) VALUES (";
            sb2.Append(sql1);

            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                sb1.Clear();
                dr = dtFrom.Rows[i];

                m_toDB.InsertAppendN(sb1, GetProductCode(dr["pcode"]));
                m_toDB.InsertAppendN(sb1, dr["ocode"]);
                m_toDB.InsertAppendN(sb1, dr["scode"]);
                m_toDB.InsertAppendN(sb1, dr["qnt"]);
                sb1.Append(")");

                // Same flush rule as the other SQL-text writers; the first row never triggers a
                // send because sb2 still equals sql1.
                if (m_toDB.DataBaseKind != Database.DbTypes.MySQL ||
                    sb2.Length > SQL_MAX_PACKET || !m_useMultiInsert)
                {
                    // On the first row nothing is queued yet, so nothing is done.
                    if (sb2.ToString() != sql1)
                    {
                        if (m_toDB.ExecuteNonQuery(sb2.ToString()) <= 0)
                        {
                            return false;
                        }
                        sb2.Clear();
                        sb2.Append(sql1);
                    }
                }
                else
                {
                    // Separator for every row after the first in multi-insert mode.
                    if (i > 0)
                    {
                        sb2.Append(", (");
                    }
                }
                sb2.Append(sb1.ToString());

                Progress1.Increment(1);
            }

            // Sends the last batch before finishing.
            if (m_toDB.ExecuteNonQuery(sb2.ToString()) <= 0)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Prices by customer and division
        /// <summary>
        /// Converts prices by customer and division, following the same Ready, empty-check, load
        /// and dispatch steps as the stock tables.
        /// </summary>
        private bool CV_multi_price(TableListItem _listItem)
        {
            if (!Ready(_listItem, string.Empty, "nidx"))
            {
                return false;
            }

            if (_listItem.FromDataCount == 0)
            {
                return true;
            }

            using (DataTable dtFrom = m_fromDB.GetDataTable("SELECT * FROM " + _listItem.FromTableName + " ORDER BY code", true))
            {
                if (dtFrom.Rows.Count == 0)
                {
                    return true;
                }
                if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                {
                    if (!CV_multi_price_DAO(dtFrom, _listItem))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!CV_multi_price_ADO(dtFrom))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Writes price rows as SQL text, mapping part to biztype, pseq to seq and pricetype to
        /// price_type.
        /// </summary>
        private bool CV_multi_price_ADO(DataTable dtFrom)
        {
            StringBuilder sb1 = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();
            DataRow dr;
            String sql1 = "INSERT INTO multi_price (ocode, biztype, pcode, seq, price, price_type, remarks, data_created) VALUES (";
            sb2.Append(sql1);

            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                sb1.Clear();
                dr = dtFrom.Rows[i];

                m_toDB.InsertAppendN(sb1, dr["ocode"]);
                m_toDB.InsertAppendN(sb1, dr["part"]);
                m_toDB.InsertAppendN(sb1, GetProductCode(dr["pcode"]));
                m_toDB.InsertAppendN(sb1, dr["pseq"]);
                m_toDB.InsertAppendN(sb1, dr["price"]);
                m_toDB.InsertAppendN(sb1, dr["pricetype"]);
                m_toDB.InsertAppendA(sb1, dr["bigo"]);
                m_toDB.InsertAppendN(sb1, "NOW()");
                sb1.Append(")");

                // A failed send returns false and leaves the remaining rows unwritten.
                if (m_toDB.DataBaseKind != Database.DbTypes.MySQL ||
                    sb2.Length > SQL_MAX_PACKET || !m_useMultiInsert)
                {
                    // On the first row nothing is queued yet, so nothing is done.
                    if (sb2.ToString() != sql1)
                    {
                        if (m_toDB.ExecuteNonQuery(sb2.ToString()) <= 0)
                        {
                            return false;
                        }
                        sb2.Clear();
                        sb2.Append(sql1);
                    }
                }
                else
                {
                    // Joins this tuple to the queued multi-row statement.
                    if (i > 0)
                    {
                        sb2.Append(", (");
                    }
                }
                sb2.Append(sb1.ToString());

                Progress1.Increment(1);
            }

            // Sends the last batch before finishing.
            if (m_toDB.ExecuteNonQuery(sb2.ToString()) <= 0)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Adds price rows through DAO. ocode and pseq are converted to Int32, while the SQL-text
        /// writer passes them as read.
        /// </summary>
        private bool CV_multi_price_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            daoWorkBegin();

            DataRow dr;
            Microsoft.Office.Interop.Access.Dao.Recordset rs;
            rs = m_toDao.OpenRecordset(_listItem.ToTableName);
            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                dr = dtFrom.Rows[i];

                rs.AddNew();
                rs.Fields["ocode"].Value = Convert.ToInt32(dr["ocode"]);
                rs.Fields["biztype"].Value = dr["part"];
                rs.Fields["pcode"].Value = GetProductCode(dr["pcode"]);
                // Convert.ToInt32 throws on a DBNull pseq.
                rs.Fields["seq"].Value = Convert.ToInt32(dr["pseq"]);
                rs.Fields["price"].Value = dr["price"];
                rs.Fields["price_type"].Value = dr["pricetype"];
                rs.Fields["remarks"].Value = dr["bigo"];
                rs.Fields["data_created"].Value = DateTime.Now;
                rs.Update();

                Progress1.Increment(1);
            }
            rs.Close();

            daoWorkFinish();

            return true;
        }
        #endregion

        #region Special sale
        /// <summary>
        /// Converts special-sale rows with the shared entry flow; the source is read in code order.
        /// </summary>
        private bool CV_special_dc(TableListItem _listItem)
        {
            if (!Ready(_listItem, string.Empty, "nidx"))
            {
                return false;
            }

            if (_listItem.FromDataCount == 0)
            {
                return true;
            }

            using (DataTable dtFrom = m_fromDB.GetDataTable("SELECT * FROM " + _listItem.FromTableName + " ORDER BY code", true))
            {
                if (dtFrom.Rows.Count == 0)
                {
                    return true;
                }
                if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                {
                    if (!CV_special_dc_DAO(dtFrom, _listItem))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!CV_special_dc_ADO(dtFrom))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Writes special-sale rows as SQL text, with the source amount stored in the dc column.
        /// </summary>
        private bool CV_special_dc_ADO(DataTable dtFrom)
        {
            StringBuilder sb1 = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();
            DataRow dr;
            String sql1 = "INSERT INTO special_dc (pcode, biztype, ccode, dc, start_date, end_date, remarks, data_created) VALUES (";
            sb2.Append(sql1);

            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                sb1.Clear();
                dr = dtFrom.Rows[i];

                m_toDB.InsertAppendN(sb1, GetProductCode(dr["pcode"]));
                m_toDB.InsertAppendN(sb1, dr["part"]);
                m_toDB.InsertAppendN(sb1, GetCustomerCode(dr["ccode"]));
                m_toDB.InsertAppendN(sb1, dr["amount"]);
                // Start and end dates pass through GetDate1900ToNull, then the date variant
                // InsertAppendD, instead of the numeric or text variants.
                m_toDB.InsertAppendD(sb1, GetDate1900ToNull(dr["sdate"]));
                m_toDB.InsertAppendD(sb1, GetDate1900ToNull(dr["edate"]));
                m_toDB.InsertAppendA(sb1, dr["bigo"]);
                m_toDB.InsertAppendN(sb1, "NOW()");
                sb1.Append(")");

                // Flushes per row, or per batch on MySQL multi-insert, as in the other SQL-text
                // writers.
                if (m_toDB.DataBaseKind != Database.DbTypes.MySQL ||
                    sb2.Length > SQL_MAX_PACKET || !m_useMultiInsert)
                {
                    // On the first row nothing is queued yet, so nothing is done.
                    if (sb2.ToString() != sql1)
                    {
                        if (m_toDB.ExecuteNonQuery(sb2.ToString()) <= 0)
                        {
                            return false;
                        }
                        sb2.Clear();
                        sb2.Append(sql1);
                    }
                }
                else
                {
                    // Separator for every row after the first within one statement.
                    if (i > 0)
                    {
                        sb2.Append(", (");
                    }
                }
                sb2.Append(sb1.ToString());

                Progress1.Increment(1);
            }

            // Sends the last batch before finishing.
            if (m_toDB.ExecuteNonQuery(sb2.ToString()) <= 0)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Adds special-sale rows through DAO; amount goes into dc, as in the SQL-text writer.
        /// </summary>
        private bool CV_special_dc_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            daoWorkBegin();

            DataRow dr;
            Microsoft.Office.Interop.Access.Dao.Recordset rs;
            rs = m_toDao.OpenRecordset(_listItem.ToTableName);
            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                dr = dtFrom.Rows[i];

                rs.AddNew();
                rs.Fields["pcode"].Value = GetProductCode(dr["pcode"]);
                rs.Fields["biztype"].Value = dr["part"];
                rs.Fields["ccode"].Value = GetCustomerCode(dr["ccode"]);
                rs.Fields["dc"].Value = dr["amount"];
                // The GetDate1900ToNull result is assigned to the field directly, with no date
                // append step.
                rs.Fields["start_date"].Value = GetDate1900ToNull(dr["sdate"]);
                rs.Fields["end_date"].Value = GetDate1900ToNull(dr["edate"]);
                rs.Fields["remarks"].Value = dr["bigo"];
                rs.Fields["data_created"].Value = DateTime.Now;
                rs.Update();

                Progress1.Increment(1);
            }
            rs.Close();

            daoWorkFinish();

            return true;
        }
        #endregion

        #region Customer prices
        /// <summary>
        /// Converts customer prices with the shared entry flow: Ready with "nidx", the empty
        /// checks, then DAO or SQL text.
        /// </summary>
        private bool CV_special_price(TableListItem _listItem)
        {
            if (!Ready(_listItem, string.Empty, "nidx"))
            {
                return false;
            }

            if (_listItem.FromDataCount == 0)
            {
                return true;
            }

            using (DataTable dtFrom = m_fromDB.GetDataTable("SELECT * FROM " + _listItem.FromTableName + " ORDER BY code", true))
            {
                if (dtFrom.Rows.Count == 0)
                {
                    return true;
                }
                if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                {
                    if (!CV_special_price_DAO(dtFrom, _listItem))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!CV_special_price_ADO(dtFrom))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Writes customer prices as SQL text. Here ccode comes before biztype in sql1, and the
        /// appends below follow that order.
        /// </summary>
        private bool CV_special_price_ADO(DataTable dtFrom)
        {
            StringBuilder sb1 = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();
            DataRow dr;
            String sql1 = "INSERT INTO special_price (pcode, ccode, biztype, price, start_date, end_date, remarks, data_created) VALUES (";
            sb2.Append(sql1);

            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                sb1.Clear();
                dr = dtFrom.Rows[i];

                // The value order must follow sql1, which differs from special_dc: pcode, ccode,
                // part, amount.
                m_toDB.InsertAppendN(sb1, GetProductCode(dr["pcode"]));
                m_toDB.InsertAppendN(sb1, GetCustomerCode(dr["ccode"]));
                m_toDB.InsertAppendN(sb1, dr["part"]);
                m_toDB.InsertAppendN(sb1, dr["amount"]);
                m_toDB.InsertAppendD(sb1, GetDate1900ToNull(dr["sdate"]));
                m_toDB.InsertAppendD(sb1, GetDate1900ToNull(dr["edate"]));
                m_toDB.InsertAppendA(sb1, dr["bigo"]);
                m_toDB.InsertAppendN(sb1, "NOW()");
                sb1.Append(")");

                // Same flush rule as the other SQL-text writers, so a MySQL batch can exceed
                // SQL_MAX_PACKET by one row.
                if (m_toDB.DataBaseKind != Database.DbTypes.MySQL ||
                    sb2.Length > SQL_MAX_PACKET || !m_useMultiInsert)
                {
                    // On the first row nothing is queued yet, so nothing is done.
                    if (sb2.ToString() != sql1)
                    {
                        if (m_toDB.ExecuteNonQuery(sb2.ToString()) <= 0)
                        {
                            return false;
                        }
                        sb2.Clear();
                        sb2.Append(sql1);
                    }
                }
                else
                {
                    if (i > 0)
                    {
                        sb2.Append(", (");
                    }
                }
                sb2.Append(sb1.ToString());

                Progress1.Increment(1);
            }

            // Sends the last batch before finishing.
            if (m_toDB.ExecuteNonQuery(sb2.ToString()) <= 0)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Adds customer-price rows through DAO. amount goes into price here, while special_dc
        /// stores it in dc.
        /// </summary>
        private bool CV_special_price_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            daoWorkBegin();

            DataRow dr;
            Microsoft.Office.Interop.Access.Dao.Recordset rs;
            rs = m_toDao.OpenRecordset(_listItem.ToTableName);

            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                dr = dtFrom.Rows[i];

                rs.AddNew();
                rs.Fields["pcode"].Value = GetProductCode(dr["pcode"]);
                rs.Fields["ccode"].Value = GetCustomerCode(dr["ccode"]);
                rs.Fields["biztype"].Value = dr["part"];
                rs.Fields["price"].Value = dr["amount"];
                // Both dates go through GetDate1900ToNull before assignment, as in the SQL-text
                // writer.
                rs.Fields["start_date"].Value = GetDate1900ToNull(dr["sdate"]);
                rs.Fields["end_date"].Value = GetDate1900ToNull(dr["edate"]);
                rs.Fields["remarks"].Value = dr["bigo"];
                rs.Fields["data_created"].Value = DateTime.Now;
                rs.Update();

                Progress1.Increment(1);
            }
            rs.Close();

            daoWorkFinish();

            return true;
        }
        #endregion
    }
}
