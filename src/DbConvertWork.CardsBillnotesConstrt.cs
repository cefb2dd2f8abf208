/*
 * Copies credit cards, bill notes, customer links to products and product categories, construction
 * sites and tax invoice headers from the source database into the target schema, one CV_ entry
 * method per table. Each entry method calls Ready, returns true early when there is nothing to
 * copy, and reads all source rows into a DataTable. It then hands the rows to a DAO recordset
 * writer when the target is Microsoft Access, or to an SQL-text writer otherwise. The SQL-text
 * writers share one batching loop: on MySQL with m_useMultiInsert set, rows are packed into
 * multi-row INSERT statements until the pending text passes SQL_MAX_PACKET, and in every other
 * case one row is sent per statement. Customer, product, category and employee codes are
 * translated through the matching Get...Code lookups, and the writers advance Progress1 once for
 * each row they add to a table.
 */
using System;
using System.Data;
using System.Text;
using Microsoft.Office.Interop.Access.Dao;
using MjLibWinform.DB;
using Database = MjLibWinform.DB.Database;

namespace ValtaVex
{
    internal partial class DbConvertWork
    {
        /// <summary>
        /// Copies the source card table into credit_card with biztype 1. It then re-marks cards by
        /// how type-5 payment and receive rows use them, and last builds one account_cust row for
        /// each credit_card row. It returns false only when Ready or the chosen writer fails. The
        /// split and account_cust statements run without their results being checked.
        /// </summary>
        private bool CV_credit_card(TableListItem _listItem)
        {
            var sbSql = new StringBuilder();
            var sbAccountCust = new StringBuilder();

            if (!Ready(_listItem, string.Empty, "nidx"))
            {
                return false;
            }
            // An empty source counts as success, and the biztype split and account_cust steps are
            // skipped with it.
            if (_listItem.FromDataCount == 0)
            {
                return true;
            }

            // Ordering by code matters because code becomes nidx, so target keys are written in
            // ascending order.
            using (DataTable dtCCFrom = m_fromDB.GetDataTable("SELECT * FROM " + _listItem.FromTableName + " ORDER BY code", true)
                )
            {
                // Checks the rows actually read; returning here also skips the split and
                // account_cust steps below.
                if (dtCCFrom.Rows.Count == 0)
                {
                    return true;
                }

                // Access targets are filled row by row through a DAO recordset; every other target
                // kind goes through SQL text.
                if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                {
                    if (!CV_credit_card_DAO(dtCCFrom, _listItem))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!CV_credit_card_ADO(dtCCFrom))
                    {
                        return false;
                    }
                }
            }

            // Each distinct subcode of a type-5 payment row is used below as a credit_card nidx,
            // so it refers to a card copied from that source code.
            DataTable dtPaySubcodes = m_fromDB.GetDataTable("SELECT DISTINCT subcode FROM payment WHERE `type` = 5", true);
            if (dtPaySubcodes != null)
            {
                if (dtPaySubcodes.Rows.Count > 0)
                {
                    DataTable dtRecvSubcodes = m_fromDB.GetDataTable("SELECT DISTINCT subcode FROM receive WHERE `type` = 5",
                        true);
                    // DataRowCollection.Find needs a primary key on the table; keying on subcode
                    // lets each payment subcode be looked up directly.
                    m_fromDB.CreateTablePrimaryKey(dtRecvSubcodes, new[] { "subcode" });

                    foreach (DataRow drow in dtPaySubcodes.Rows)
                    {
                        // A card used by both payments and receipts keeps its biztype 1 row and
                        // gets a copy with biztype 0. Example: subcode 3 found in both lists
                        // leaves nidx 3 at biztype 1 and adds a new row copied from it with
                        // biztype 0.
                        if (dtRecvSubcodes.Rows.Find(drow["subcode"]) != null)
                        {
                            sbSql.Clear();
                            // nidx is not in the column list, so the copied row's nidx comes from
                            // the target table, not from the source code.
                            sbSql.Append(
                                "INSERT INTO credit_card (ocode, biztype, name, fee, setday, hidden, remarks, data_created)"
                                );
                            sbSql.Append(" SELECT ocode, 0, name, fee, setday, hidden, remarks, NOW() FROM credit_card");
                            sbSql.AppendFormat(" WHERE nidx = {0}", drow["subcode"]);
                            m_toDB.ExecuteNonQuery(sbSql.ToString());
                        }
                        else
                        {
                            // A card used only by payments is switched to biztype 0 in place.
                            // Cards used only by receipts, or by neither, keep the biztype 1 they
                            // were copied with.
                            m_toDB.ExecuteNonQuery(string.Format("UPDATE credit_card SET biztype = 0 WHERE nidx = {0}",
                                drow["subcode"]));
                        }
                    }
                }
            }

