/*
 * Copies customers with their contacts and opening balances, product categories, per-customer
 * category discounts and products from a source database into target tables. Entry methods call
 * Ready, read source rows into a DataTable and hand them to a DAO writer when the target is
 * Microsoft Access, or to an ADO writer otherwise. ADO writers build INSERT text. On MySQL with
 * multi-insert enabled they pack many rows into one statement until the text passes
 * SQL_MAX_PACKET; otherwise they send one statement per row. DAO writers add rows through a
 * Recordset opened between daoWorkBegin and daoWorkFinish.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using Microsoft.Office.Interop.Access.Dao;
using MjLibWinform;
using MjLibWinform.DB;
using Database = MjLibWinform.DB.Database;

namespace ValtaVex {
    partial class DbConvertWork {
        /// <summary>
        /// Writes every customer row of dtFrom into customers through text INSERTs, then adds
        /// customer_contact rows for the two person groups kept on each source row. It returns
        /// false as soon as an ExecuteNonQuery reports zero or fewer affected rows, so batches
        /// already sent stay written. It returns true only after all three passes succeed.
        /// </summary>
        private bool CV_customers_ADO(DataTable dtFrom) {
            StringBuilder sb = new StringBuilder();
            StringBuilder sbSource = new StringBuilder();
            DataRow dtRow;

            // The column order here must match the order of the InsertAppend calls in the loop,
            // one for one, so moving a column means moving its append call to the same position.
            // The text ends with "VALUES (", so the first row's values follow it directly.
            string insertFront = "INSERT INTO customers (code1, cust_cate_code, biztype, code2, ocode, charge_code, comp_name, comp_alias, ceo_name, comp_sn," +
                                        " sub_comp_sn, zipcode, addr_m, addr_d, biz_status, biz_item, telno, telno2, telno3, telno4, hpno, faxno, email, opendate," +
                                        " hidden, remarks, cust_bankbook, `memo`, tax_charge_name," +
                                        " tax_charge_hpno, tax_charge_email, tradestop_yn, custshare, usesmartphone, vattype, buy_dcrate, sale_price_no," +
                                        " sale_dcrate, limit_amt, limit_amt_off_yn, bankbook_code_sale, settlement_day, print_recvbl, cur_arrear, cur_recvbl," +
                                        " cur_pt, pt_index, pt_cash, pt_card, login_id, login_passwd, data_created, smsnonuse, taxptype) VALUES (";
            sbSource.Append(insertFront);

            // sb holds one row's value list ending with ")", while sbSource gathers the statement
            // being built; each iteration clears only sb.
            for (int i = 0; i < dtFrom.Rows.Count; i++) {
                sb.Clear();
                dtRow = dtFrom.Rows[i];
                // InsertAppendA is used for text columns, InsertAppendN for numbers, nulls and the
                // NOW() expression, and InsertAppendD for the date; each call adds one value to sb
                // in column order.
                m_toDB.InsertAppendA(sb, dtRow["code"]);
                // Worked example: a source gcode of 3 is stored as cust_cate_code 2.
                // Convert.ToInt32 throws if gcode is DBNull, which stops the whole conversion.
                m_toDB.InsertAppendN(sb, Convert.ToInt32(dtRow["gcode"]) - 1); //거래처그룹 DB 구조 변경으로 2 -> 1 줄임
                m_toDB.InsertAppendN(sb, dtRow["part"]); //사업자유형
                m_toDB.InsertAppendA(sb, dtRow["code2"]);
                m_toDB.InsertAppendN(sb, dtRow["ocode"]);
                m_toDB.InsertAppendN(sb, GetEmployeeCode(dtRow["charge"]));
                m_toDB.InsertAppendA(sb, dtRow["compname"]);
                m_toDB.InsertAppendA(sb, dtRow["compalias"]);
                m_toDB.InsertAppendA(sb, dtRow["ceoname"]);
                m_toDB.InsertAppendA(sb, dtRow["compsn"]);
                m_toDB.InsertAppendA(sb, dtRow["subcompsn"]);
                m_toDB.InsertAppendA(sb, dtRow["zipcode"]);
                m_toDB.InsertAppendA(sb, dtRow["addr1"]);
                m_toDB.InsertAppendA(sb, dtRow["addr2"]);
                m_toDB.InsertAppendA(sb, dtRow["status"]);
                m_toDB.InsertAppendA(sb, dtRow["item"]);
                m_toDB.InsertAppendA(sb, dtRow["telno1"]);
                m_toDB.InsertAppendA(sb, dtRow["telno2"]);
                m_toDB.InsertAppendA(sb, dtRow["telno3"]);
                m_toDB.InsertAppendA(sb, dtRow["telno4"]);
                m_toDB.InsertAppendA(sb, dtRow["hpno"]);
                m_toDB.InsertAppendA(sb, dtRow["fax"]);
                m_toDB.InsertAppendA(sb, dtRow["email"]);
                // opendate passes through GetDate1900ToNull before it is appended instead of being
                // copied raw.
                m_toDB.InsertAppendD(sb, GetDate1900ToNull(dtRow["opendate"]));
                m_toDB.InsertAppendN(sb, dtRow["hidden"]);
                // The same bigo value fills both remarks and cust_bankbook.
                m_toDB.InsertAppendA(sb, dtRow["bigo"]); // remarks
                m_toDB.InsertAppendA(sb, dtRow["bigo"]); // cust_bankbook
                m_toDB.InsertAppendA(sb, dtRow["note"]); // memo
                m_toDB.InsertAppendA(sb, dtRow["etaxcharge"]);
                m_toDB.InsertAppendA(sb, dtRow["etaxhp"]);
                m_toDB.InsertAppendA(sb, dtRow["etaxemail"]);
                // Worked example of this pair of mappings: salestop 0 gives tradestop_yn 0 and
                // limit_amt_off_yn 0; salestop 1 gives 1 and 0; salestop 2 gives 0 and 1. salestop
                // is converted twice per row and must be numeric both times.
                m_toDB.InsertAppendN(sb, Convert.ToSByte(dtRow["salestop"]) == 2 ? 0 : dtRow["salestop"]); // 제이고에는 거래금지 3단계: 0(정상), 1(판매중지), 2(영업신중)이었고 빌로지는 2단계: 0(정상), 1(거래금지) 이다.
                m_toDB.InsertAppendN(sb, dtRow["custshare"]);
                m_toDB.InsertAppendN(sb, dtRow["usesmartphone"]);
                m_toDB.InsertAppendN(sb, dtRow["taxmode"]);
                m_toDB.InsertAppendN(sb, dtRow["buydcrate"]);
                m_toDB.InsertAppendN(sb, dtRow["multypriceno"]);
                m_toDB.InsertAppendN(sb, dtRow["sale_dc"]);
                m_toDB.InsertAppendN(sb, dtRow["limitbaln"]);
                m_toDB.InsertAppendN(sb, Convert.ToSByte(dtRow["salestop"]) == 2 ? 1 : 0); //거래금지 3단계였던 제이고의 2(영업신중)는 --> 박스는 limit_amt_off_yn 1(한도제한미수금제외) 로 변환한다.
                // A bankcode of 0 is written as NULL, leaving bankbook_code_sale empty; any other
                // code is copied. A DBNull bankcode makes Convert.ToInt32 throw before this test.
                m_toDB.InsertAppendN(sb, Convert.ToInt32(dtRow["bankcode"]) == 0 ? null : dtRow["bankcode"]);
                m_toDB.InsertAppendN(sb, dtRow["billday"]);
                m_toDB.InsertAppendN(sb, dtRow["prnmisu"]);
                m_toDB.InsertAppendN(sb, dtRow["curn_baln_buy"]);
                m_toDB.InsertAppendN(sb, dtRow["curn_baln_sale"]);
                m_toDB.InsertAppendN(sb, dtRow["curnpoint"]);
                m_toDB.InsertAppendN(sb, dtRow["pointindex"]);
                m_toDB.InsertAppendN(sb, dtRow["pointcash"]);
                m_toDB.InsertAppendN(sb, dtRow["pointcard"]);
                m_toDB.InsertAppendA(sb, dtRow["loginid"]);
                // The source password is lowercased before hashing, so "Abc1" and "abc1" produce
                // the same login_passwd; only the SHA-256 hash goes into this column.
                m_toDB.InsertAppendA(sb, Crypto.GetSHA256Hash(dtRow["loginpwd"].ToString().ToLower()));
                // NOW() is passed as an expression rather than a value, so the target database
                // fills in the creation time itself.
                m_toDB.InsertAppendN(sb, "NOW()");
                m_toDB.InsertAppendN(sb, dtRow["smsnonuse"]);
                m_toDB.InsertAppendN(sb, dtRow["taxptype"]);
                sb.Append(")");

                // Batching rule: for non-MySQL targets, when multi-insert is off, or once the
                // buffered text is longer than SQL_MAX_PACKET, the buffer is sent before this row
                // is added. In the first two cases each statement therefore carries one row.
                // Otherwise the row joins the current statement as another tuple. The length is
                // checked before the row is added, so a sent statement can run past SQL_MAX_PACKET
                // by one row's text. Worked example on MySQL with three short rows: "VALUES (a)",
                // then ", (b)" and ", (c)", sent once after the loop.
                if (m_toDB.DataBaseKind != Database.DbTypes.MySQL || sbSource.Length > SQL_MAX_PACKET || m_useMultiInsert == false) {
                    // The buffer equals insertFront only before it holds a row, as at i == 0, so
                    // this skips sending a statement with no values.
                    if (sbSource.ToString() != insertFront) {
                        // A result of zero or fewer counts as failure, and the method returns
                        // without sending the remaining rows.
                        if (m_toDB.ExecuteNonQuery(sbSource.ToString()) <= 0) {
                            return false;
                        }
                        // After a flush the buffer is reset to insertFront. The current row is
                        // appended without ", (" because insertFront already ends with "(".
                        sbSource.Clear();
                        sbSource.Append(insertFront);
                    }
                }
                else if (i > 0) {
                    sbSource.Append(", (");
                }

                // Progress1 moves one step per customer row, counted when the row is buffered
                // rather than when its statement runs.
                sbSource.Append(sb.ToString());
                Progress1.Increment(1);
            }

            // Sends what is left in the buffer: the last single row on the per-row path, or the
            // last multi-row statement.
            if (m_toDB.ExecuteNonQuery(sbSource.ToString()) <= 0) {
                return false;
            }

            //거래담당, 결제담당 2명 저장...

            DataRow[] drsCharges = dtFrom.Select("customer_person_name <> '' or customer_person_tel <> '' or customer_person_hp <> ''", "code");
            // The filter keeps rows where any of the customer person name, telephone or mobile is
            // non-empty, sorted by code. An empty result skips this pass. This loop does not
            // advance Progress1.
            if (drsCharges.Length > 0) {
                int Seq = 1;
                // Every row of this pass gets seq 1 and the first duty label; the payment pass
                // below numbers its rows against this one.
                string Duty = "거래담당";
                sbSource.Clear();
                insertFront = "INSERT INTO customer_contact (ccode, seq, name, duty, telno, hpno, data_created) VALUES (";
                sbSource.Append(insertFront);

                for (int i = 0; i < drsCharges.Length; i++) {
                    dtRow = drsCharges[i];
                    sb.Clear();
                    // The contact's ccode is looked up through GetCustomerCode from the source
                    // customer code rather than copied.
                    m_toDB.InsertAppendN(sb, GetCustomerCode(dtRow["code"]));
                    m_toDB.InsertAppendN(sb, Seq);
                    m_toDB.InsertAppendA(sb, dtRow["customer_person_name"]);
                    m_toDB.InsertAppendA(sb, Duty);
                    m_toDB.InsertAppendA(sb, dtRow["customer_person_tel"]);
                    m_toDB.InsertAppendA(sb, dtRow["customer_person_hp"]);
                    m_toDB.InsertAppendN(sb, "NOW()");
                    sb.Append(")");

                    if (m_toDB.DataBaseKind != Database.DbTypes.MySQL || sbSource.Length > SQL_MAX_PACKET || m_useMultiInsert == false) {
                        if (sbSource.ToString() != insertFront) {
                            if (m_toDB.ExecuteNonQuery(sbSource.ToString()) <= 0) {
                                return false;
                            }
                            sbSource.Clear();
                            sbSource.Append(insertFront);
                        }
                    }
                    else if (i > 0) {
                        sbSource.Append(", (");
                    }

                    sbSource.Append(sb.ToString());
                }

                if (m_toDB.ExecuteNonQuery(sbSource.ToString()) <= 0) {
                    return false;
                }
            }

            // The second pass uses the same statement shape and batching, over rows with any
            // payment person field non-empty, again sorted by code.
            drsCharges = dtFrom.Select("payment_person_name <> '' or payment_person_tel <> '' or payment_person_hp <> ''", "code");
            if (drsCharges.Length > 0) {
                int Seq = 1;
                string Duty = "결제담당";
                sbSource.Clear();
                insertFront = "INSERT INTO customer_contact (ccode, seq, name, duty, telno, hpno, data_created) VALUES (";
                sbSource.Append(insertFront);

                for (int i = 0; i < drsCharges.Length; i++) {
                    dtRow = drsCharges[i];
                    sb.Clear();
                    // Seq is chosen so it does not collide with the first pass. A customer that
                    // also had a customer person already has seq 1, so its payment contact takes
                    // 2; a customer with only a payment person gets 1. A DBNull field reads as ""
                    // here, matching how the Select filter treated it. Example: a row with both
                    // groups filled yields (seq 1, first duty) and (seq 2, second duty).
                    if (dtRow["customer_person_name"].ToString() != "" || dtRow["customer_person_tel"].ToString() != "" || dtRow["customer_person_hp"].ToString() != "") {
                        Seq = 2;
                    }
                    else {
                        Seq = 1;
                    }
                    m_toDB.InsertAppendN(sb, GetCustomerCode(dtRow["code"]));
                    m_toDB.InsertAppendN(sb, Seq);
                    m_toDB.InsertAppendA(sb, dtRow["payment_person_name"]);
                    m_toDB.InsertAppendA(sb, Duty);
                    m_toDB.InsertAppendA(sb, dtRow["payment_person_tel"]);
                    m_toDB.InsertAppendA(sb, dtRow["payment_person_hp"]);
                    m_toDB.InsertAppendN(sb, "NOW()");
                    sb.Append(")");

                    if (m_toDB.DataBaseKind != Database.DbTypes.MySQL || sbSource.Length > SQL_MAX_PACKET || m_useMultiInsert == false) {
                        if (sbSource.ToString() != insertFront) {
                            if (m_toDB.ExecuteNonQuery(sbSource.ToString()) <= 0) {
                                return false;
                            }
                            sbSource.Clear();
                            sbSource.Append(insertFront);
                        }
                    }
                    else if (i > 0) {
                        sbSource.Append(", (");
                    }

                    sbSource.Append(sb.ToString());
                }

                if (m_toDB.ExecuteNonQuery(sbSource.ToString()) <= 0) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Access path for customers: each source row becomes one Recordset row through AddNew,
        /// field assignments and Update, with the same column mappings as the ADO writer. Unlike
        /// that writer, ocode and multypriceno are converted to Int32 first, and data_created takes
        /// the local DateTime.Now. This method writes no customer_contact rows.
        /// </summary>
        private bool CV_customers_DAO(DataTable dtFrom, TableListItem _listItem) {
            // daoWorkBegin and daoWorkFinish bracket the recordset work: the recordset is opened
            // after the first call and closed before the second.
            daoWorkBegin();
            DataRow dtRow;
            
            // The recordset is opened on the target table name carried by _listItem, so the list
            // item decides where rows go.
            Recordset rs = m_toDao.OpenRecordset(_listItem.ToTableName);
            for (int i = 0; i < dtFrom.Rows.Count; i++) {
                dtRow = dtFrom.Rows[i];
                rs.AddNew();
                rs.Fields["code1"].Value = dtRow["code"];
                rs.Fields["cust_cate_code"].Value = Convert.ToInt32(dtRow["gcode"]) - 1; //거래처그룹 DB 구조 변경으로 2 -> 1 줄임
                rs.Fields["biztype"].Value = dtRow["part"]; //사업자유형
                rs.Fields["code2"].Value = dtRow["code2"];
                rs.Fields["ocode"].Value = Convert.ToInt32(dtRow["ocode"]);
                rs.Fields["charge_code"].Value = GetEmployeeCode(dtRow["charge"]);
                rs.Fields["comp_name"].Value = dtRow["compname"];
                rs.Fields["comp_alias"].Value = dtRow["compalias"];
                rs.Fields["ceo_name"].Value = dtRow["ceoname"];
                rs.Fields["comp_sn"].Value = dtRow["compsn"];
                rs.Fields["sub_comp_sn"].Value = dtRow["subcompsn"];
                rs.Fields["zipcode"].Value = dtRow["zipcode"];
                rs.Fields["addr_m"].Value = dtRow["addr1"];
                rs.Fields["addr_d"].Value = dtRow["addr2"];
                rs.Fields["biz_status"].Value = dtRow["status"];
                rs.Fields["biz_item"].Value = dtRow["item"];
                rs.Fields["telno"].Value = dtRow["telno1"];
                rs.Fields["telno2"].Value = dtRow["telno2"];
                rs.Fields["telno3"].Value = dtRow["telno3"];
                rs.Fields["telno4"].Value = dtRow["telno4"];
                rs.Fields["hpno"].Value = dtRow["hpno"];
                rs.Fields["faxno"].Value = dtRow["fax"];
                rs.Fields["email"].Value = dtRow["email"];
                rs.Fields["opendate"].Value = GetDate1900ToNull(dtRow["opendate"]);
                rs.Fields["hidden"].Value = dtRow["hidden"];
                rs.Fields["remarks"].Value = dtRow["bigo"]; // remarks
                rs.Fields["cust_bankbook"].Value = dtRow["bigo"]; // cust_bankbook
                rs.Fields["memo"].Value = dtRow["note"]; // memo
                rs.Fields["tax_charge_name"].Value = dtRow["etaxcharge"];
                rs.Fields["tax_charge_hpno"].Value = dtRow["etaxhp"];
                rs.Fields["tax_charge_email"].Value = dtRow["etaxemail"];
                rs.Fields["tradestop_yn"].Value = Convert.ToSByte(dtRow["salestop"]) == 2 ? 0 : dtRow["salestop"]; // 제이고에는 거래금지 3단계: 0(정상), 1(판매중지), 2(영업신중)이었고 빌로지는 2단계: 0(정상), 1(거래금지) 이다.
                rs.Fields["custshare"].Value = dtRow["custshare"];
                rs.Fields["usesmartphone"].Value = dtRow["usesmartphone"];
                rs.Fields["vattype"].Value = dtRow["taxmode"];
                rs.Fields["buy_dcrate"].Value = dtRow["buydcrate"];
                rs.Fields["sale_price_no"].Value = Convert.ToInt32(dtRow["multypriceno"]);
                rs.Fields["sale_dcrate"].Value = dtRow["sale_dc"];
                rs.Fields["limit_amt"].Value = dtRow["limitbaln"];
                rs.Fields["limit_amt_off_yn"].Value = Convert.ToSByte(dtRow["salestop"]) == 2 ? 1 : 0; //거래금지 3단계였던 제이고의 2(영업신중)는 --> 박스는 limit_amt_off_yn 1(한도제한미수금제외) 로 변환한다.
                // Assigning null leaves bankbook_code_sale empty for a source bankcode of 0, as on
                // the ADO path.
                rs.Fields["bankbook_code_sale"].Value = Convert.ToInt32(dtRow["bankcode"]) == 0 ? null : dtRow["bankcode"];
                rs.Fields["settlement_day"].Value = dtRow["billday"];
                rs.Fields["print_recvbl"].Value = dtRow["prnmisu"];
                rs.Fields["cur_arrear"].Value = dtRow["curn_baln_buy"];
                rs.Fields["cur_recvbl"].Value = dtRow["curn_baln_sale"];
                rs.Fields["cur_pt"].Value = dtRow["curnpoint"];
                rs.Fields["pt_index"].Value = dtRow["pointindex"];
                rs.Fields["pt_cash"].Value = dtRow["pointcash"];
                rs.Fields["pt_card"].Value = dtRow["pointcard"];
                rs.Fields["login_id"].Value = dtRow["loginid"];
                // This uses the same lowercase-then-hash rule as the ADO path, so both targets
                // store identical hashes for the same source password.
                rs.Fields["login_passwd"].Value = Crypto.GetSHA256Hash(dtRow["loginpwd"].ToString().ToLower());
                rs.Fields["data_created"].Value = DateTime.Now;
                rs.Fields["smsnonuse"].Value = dtRow["smsnonuse"];
                rs.Fields["taxptype"].Value = dtRow["taxptype"];
                rs.Update();

                Progress1.Increment(1);
            }
            rs.Close();
            daoWorkFinish();

            return true;
        }

        /// <summary>
        /// Copies opening balances only: the source query keeps rows whose yyyymm is '000000' and
        /// orders them by ccode. A false from Ready aborts the copy. A zero FromDataCount or an
        /// empty query result counts as success with nothing written.
        /// </summary>
        private bool CV_customer_begin_balance(TableListItem _listItem) {
            if (!Ready(_listItem, string.Empty, string.Empty)) {
                return false;
            }

            if (_listItem.FromDataCount == 0) {
                return true;
            }

            // The DataTable is disposed when the chosen writer returns, whichever branch runs.
            using (DataTable dtFrom = m_fromDB.GetDataTable("SELECT * FROM " + _listItem.FromTableName + " WHERE yyyymm = '000000' ORDER BY ccode")) {
                if (dtFrom.Rows.Count == 0) {
                    return true;
                }

                // Access targets use the DAO writer; every other database kind, MySQL included,
                // goes through the text INSERT writer.
                if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess) {
                    if (CV_customer_begin_balance_DAO(dtFrom, _listItem) == false) {
                        return false;
                    }
                }
                else {
                    if (CV_customer_begin_balance_ADO(dtFrom) == false) {
                        return false;
                    }

                }
            }

            return true;
        }

        /// <summary>
        /// Builds customer_begin_balance inserts with the same batching as CV_customers_ADO. The
        /// source buy and sale balances map to begin_arrear and begin_recvbl, and the point balance
        /// to begin_pt.
        /// </summary>
        private bool CV_customer_begin_balance_ADO(DataTable dtFrom) {
            StringBuilder sb = new StringBuilder();
            StringBuilder sbSource = new StringBuilder();
            DataRow dtRow;

            string insertFront = "INSERT INTO customer_begin_balance (yyyymm, ccode, begin_arrear, begin_recvbl, begin_pt, data_created) VALUES (";
            sbSource.Append(insertFront);

            for (int i = 0; i < dtFrom.Rows.Count; i++) {
                sb.Clear();
                dtRow = dtFrom.Rows[i];
                // yyyymm is written as the number 0, the target form of the source period
                // '000000'.
                m_toDB.InsertAppendN(sb, 0);
                // ccode goes through GetCustomerCode, so each opening balance is keyed by the code
                // the customer has in the target.
                m_toDB.InsertAppendN(sb, GetCustomerCode(dtRow["ccode"]));
                m_toDB.InsertAppendN(sb, dtRow["baln_buy"]);
                m_toDB.InsertAppendN(sb, dtRow["baln_sale"]);
                m_toDB.InsertAppendN(sb, dtRow["baln_point"]);
                m_toDB.InsertAppendN(sb, "NOW()");
                sb.Append(")");

                if (m_toDB.DataBaseKind != Database.DbTypes.MySQL || sbSource.Length > SQL_MAX_PACKET || m_useMultiInsert == false) {
                    if (sbSource.ToString() != insertFront) {
                        if (m_toDB.ExecuteNonQuery(sbSource.ToString()) <= 0) {
                            return false;
                        }
                        sbSource.Clear();
                        sbSource.Append(insertFront);
                    }
                }
                else if (i > 0) {
                    sbSource.Append(", (");
                }

                sbSource.Append(sb.ToString());

                Progress1.Increment(1);
            }

            if (m_toDB.ExecuteNonQuery(sbSource.ToString()) <= 0) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// DAO form of the writer above, with the same columns and mapping; data_created takes the
        /// client's DateTime.Now.
        /// </summary>
        private bool CV_customer_begin_balance_DAO(DataTable dtFrom, TableListItem _listItem) {
            daoWorkBegin();
            DataRow dtRow;

            Recordset rs = m_toDao.OpenRecordset(_listItem.ToTableName);
            for (int i = 0; i < dtFrom.Rows.Count; i++) {
                dtRow = dtFrom.Rows[i];
                rs.AddNew();
                rs.Fields["yyyymm"].Value = 0;
                rs.Fields["ccode"].Value = GetCustomerCode(dtRow["ccode"]);
                rs.Fields["begin_arrear"].Value = dtRow["baln_buy"];
                rs.Fields["begin_recvbl"].Value = dtRow["baln_sale"];
                rs.Fields["begin_pt"].Value = dtRow["baln_point"];
                rs.Fields["data_created"].Value = DateTime.Now;
                rs.Update();

                Progress1.Increment(1);
            }
            rs.Close();
            daoWorkFinish();

            return true;
        }

        /// <summary>
        /// Rebuilds product_category from the source classification table. Rows are read in
        /// fullpath then code order and written by the DAO writer on Access, or by the ADO writer
        /// otherwise.
        /// </summary>
        private bool CV_product_category(TableListItem _listItem) {
            // product_d and then product_m are emptied before Ready runs, so they are cleared even
            // when Ready fails or the source has no rows.
            TruncateForce("product_d");
            TruncateForce("product_m");

            if (!Ready(_listItem, string.Empty, "code")) {
                return false;
            }

            if (_listItem.FromDataCount == 0) {
                return true;
            }

            // The converter used by both writers receives rows in this fullpath-then-code order.
            using (DataTable dtFrom = m_fromDB.GetDataTable("SELECT * FROM " + _listItem.FromTableName + " ORDER BY fullpath, code")) {
                if (dtFrom.Rows.Count == 0) {
                    return true;
                }

                if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess) {
                    if (CV_product_category_DAO(dtFrom, _listItem) == false) {
                        return false;
                    }
                }
                else {
                    if (CV_product_category_ADO(dtFrom) == false) {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Writes product_category rows using the batching rule of CV_customers_ADO. Code, parent
        /// code, code2, level and the two category names come from CProductCategoryConvert; name is
        /// copied, and the source code is kept in remarks.
        /// </summary>
        private bool CV_product_category_ADO(DataTable dtFrom) {
            StringBuilder sb = new StringBuilder();
            StringBuilder sbSource = new StringBuilder();
            DataRow dtRow;
            // One converter is created per call and reused for every row. DoConvert runs once per
            // row before its fields are read, so they describe the current row.
            CProductCategoryConvert destData = new CProductCategoryConvert();
            
            string insertFront = "INSERT INTO product_category (code, parent_code, code2, name, lv, cate1_name, cate2_name, remarks, data_created) VALUES (";
            sbSource.Append(insertFront);

            for (int i = 0; i < dtFrom.Rows.Count; i++) {
                sb.Clear();
                dtRow = dtFrom.Rows[i];
                destData.DoConvert(dtRow);
                m_toDB.InsertAppendN(sb, destData.code);
                m_toDB.InsertAppendN(sb, destData.parentCode);
                m_toDB.InsertAppendA(sb, destData.code2);
                m_toDB.InsertAppendA(sb, dtRow["name"]);
                m_toDB.InsertAppendN(sb, destData.lv);
                m_toDB.InsertAppendA(sb, destData.cate1name);
                m_toDB.InsertAppendA(sb, destData.cate2name);
                // The source category code goes into remarks, keeping the original key next to the
                // generated code.
                m_toDB.InsertAppendA(sb, dtRow["code"]);
                m_toDB.InsertAppendN(sb, "NOW()");
                sb.Append(")");

                if (m_toDB.DataBaseKind != Database.DbTypes.MySQL || sbSource.Length > SQL_MAX_PACKET || m_useMultiInsert == false) {
                    if (sbSource.ToString() != insertFront) {
                        if (m_toDB.ExecuteNonQuery(sbSource.ToString()) <= 0) {
                            return false;
                        }
                        sbSource.Clear();
                        sbSource.Append(insertFront);
                    }
                }
                else if (i > 0) {
                    sbSource.Append(", (");
                }

                sbSource.Append(sb.ToString());

                Progress1.Increment(1);
            }

            if (m_toDB.ExecuteNonQuery(sbSource.ToString()) <= 0) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// DAO form of the writer above, with the same converter use and column mapping.
        /// </summary>
        private bool CV_product_category_DAO(DataTable dtFrom, TableListItem _listItem) {
            daoWorkBegin();
            DataRow dtRow;
            Recordset rs = m_toDao.OpenRecordset(_listItem.ToTableName);
            CProductCategoryConvert destData = new CProductCategoryConvert();

            for (int i = 0; i < dtFrom.Rows.Count; i++) {
                dtRow = dtFrom.Rows[i];
                destData.DoConvert(dtRow);
                rs.AddNew();
                rs.Fields["code"].Value = destData.code;
                rs.Fields["parent_code"].Value = destData.parentCode;
                rs.Fields["code2"].Value = destData.code2;
                rs.Fields["name"].Value = dtRow["name"];
                rs.Fields["lv"].Value = destData.lv;
                rs.Fields["cate1_name"].Value = destData.cate1name;
                rs.Fields["cate2_name"].Value = destData.cate2name;
                rs.Fields["remarks"].Value = dtRow["code"];
                rs.Fields["data_created"].Value = DateTime.Now;
                rs.Update();

                Progress1.Increment(1);
            }
            rs.Close();
            daoWorkFinish();

            return true;
        }

        /// <summary>
        /// Copies per-customer discount rates by product category, sorted by ccode then clscode,
        /// and dispatches to the DAO or ADO writer like the other tables.
        /// </summary>
        private bool CV_product_category_dc(TableListItem _listItem) {
            if (!Ready(_listItem, string.Empty, string.Empty)) {
                return false;
            }

            if (_listItem.FromDataCount == 0) {
                return true;
            }

            using (DataTable dtFrom = m_fromDB.GetDataTable("SELECT * FROM " + _listItem.FromTableName + " ORDER BY ccode, clscode")) {
                if (dtFrom.Rows.Count == 0) {
                    return true;
                }

                if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess) {
                    if (CV_product_category_dc_DAO(dtFrom, _listItem) == false) {
                        return false;
                    }
                }
                else {
                    if (CV_product_category_dc_ADO(dtFrom) == false) {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Each source row becomes one row: ccode is mapped by GetCustomerCode, and the category
        /// key by GetProdCategoryCode. dcrate and bigo are copied into dc and remarks.
        /// </summary>
        private bool CV_product_category_dc_DAO(DataTable dtFrom, TableListItem _listItem) {
            daoWorkBegin();
            DataRow dtRow;
            Recordset rs = m_toDao.OpenRecordset(_listItem.ToTableName);

            for (int i = 0; i < dtFrom.Rows.Count; i++) {
                dtRow = dtFrom.Rows[i];
                rs.AddNew();
                rs.Fields["ccode"].Value = GetCustomerCode(dtRow["ccode"]);
                rs.Fields["prod_cate_code"].Value = GetProdCategoryCode(dtRow["clscode"]);
                rs.Fields["dc"].Value = dtRow["dcrate"];
                rs.Fields["remarks"].Value = dtRow["bigo"];
                rs.Fields["data_created"].Value = DateTime.Now;
                rs.Update();

                Progress1.Increment(1);
            }
            rs.Close();
            daoWorkFinish();

            return true;
        }

        /// <summary>
        /// ADO form of the same mapping, built with the shared batching rule.
        /// </summary>
        private bool CV_product_category_dc_ADO(DataTable dtFrom) {
            StringBuilder sb = new StringBuilder();
            StringBuilder sbSource = new StringBuilder();
            DataRow dtRow;

            string insertFront = "INSERT INTO product_category_dc (ccode, prod_cate_code, dc, remarks, data_created) VALUES (";
            sbSource.Append(insertFront);

            for (int i = 0; i < dtFrom.Rows.Count; i++) {
                sb.Clear();
                dtRow = dtFrom.Rows[i];
                m_toDB.InsertAppendN(sb, GetCustomerCode(dtRow["ccode"]));
                m_toDB.InsertAppendN(sb, GetProdCategoryCode(dtRow["clscode"]));
                m_toDB.InsertAppendN(sb, dtRow["dcrate"]);
                m_toDB.InsertAppendA(sb, dtRow["bigo"]);
                m_toDB.InsertAppendN(sb, "NOW()");
                sb.Append(")");

                if (m_toDB.DataBaseKind != Database.DbTypes.MySQL || sbSource.Length > SQL_MAX_PACKET || m_useMultiInsert == false) {
                    if (sbSource.ToString() != insertFront) {
                        if (m_toDB.ExecuteNonQuery(sbSource.ToString()) <= 0) {
                            return false;
                        }
                        sbSource.Clear();
                        sbSource.Append(insertFront);
                    }
                }
                else if (i > 0) {
                    sbSource.Append(", (");
                }

                sbSource.Append(sb.ToString());

                Progress1.Increment(1);
            }

            if (m_toDB.ExecuteNonQuery(sbSource.ToString()) <= 0) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Prepares product_m: it finds the smallest level-2 category code in the target, empties
        /// product_d, calls Ready, and inserts a fixed placeholder product before copying the
        /// source products. It returns false when no level-2 category exists, so product_category
        /// must already be filled.
        /// </summary>
        private bool CV_product_m(TableListItem _listItem) {
            // This queries the target (m_toDB), not the source; MIN over no rows gives NULL, which
            // is handled below.
            object objV1 = m_toDB.ExecuteScalarObject("SELECT MIN(code) FROM product_category WHERE lv = 2");
            if (objV1 == null || objV1 == DBNull.Value) {
                m_frmMain.AddLog("[ERR] 상품소분류 최소값을 구할 수 없습니다.");
                return false;
            }

            // Worked example: level-2 codes 5, 7 and 9 give 5, and the placeholder product is
            // filed under category 5.
            int minProdLowCateCode = Convert.ToInt32(objV1);

            TruncateForce("product_d");
            if (!Ready(_listItem, string.Empty, "code")) {
                return false;
            }

            // The placeholder takes code 1 and code1 '000000', with stock management off and
            // hidden set.
            m_toDB.ExecuteNonQuery("INSERT INTO `product_m` (`code`, `code1`, `prod_cate_code`, `name`, `stock_mng_yn`, `hidden`, `data_created`) VALUES (1, '000000', " + minProdLowCateCode.ToString() + ", '임의상품', 0, 1, NOW())");

            // Worked example: with FromDataCount 1 the method returns here, leaving only the
            // placeholder row in product_m.
            if (_listItem.FromDataCount == 1) { //임의상품 1건 저장되어있음
                return true;
            }

            bool useBoxBarcode = false;

            // Box-barcode mode is on only when the option row exists in the source and its value
            // is exactly "1". A missing row, DBNull or any other text leaves it off.
            objV1 = m_fromDB.ExecuteScalarObject("SELECT optvalue FROM options WHERE optname = '박스바코드사용'");
            if (objV1 != null) {
                if (objV1 != DBNull.Value && objV1.ToString() == "1") {
                    useBoxBarcode = true;
                }
            }

            // The source '000000' row is excluded because the placeholder already holds that
            // code1.
            using (DataTable dtFrom = m_fromDB.GetDataTable("SELECT * FROM " + _listItem.FromTableName + " WHERE code <> '000000' ORDER BY code")) {
                if (dtFrom.Rows.Count == 0) {
                    return true;
                }

                if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess) {
                    if (CV_product_m_DAO(dtFrom, _listItem, useBoxBarcode) == false) {
                        return false;
                    }
                }
                else {
                    if (CV_product_m_ADO(dtFrom, useBoxBarcode) == false) {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Fills the six slots of barcodes for one product; the caller maps slots 0–2 to
        /// pce_bcode1–3 and slots 3–5 to box_bcode1–3. The array needs at least six entries and can
        /// be reused between rows because each call clears it.
        /// </summary>
        void GetBarcodes(string[] barcodes, DataRow dtRow, bool _useBoxBarcode) {
            // Clearing first resets every slot, including any beyond the sixth, so no value
            // carries over from the previous row.
            Array.Clear(barcodes, 0, barcodes.Length);

            // Box mode: bcode, bcode4 and bcode5 become the three piece barcodes, and bcode2 and
            // bcode3 the first two box barcodes; the third box slot stays empty.
            if (_useBoxBarcode) {
                barcodes[0] = dtRow["bcode"].ToString();
                barcodes[1] = dtRow["bcode4"].ToString();
                barcodes[2] = dtRow["bcode5"].ToString();
                barcodes[3] = dtRow["bcode2"].ToString();
                barcodes[4] = dtRow["bcode3"].ToString();
                barcodes[5] = string.Empty;
                return;
            }

            // Normal mode: bcode, bcode2 and bcode3 are all piece barcodes, and every box slot is
            // empty. A DBNull source column becomes an empty string through ToString.
            barcodes[0] = dtRow["bcode"].ToString();
            barcodes[1] = dtRow["bcode2"].ToString();
            barcodes[2] = dtRow["bcode3"].ToString();
            barcodes[3] = string.Empty;
            barcodes[4] = string.Empty;
            barcodes[5] = string.Empty;
        }

        /// <summary>
        /// Access writer for products: one Recordset row per source row, with barcodes laid out by
        /// GetBarcodes and several fields converted on the way.
        /// </summary>
        private bool CV_product_m_DAO(DataTable dtFrom, TableListItem _listItem, bool _useBoxBarcode) {
            daoWorkBegin();
            DataRow dtRow;
            // One array serves all rows; GetBarcodes refills it before each row's fields are set.
            string[] barcodes = new string[6];
            
            Recordset rs = m_toDao.OpenRecordset(_listItem.ToTableName);
            for (int i = 0; i < dtFrom.Rows.Count; i++) {
                dtRow = dtFrom.Rows[i];
                rs.AddNew();

                GetBarcodes(barcodes, dtRow, _useBoxBarcode);

                rs.Fields["code1"].Value = dtRow["code"];
                rs.Fields["code2"].Value = dtRow["code2"];
                rs.Fields["prod_cate_code"].Value = GetProdCategoryCode(dtRow["classcode"]);
                // name and remarks pass through SafeSubstring with 100 before they are stored.
                rs.Fields["name"].Value = SafeSubstring(dtRow["name"].ToString(), 100);
                rs.Fields["norm"].Value = dtRow["norm"];
                rs.Fields["pce_bcode1"].Value = barcodes[0];
                rs.Fields["pce_bcode2"].Value = barcodes[1];
                rs.Fields["pce_bcode3"].Value = barcodes[2];
                rs.Fields["box_bcode1"].Value = barcodes[3];
                rs.Fields["box_bcode2"].Value = barcodes[4];
                rs.Fields["box_bcode3"].Value = barcodes[5];
                // tax_yn and the bmanage tests go through Convert.ToSByte, which throws on DBNull
                // or on values outside -128 to 127.
                rs.Fields["tax_yn"].Value = Convert.ToSByte(dtRow["taxmode"]);
                rs.Fields["packqty"].Value = dtRow["packqnt"];
                rs.Fields["unit"].Value = dtRow["unit"];
                // Worked example: bmanage 2 gives stock_mng_yn 0 and set_yn 1; bmanage 0 or 1 is
                // copied to stock_mng_yn with set_yn 0.
                rs.Fields["stock_mng_yn"].Value = Convert.ToSByte(dtRow["bmanage"]) == 2 ? 0 : dtRow["bmanage"]; //재고2는 세트상품
                rs.Fields["set_yn"].Value = Convert.ToSByte(dtRow["bmanage"]) == 2 ? 1 : 0;
                rs.Fields["hidden"].Value = dtRow["hidden"];
                rs.Fields["remarks"].Value = SafeSubstring(dtRow["bigo"].ToString(), 100);
                rs.Fields["pic1"].Value = dtRow["pic1"];
                rs.Fields["pic2"].Value = dtRow["pic2"];
                rs.Fields["pic3"].Value = dtRow["pic3"];
                rs.Fields["pic4"].Value = dtRow["pic4"];
                rs.Fields["pic5"].Value = dtRow["pic5"];
                rs.Fields["pic6"].Value = dtRow["pic6"];
                // A source color of 16777215 is stored as -1; every other value is copied
                // unchanged.
                rs.Fields["color_code"].Value = Convert.ToInt32(dtRow["color"]) == 16777215 ? -1 : dtRow["color"];
                rs.Fields["color_name"].Value = dtRow["colorname"];
                rs.Fields["prod_wt"].Value = dtRow["weight"];
                rs.Fields["eord_hidden"].Value = dtRow["onlinehidden"];
                // Convert.ToBoolean turns any non-zero numeric onlinestop into true and zero into
                // false.
                rs.Fields["eord_stop_yn"].Value = Convert.ToBoolean(dtRow["onlinestop"]);
                rs.Fields["eord_stop_reason"].Value = dtRow["onlinestopbigo"];
                // data_created takes the client clock here, not a time from the database server.
                rs.Fields["data_created"].Value = DateTime.Now;
                rs.Fields["stockuseup"].Value = dtRow["stockuseup"];

                rs.Update();

                Progress1.Increment(1);
            }
            // Close and then daoWorkFinish end the DAO work begun at the top, in that order.
            rs.Close();
            daoWorkFinish();

            return true;
        }
    }
}