            // This runs after the biztype split, so the copied card rows also get an account_cust
            // entry. nidx is given a prefix and padded to at least four digits. For example, nidx 7 becomes
            // "XC0007".
            sbAccountCust.Clear();
            sbAccountCust.Append("INSERT INTO account_cust");
            sbAccountCust.Append(" (code, ocode, co_name, comp_sn, biztype, hidden, ccode_type, card_code)");
            if (m_toDB.DataBaseKind == Database.DbTypes.MySQL)
            {
                // LPAD cuts a value that is longer than its length argument, which is why the
                // length is the greater of the digit count and 4. For nidx 12345 the code is
                // XC12345, not a shortened value.
                sbAccountCust.Append(
                    " SELECT CONCAT('XC', LPAD(nidx, GREATEST(LENGTH(nidx), 4), '0')), ocode, name, cardnumber, biztype, hidden, 3, nidx FROM credit_card"
                    );
            }
            else
            {
                // The non-MySQL branch joins text with & and pads with FORMAT '0000'. FORMAT keeps
                // extra digits as they are, so nidx 12345 also gives XC12345.
                sbAccountCust.Append(" SELECT 'XC' & FORMAT(nidx, '0000'), ocode, name, cardnumber, biztype, hidden, 3, nidx FROM credit_card");
            }
            // The result of this insert is not checked, so the method returns true whatever it
            // affected.
            m_toDB.ExecuteNonQuery(sbAccountCust.ToString());

            return true;
        }

        /// <summary>
        /// Writes one recordset row per source row. nidx is the source code as an int, ocode and
        /// biztype are fixed at 1, and the same code is also stored in remarks. daoWorkBegin and
        /// daoWorkFinish bracket the recordset work. The method always returns true, so failures
        /// here arrive as exceptions, not as false.
        /// </summary>
        private bool CV_credit_card_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            daoWorkBegin();
            DataRow drow;
            Recordset rcdt = m_toDao.OpenRecordset(_listItem.ToTableName);

            for (int ii = 0; ii < dtFrom.Rows.Count; ii++)
            {
                drow = dtFrom.Rows[ii];
                // AddNew opens a new record buffer and Update on the next lines commits it; fields
                // set without Update would not be stored.
                rcdt.AddNew();
                rcdt.Fields["nidx"].Value = Convert.ToInt32(drow["code"]);
                rcdt.Fields["ocode"].Value = 1;
                rcdt.Fields["biztype"].Value = 1;
                rcdt.Fields["name"].Value = drow["name"];
                rcdt.Fields["fee"].Value = drow["fee"];
                // nidx and setday go through Convert.ToInt32, which throws on DBNull. The other
                // columns are assigned exactly as read.
                rcdt.Fields["setday"].Value = Convert.ToInt32(drow["setday"]);
                rcdt.Fields["hidden"].Value = drow["hidden"];
                rcdt.Fields["remarks"].Value = drow["code"];
                rcdt.Fields["data_created"].Value = DateTime.Now;
                rcdt.Update();

                Progress1.Increment(1);
            }
            rcdt.Close();
            daoWorkFinish();
            return true;
        }

        /// <summary>
        /// Builds credit_card INSERT text with the same mapping as the DAO path. code goes into
        /// both nidx and remarks, and ocode and biztype are fixed at 1.
        /// </summary>
        private bool CV_credit_card_ADO(DataTable dtFrom)
        {
            var cTxt = new StringBuilder();
            var sbSql = new StringBuilder();
            DataRow drow;
            const string preInsert =
                "INSERT INTO credit_card (nidx, ocode, biztype, name, fee, setday, hidden, remarks, data_created) VALUES (";

            // sbSql always starts as preInsert, followed directly by the first row's values. This
            // works because preInsert ends with "(" and every row text ends with ")".
            sbSql.Append(preInsert);
            for (int ii = 0; ii < dtFrom.Rows.Count; ii++)
            {
                // cTxt holds one row's value list and is cleared each time, so values from the
                // previous row cannot carry over.
                cTxt.Clear();

                drow = dtFrom.Rows[ii];

                // Values must follow the column order in preInsert exactly, because the text
                // carries no column names next to the values.
                m_toDB.InsertAppendN(cTxt, drow["code"]);
                m_toDB.InsertAppendN(cTxt, 1);
                m_toDB.InsertAppendN(cTxt, 1);
                m_toDB.InsertAppendA(cTxt, drow["name"]);
                m_toDB.InsertAppendN(cTxt, drow["fee"]);
                m_toDB.InsertAppendN(cTxt, drow["setday"]);
                m_toDB.InsertAppendN(cTxt, drow["hidden"]);
                m_toDB.InsertAppendA(cTxt, drow["code"]);
                m_toDB.InsertAppendN(cTxt, "NOW()");
                cTxt.Append(")");

                // Flush branch: it is taken on every row for non-MySQL targets or when
                // multi-insert is off, and on MySQL once the pending text passes SQL_MAX_PACKET.
                // Pending text is sent unless sbSql holds only preInsert, which is the case on the
                // first row. The length is tested before the current row is added, so a batch can
                // exceed SQL_MAX_PACKET by up to one row's text.
                if (m_toDB.DataBaseKind != Database.DbTypes.MySQL || (sbSql.Length > SQL_MAX_PACKET) || !m_useMultiInsert)
                {
                    if (sbSql.ToString() != preInsert)
                    {
                        // An affected-row count of zero or less counts as failure and stops the
                        // copy. Statements already sent stay in the target.
                        if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                        {
                            return false;
                        }
                        sbSql.Clear();
                        sbSql.Append(preInsert);
                    }
                }
                else
                {
                    // Rows after the first are joined with ", (", so three rows become "VALUES
                    // (r1), (r2), (r3)". A row that follows a flush lands in the flush branch, so
                    // it is appended straight after the fresh preInsert with no separator.
                    if (ii > 0)
                    {
                        sbSql.Append(", (");
                    }
                }
                sbSql.Append(cTxt.ToString());
                Progress1.Increment(1);
            }
            // The loop always leaves the last row or batch pending, so this final execute is
            // required. Callers reach here only with at least one row.
            if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uses the same entry pattern as credit cards but has no follow-up statements. No key
        /// column is passed to Ready here.
        /// </summary>
        private bool CV_billnote(TableListItem _listItem)
        {
            if (!Ready(_listItem, string.Empty, string.Empty))
            {
                return false;
            }
            if (_listItem.FromDataCount == 0)
            {
                return true;
            }

            using (DataTable dtFrom = m_fromDB.GetDataTable("SELECT * FROM " + _listItem.FromTableName + " ORDER BY code",
                true))
            {
                if (dtFrom.Rows.Count == 0)
                {
                    return true;
                }

                if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                {
                    if (!CV_billnote_DAO(dtFrom, _listItem))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!CV_billnote_ADO(dtFrom))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Builds billnote INSERTs. billtype is 4 whenever publish_type is 1 and the source type
        /// otherwise, and bankcode is fixed at "001". ccode is translated with GetCustomerCode and
        /// outdate passes through GetDate1900ToNull. Source bigo goes to remarks and outtype to
        /// billstat.
        /// </summary>
        private bool CV_billnote_ADO(DataTable dtFrom)
        {
            var cTxt = new StringBuilder();
            var sbSql = new StringBuilder();
            DataRow drow;
            const string preInsert =
                "INSERT INTO billnote (code, ocode, billpart, billtype, bankcode, amount, publisher, issuedate, expiredate, backsign, ccode, dealdate, hidden, remarks, billstat, outdate, outamount, outbigo, data_created) VALUES (";

            sbSql.Append(preInsert);
            for (int ii = 0; ii < dtFrom.Rows.Count; ii++)
            {
                cTxt.Clear();

                drow = dtFrom.Rows[ii];
                sbyte billType;
                // Example: a row with publish_type 1 and type 2 is stored with billtype 4, while
                // publish_type 0 and type 2 keeps 2. Convert.ToSByte throws if type is outside
                // -128 to 127.
                if (Convert.ToInt32(drow["publish_type"]) == 1)
                {
                    billType = 4;
                }
                else
                {
                    billType = Convert.ToSByte(drow["type"]);
                }

                // The bill code is written as text, unlike the numeric credit card code. Value
                // order must match the preInsert column list.
                m_toDB.InsertAppendA(cTxt, drow["code"]);
                m_toDB.InsertAppendN(cTxt, drow["ocode"]);
                m_toDB.InsertAppendN(cTxt, drow["part"]);
                m_toDB.InsertAppendN(cTxt, billType);
                m_toDB.InsertAppendA(cTxt, "001");
                m_toDB.InsertAppendN(cTxt, drow["amount"]);
                m_toDB.InsertAppendA(cTxt, drow["publisher"]);
                m_toDB.InsertAppendD(cTxt, drow["issuedate"]);
                m_toDB.InsertAppendD(cTxt, drow["expiredate"]);
                m_toDB.InsertAppendA(cTxt, drow["backsign"]);
                m_toDB.InsertAppendN(cTxt, GetCustomerCode(drow["ccode"]));
                m_toDB.InsertAppendD(cTxt, drow["dealdate"]);
                m_toDB.InsertAppendN(cTxt, drow["hidden"]);
                m_toDB.InsertAppendA(cTxt, drow["bigo"]);
                m_toDB.InsertAppendN(cTxt, drow["outtype"]);
                m_toDB.InsertAppendD(cTxt, GetDate1900ToNull(drow["outdate"]));
                m_toDB.InsertAppendN(cTxt, drow["outamount"]);
                m_toDB.InsertAppendA(cTxt, drow["outbigo"]);
                m_toDB.InsertAppendN(cTxt, "NOW()");

                cTxt.Append(")");

                // Same flush-or-join batching as the credit card writer; the length test again
                // comes before the current row is added.
                if (m_toDB.DataBaseKind != Database.DbTypes.MySQL || (sbSql.Length > SQL_MAX_PACKET) || !m_useMultiInsert)
                {
                    if (sbSql.ToString() != preInsert)
                    {
                        if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                        {
                            return false;
                        }
                        sbSql.Clear();
                        sbSql.Append(preInsert);
                    }
                }
                else
                {
                    if (ii > 0)
                    {
                        sbSql.Append(", (");
                    }
                }
                sbSql.Append(cTxt.ToString());
                Progress1.Increment(1);
            }
            // This sends the last pending row or batch; a zero count fails the whole table.
            if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// DAO counterpart of CV_billnote_ADO with the same column mapping. ocode, part and outtype
        /// are converted explicitly to int and sbyte; the other values are assigned as read.
        /// </summary>
        private bool CV_billnote_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            daoWorkBegin();
            DataRow drow;
            Recordset rcdt = m_toDao.OpenRecordset(_listItem.ToTableName);

            for (int ii = 0; ii < dtFrom.Rows.Count; ii++)
            {
                drow = dtFrom.Rows[ii];
                rcdt.AddNew();

                sbyte billType;
                // This rule has to stay identical to the ADO branch so that Access and other
                // targets get the same billtype.
                if (Convert.ToInt32(drow["publish_type"]) == 1)
                {
                    billType = 4;
                }
                else
                {
                    billType = Convert.ToSByte(drow["type"]);
                }

                rcdt.Fields["code"].Value = drow["code"];
                rcdt.Fields["ocode"].Value = Convert.ToInt32(drow["ocode"]);
                rcdt.Fields["billpart"].Value = Convert.ToSByte(drow["part"]);
                rcdt.Fields["billtype"].Value = billType;
                rcdt.Fields["bankcode"].Value = "001";
                rcdt.Fields["amount"].Value = drow["amount"];
                rcdt.Fields["publisher"].Value = drow["publisher"];
                rcdt.Fields["issuedate"].Value = drow["issuedate"];
                rcdt.Fields["expiredate"].Value = drow["expiredate"];
                rcdt.Fields["backsign"].Value = drow["backsign"];
                rcdt.Fields["ccode"].Value = GetCustomerCode(drow["ccode"]);
                rcdt.Fields["dealdate"].Value = drow["dealdate"];
                rcdt.Fields["hidden"].Value = drow["hidden"];
                rcdt.Fields["remarks"].Value = drow["bigo"];
                rcdt.Fields["billstat"].Value = Convert.ToSByte(drow["outtype"]);
                // Uses the same GetDate1900ToNull conversion as the ADO path, so both targets
                // receive the same outdate.
                rcdt.Fields["outdate"].Value = GetDate1900ToNull(drow["outdate"]);
                rcdt.Fields["outamount"].Value = drow["outamount"];
                rcdt.Fields["outbigo"].Value = drow["outbigo"];
                rcdt.Fields["data_created"].Value = DateTime.Now;
                rcdt.Update();

                Progress1.Increment(1);
            }
            rcdt.Close();
            daoWorkFinish();
            return true;
        }

        /// <summary>
        /// Copies customer-to-product links, read in ccode, pcode order. Both codes are translated
        /// before writing and source btype becomes biztype.
        /// </summary>
        private bool CV_customer_x_product(TableListItem _listItem)
        {
            if (!Ready(_listItem, string.Empty, string.Empty))
            {
                return false;
            }
            if (_listItem.FromDataCount == 0)
            {
                return true;
            }

            using (DataTable dtFrom = m_fromDB.GetDataTable(
                "SELECT * FROM " + _listItem.FromTableName + " ORDER BY ccode, pcode", true))
            {
                if (dtFrom.Rows.Count == 0)
                {
                    return true;
                }

                if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                {
                    if (!CV_customer_x_product_DAO(dtFrom, _listItem))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!CV_customer_x_product_ADO(dtFrom))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Writes one recordset row per link, using the same lookups and btype mapping as the ADO
        /// writer, and always returns true.
        /// </summary>
        private bool CV_customer_x_product_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            daoWorkBegin();
            DataRow drow;
            Recordset rcdt = m_toDao.OpenRecordset(_listItem.ToTableName);

            for (int ii = 0; ii < dtFrom.Rows.Count; ii++)
            {
                drow = dtFrom.Rows[ii];
                rcdt.AddNew();
                rcdt.Fields["ccode"].Value = GetCustomerCode(drow["ccode"]);
                rcdt.Fields["pcode"].Value = GetProductCode(drow["pcode"]);
                rcdt.Fields["biztype"].Value = drow["btype"];
                rcdt.Fields["data_created"].Value = DateTime.Now;
                rcdt.Update();

                Progress1.Increment(1);
            }
            rcdt.Close();
            daoWorkFinish();
            return true;
        }

        /// <summary>
        /// SQL-text writer for customer_x_product, using the shared batching loop with four values
        /// per row.
        /// </summary>
        private bool CV_customer_x_product_ADO(DataTable dtFrom)
        {
            var cTxt = new StringBuilder();
            var sbSql = new StringBuilder();
            DataRow drow;
            const string preInsert =
                "INSERT INTO customer_x_product (ccode, pcode, biztype, data_created) VALUES (";

            sbSql.Append(preInsert);
            for (int ii = 0; ii < dtFrom.Rows.Count; ii++)
            {
                cTxt.Clear();

                drow = dtFrom.Rows[ii];
                // Both codes pass through their lookups first, so the target stores translated
                // codes, not source codes.
                m_toDB.InsertAppendN(cTxt, GetCustomerCode(drow["ccode"]));
                m_toDB.InsertAppendN(cTxt, GetProductCode(drow["pcode"]));
                m_toDB.InsertAppendN(cTxt, drow["btype"]);
                m_toDB.InsertAppendN(cTxt, "NOW()");
                cTxt.Append(")");

                if (m_toDB.DataBaseKind != Database.DbTypes.MySQL || (sbSql.Length > SQL_MAX_PACKET) || !m_useMultiInsert)
                {
                    if (sbSql.ToString() != preInsert)
                    {
                        if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                        {
                            return false;
                        }
                        sbSql.Clear();
                        sbSql.Append(preInsert);
                    }
                }
                else
                {
                    if (ii > 0)
                    {
                        sbSql.Append(", (");
                    }
                }
                sbSql.Append(cTxt.ToString());
                Progress1.Increment(1);
            }
            if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Works the same way as the product links but for product categories. It reads in ccode,
        /// pccode order and passes "nidx" to Ready.
        /// </summary>
        private bool CV_customer_x_product_category(TableListItem _listItem)
        {
            if (!Ready(_listItem, string.Empty, "nidx"))
            {
                return false;
            }
            if (_listItem.FromDataCount == 0)
            {
                return true;
            }

            using (DataTable dtFrom = m_fromDB.GetDataTable(
                "SELECT * FROM " + _listItem.FromTableName + " ORDER BY ccode, pccode", true))
            {
                if (dtFrom.Rows.Count == 0)
                {
                    return true;
                }

                if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                {
                    if (!CV_customer_x_product_category_DAO(dtFrom, _listItem))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!CV_customer_x_product_category_ADO(dtFrom))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// SQL-text writer for customer_x_product_category; pccode is translated with
        /// GetProdCategoryCode into prod_cate_code.
        /// </summary>
        private bool CV_customer_x_product_category_ADO(DataTable dtFrom)
        {
            var cTxt = new StringBuilder();
            var sbSql = new StringBuilder();
            DataRow drow;
            const string preInsert =
                "INSERT INTO customer_x_product_category (ccode, prod_cate_code, biztype, data_created) VALUES (";

            sbSql.Append(preInsert);
            for (int ii = 0; ii < dtFrom.Rows.Count; ii++)
            {
                cTxt.Clear();

                drow = dtFrom.Rows[ii];
                m_toDB.InsertAppendN(cTxt, GetCustomerCode(drow["ccode"]));
                m_toDB.InsertAppendN(cTxt, GetProdCategoryCode(drow["pccode"]));
                m_toDB.InsertAppendN(cTxt, drow["btype"]);
                m_toDB.InsertAppendN(cTxt, "NOW()");
                cTxt.Append(")");

                // Same flush-or-join batching; the final execute after the loop sends the last
                // pending row or batch.
                if (m_toDB.DataBaseKind != Database.DbTypes.MySQL || (sbSql.Length > SQL_MAX_PACKET) || !m_useMultiInsert)
                {
                    if (sbSql.ToString() != preInsert)
                    {
                        if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                        {
                            return false;
                        }
                        sbSql.Clear();
                        sbSql.Append(preInsert);
                    }
                }
                else
                {
                    if (ii > 0)
                    {
                        sbSql.Append(", (");
                    }
                }
                sbSql.Append(cTxt.ToString());
                Progress1.Increment(1);
            }
            if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// DAO counterpart using the same two lookups and btype mapping; it always returns true.
        /// </summary>
        private bool CV_customer_x_product_category_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            daoWorkBegin();
            DataRow drow;
            Recordset rcdt = m_toDao.OpenRecordset(_listItem.ToTableName);

            for (int ii = 0; ii < dtFrom.Rows.Count; ii++)
            {
                drow = dtFrom.Rows[ii];
                rcdt.AddNew();
                rcdt.Fields["ccode"].Value = GetCustomerCode(drow["ccode"]);
                rcdt.Fields["prod_cate_code"].Value = GetProdCategoryCode(drow["pccode"]);
                rcdt.Fields["biztype"].Value = drow["btype"];
                rcdt.Fields["data_created"].Value = DateTime.Now;
                rcdt.Update();

                Progress1.Increment(1);
            }
            rcdt.Close();
            daoWorkFinish();
            return true;
        }

        /// <summary>
        /// Writes constrt rows and, for each one, a customer_x_constrt link, then seeds
        /// constrt_begin_balance from those links. The two side tables are emptied first so that
        /// they hold only rows produced by this conversion.
        /// </summary>
        private bool CV_constrt(TableListItem _listItem)
        {
            var sbSql = new StringBuilder();

            TruncateForce("customer_x_constrt");
            TruncateForce("constrt_begin_balance");

            // "code > 0" is given to Ready and repeated in the query, so rows with code 0 or below
            // are left out of both the count and the copy.
            if (!Ready(_listItem, "code > 0", string.Empty))
            {
                return false;
            }
            if (_listItem.FromDataCount == 0)
            {
                return true;
            }
            // Each source row moves the progress bar twice, once for constrt and once for its
            // link, so the maximum is doubled: 50 rows give 100 steps.
            Progress1.Maximum = _listItem.FromDataCount * 2;

            using (DataTable dtFrom = m_fromDB.GetDataTable(
                "SELECT * FROM " + _listItem.FromTableName + " WHERE code > 0 ORDER BY code", true))
            {
                if (dtFrom.Rows.Count == 0)
                {
                    return true;
                }

                if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                {
                    if (!CV_constrt_DAO(dtFrom, _listItem))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!CV_constrt_ADO(dtFrom))
                    {
                        return false;
                    }
                }

                // Runs only after the writer succeeded and reads back the links just written. It
                // adds one balance row per link with yyyymm 0, and its result is not checked.
                sbSql.Append("INSERT INTO constrt_begin_balance (yyyymm, ccode, gcode, data_created)");
                sbSql.Append(" SELECT 0, ccode, gcode, NOW()");
                sbSql.Append(" FROM customer_x_constrt");
                m_toDB.ExecuteNonQuery(sbSql.ToString());
            }
            return true;
        }

        /// <summary>
        /// First pass writes constrt and renames columns on the way. overdate goes through
        /// GetDate1900ToNull into complete_date, and charge goes through GetEmployeeCode. addr1 and
        /// addr2 become addr_m and addr_d, and con_tel and con_fax become hpno and faxno.
        /// </summary>
        private bool CV_constrt_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            daoWorkBegin();
            DataRow drow;
            Recordset rcdt = m_toDao.OpenRecordset(_listItem.ToTableName);

            for (int ii = 0; ii < dtFrom.Rows.Count; ii++)
            {
                drow = dtFrom.Rows[ii];
                rcdt.AddNew();
                rcdt.Fields["code"].Value = Convert.ToInt32(drow["code"]);
                rcdt.Fields["ocode"].Value = Convert.ToInt32(drow["ocode"]);
                rcdt.Fields["const_name"].Value = drow["constname"];
                rcdt.Fields["start_date"].Value = drow["startdate"];
                rcdt.Fields["complete_date"].Value = GetDate1900ToNull(drow["overdate"]);
                rcdt.Fields["remarks"].Value = drow["bigo"];
                rcdt.Fields["charge_code"].Value = GetEmployeeCode(drow["charge"]);
                rcdt.Fields["cust_charge_name"].Value = drow["charge2"];
                rcdt.Fields["zipcode"].Value = drow["zipcode"];
                rcdt.Fields["addr_m"].Value = drow["addr1"];
                rcdt.Fields["addr_d"].Value = drow["addr2"];
                rcdt.Fields["hpno"].Value = drow["con_tel"];
                rcdt.Fields["faxno"].Value = drow["con_fax"];
                rcdt.Fields["data_created"].Value = DateTime.Now;
                rcdt.Update();

                Progress1.Increment(1);
            }
            // The first recordset is closed before the link table is opened, reusing the same
            // variable.
            rcdt.Close();

            // The second pass goes over the same rows. gcode is the construction code just stored
            // in constrt.code, and ccode is translated with GetCustomerCode.
            rcdt = m_toDao.OpenRecordset("customer_x_constrt");
            for (int ii = 0; ii < dtFrom.Rows.Count; ii++)
            {
                drow = dtFrom.Rows[ii];
                rcdt.AddNew();
                rcdt.Fields["ccode"].Value = GetCustomerCode(drow["ccode"]);
                rcdt.Fields["gcode"].Value = Convert.ToInt32(drow["code"]);
                rcdt.Fields["data_created"].Value = DateTime.Now;
                rcdt.Update();

                Progress1.Increment(1);
            }
            rcdt.Close();

            daoWorkFinish();
            return true;
        }

        /// <summary>
        /// SQL-text version of the two passes. constrt rows are fully sent before any link row is
        /// built, and a failure in the first part returns before any link is written.
        /// </summary>
        private bool CV_constrt_ADO(DataTable dtFrom)
        {
            var cTxt = new StringBuilder();
            var sbSql = new StringBuilder();
            DataRow drow;
            const string preInsert =
                "INSERT INTO constrt (code, ocode, const_name, start_date, complete_date, remarks, charge_code, cust_charge_name, zipcode, addr_m, addr_d, hpno, faxno, data_created) VALUES (";

            sbSql.Append(preInsert);
            for (int ii = 0; ii < dtFrom.Rows.Count; ii++)
            {
                cTxt.Clear();

                drow = dtFrom.Rows[ii];

                m_toDB.InsertAppendN(cTxt, drow["code"]);
                m_toDB.InsertAppendN(cTxt, drow["ocode"]);
                // Text values go through InsertAppendA, dates through InsertAppendD and codes
                // through InsertAppendN, in the order of preInsert.
                m_toDB.InsertAppendA(cTxt, drow["constname"]);
                m_toDB.InsertAppendD(cTxt, drow["startdate"]);
                m_toDB.InsertAppendD(cTxt, GetDate1900ToNull(drow["overdate"]));
                m_toDB.InsertAppendA(cTxt, drow["bigo"]);
                m_toDB.InsertAppendN(cTxt, GetEmployeeCode(drow["charge"]));
                m_toDB.InsertAppendA(cTxt, drow["charge2"]);
                m_toDB.InsertAppendA(cTxt, drow["zipcode"]);
                m_toDB.InsertAppendA(cTxt, drow["addr1"]);
                m_toDB.InsertAppendA(cTxt, drow["addr2"]);
                m_toDB.InsertAppendA(cTxt, drow["con_tel"]);
                m_toDB.InsertAppendA(cTxt, drow["con_fax"]);
                m_toDB.InsertAppendN(cTxt, "NOW()");

                cTxt.Append(")");

                if (m_toDB.DataBaseKind != Database.DbTypes.MySQL || (sbSql.Length > SQL_MAX_PACKET) || !m_useMultiInsert)
                {
                    if (sbSql.ToString() != preInsert)
                    {
                        if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                        {
                            return false;
                        }
                        sbSql.Clear();
                        sbSql.Append(preInsert);
                    }
                }
                else
                {
                    if (ii > 0)
                    {
                        sbSql.Append(", (");
                    }
                }
                sbSql.Append(cTxt.ToString());
                Progress1.Increment(1);
            }
            if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
            {
                return false;
            }

            // The link insert resets to preInsert1. The seed on the next line is the same literal,
            // so the first-row test against preInsert1 still sees an unflushed statement.
            sbSql.Clear();
            const string preInsert1 =
                "INSERT INTO customer_x_constrt (ccode, gcode, data_created) VALUES (";
            sbSql.Append("INSERT INTO customer_x_constrt (ccode, gcode, data_created) VALUES (");
            for (int ii = 0; ii < dtFrom.Rows.Count; ii++)
            {
                cTxt.Clear();
                drow = dtFrom.Rows[ii];

                m_toDB.InsertAppendN(cTxt, GetCustomerCode(drow["ccode"]));
                // code is written unchanged as gcode, matching constrt.code written in the first
                // part.
                m_toDB.InsertAppendN(cTxt, drow["code"]);
                m_toDB.InsertAppendN(cTxt, "NOW()");

                cTxt.Append(")");
                if (m_toDB.DataBaseKind != Database.DbTypes.MySQL || (sbSql.Length > SQL_MAX_PACKET) || !m_useMultiInsert)
                {
                    if (sbSql.ToString() != preInsert1)
                    {
                        if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                        {
                            return false;
                        }
                        sbSql.Clear();
                        sbSql.Append(preInsert1);
                    }
                }
                else
                {
                    if (ii > 0)
                    {
                        sbSql.Append(", (");
                    }
                }
                sbSql.Append(cTxt.ToString());
                Progress1.Increment(1);
            }
            // Sends the last pending link row or batch; returning false here leaves all constrt
            // rows already written.
            if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Empties buy_tax_m, sale_tax_d and buy_tax_d before Ready, which handles sale_tax_m with
        /// "midx". Source rows with part 1 become sale_tax_m headers and rows with part 0 become
        /// buy_tax_m headers.
        /// </summary>
        private bool CV_sale_tax_m(TableListItem _listItem)
        {
            TruncateForce("buy_tax_m");
            TruncateForce("sale_tax_d");
            TruncateForce("buy_tax_d");

            if (!Ready(_listItem, string.Empty, "midx"))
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
                    if (!CV_sale_tax_m_DAO(dtFrom, _listItem))
                    {
                        return false;
                    }
                }
                else
                {
                    if (!CV_sale_tax_m_ADO(dtFrom))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Splits the rows with DataTable.Select sorted by code and runs the batching loop once per
        /// target table. A part with no rows sends no statement. Rows whose part is neither 0 nor 1
        /// are written nowhere and do not move the progress bar.
        /// </summary>
        private bool CV_sale_tax_m_ADO(DataTable dtFrom)
        {
            var cTxt = new StringBuilder();
            var sbSql = new StringBuilder();
            DataRow[] drows;
            DataRow drow;
            string preInsert;

            //**************************************************
            // sale_tax_m
            drows = dtFrom.Select("`part` = 1", "code");
            if (drows.Length != 0)
            {
                sbSql.Clear();
                preInsert =
                    "INSERT INTO sale_tax_m (ocode, taxsn, bookno1, bookno2, immd_yn, tax_type, ccode, writedate, issue_dttime, blank, remarks, recved_yn, card_yn, etax_appv_no, etax_srvc_no, cng_reason, j2_code, data_created) VALUES (";
                sbSql.Append(preInsert);
                for (int ii = 0; ii < drows.Length; ii++)
                {
                    drow = drows[ii];
                    cTxt.Clear();

                    // bookno maps to bookno1 and issueno to bookno2. issuedate fills both
                    // writedate and issue_dttime, and etaxpubcode fills both etax_appv_no and
                    // etax_srvc_no. The source code is kept as text in j2_code.
                    m_toDB.InsertAppendN(cTxt, drow["ocode"]);
                    m_toDB.InsertAppendN(cTxt, drow["taxsn"]);
                    m_toDB.InsertAppendN(cTxt, drow["bookno"]);
                    m_toDB.InsertAppendN(cTxt, drow["issueno"]);
                    m_toDB.InsertAppendN(cTxt, drow["immd"]);
                    m_toDB.InsertAppendN(cTxt, drow["taxtype"]);
                    m_toDB.InsertAppendN(cTxt, GetCustomerCode(drow["ccode"]));
                    m_toDB.InsertAppendD(cTxt, drow["issuedate"]);
                    m_toDB.InsertAppendD(cTxt, drow["issuedate"]);
                    m_toDB.InsertAppendN(cTxt, drow["blank"]);
                    m_toDB.InsertAppendA(cTxt, drow["bigo"]);
                    m_toDB.InsertAppendN(cTxt, drow["recved"]);
                    m_toDB.InsertAppendN(cTxt, drow["iscard"]);
                    m_toDB.InsertAppendA(cTxt, drow["etaxpubcode"]);
                    m_toDB.InsertAppendA(cTxt, drow["etaxpubcode"]);
                    m_toDB.InsertAppendA(cTxt, drow["cng_reason"]);
                    m_toDB.InsertAppendA(cTxt, drow["code"]);
                    m_toDB.InsertAppendN(cTxt, "NOW()");

                    cTxt.Append(")");

                    // Same flush-or-join batching, compared against the sale_tax_m preInsert
                    // assigned above.
                    if (m_toDB.DataBaseKind != Database.DbTypes.MySQL || (sbSql.Length > SQL_MAX_PACKET) || !m_useMultiInsert)
                    {
                        if (sbSql.ToString() != preInsert)
                        {
                            if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                            {
                                return false;
                            }
                            sbSql.Clear();
                            sbSql.Append(preInsert);
                        }
                    }
                    else
                    {
                        if (ii > 0)
                        {
                            sbSql.Append(", (");
                        }
                    }
                    sbSql.Append(cTxt.ToString());
                    Progress1.Increment(1);
                }
                if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                {
                    return false;
                }
            }

            //**************************************************
            // buy_tax_m
            drows = dtFrom.Select("`part` = 0", "code");
            if (drows.Length != 0)
            {
                sbSql.Clear();
                // preInsert is reassigned before the buy loop, so the flush test compares against
                // the buy_tax_m prefix and sale statements never mix with buy rows.
                preInsert =
                "INSERT INTO buy_tax_m (ocode, immd_yn, tax_type, ccode, writedate, blank, remarks, recved_yn, card_yn, etax_appv_no, cng_reason, j2_code, data_created) VALUES (";
                sbSql.Append(preInsert);
                for (int ii = 0; ii < drows.Length; ii++)
                {
                    drow = drows[ii];
                    cTxt.Clear();

                    // The buy header has no taxsn, book numbers, issue_dttime or etax_srvc_no. It
                    // keeps writedate, the e-tax approval number and j2_code from the same source
                    // columns as the sale side.
                    m_toDB.InsertAppendN(cTxt, drow["ocode"]);
                    m_toDB.InsertAppendN(cTxt, drow["immd"]);
                    m_toDB.InsertAppendN(cTxt, drow["taxtype"]);
                    m_toDB.InsertAppendN(cTxt, GetCustomerCode(drow["ccode"]));
                    m_toDB.InsertAppendD(cTxt, drow["issuedate"]);
                    m_toDB.InsertAppendN(cTxt, drow["blank"]);
                    m_toDB.InsertAppendA(cTxt, drow["bigo"]);
                    m_toDB.InsertAppendN(cTxt, drow["recved"]);
                    m_toDB.InsertAppendN(cTxt, drow["iscard"]);
                    m_toDB.InsertAppendA(cTxt, drow["etaxpubcode"]);
                    m_toDB.InsertAppendA(cTxt, drow["cng_reason"]);
                    m_toDB.InsertAppendA(cTxt, drow["code"]);
                    m_toDB.InsertAppendN(cTxt, "NOW()");

                    cTxt.Append(")");

                    if (m_toDB.DataBaseKind != Database.DbTypes.MySQL || (sbSql.Length > SQL_MAX_PACKET) || !m_useMultiInsert)
                    {
                        if (sbSql.ToString() != preInsert)
                        {
                            if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                            {
                                return false;
                            }
                            sbSql.Clear();
                            sbSql.Append(preInsert);
                        }
                    }
                    else
                    {
                        if (ii > 0)
                        {
                            sbSql.Append(", (");
                        }
                    }
                    sbSql.Append(cTxt.ToString());
                    Progress1.Increment(1);
                }
                if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                {
                    return false;
                }
            }

            // Also returned when both parts were empty.
            return true;
        }
    }
}
