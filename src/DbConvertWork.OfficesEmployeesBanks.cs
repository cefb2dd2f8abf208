/*
 * Copies offices, storehouses, office-storehouse links, employees, bank accounts, customer
 * categories and customers from m_fromDB into m_toDB. Most CV_ methods call Ready, read the source
 * rows into a DataTable, and pass it to a _DAO writer when the target is Microsoft Access or to an
 * _ADO writer otherwise. Some of them also seed target row 1 with an UPDATE or shift codes by one.
 * DAO writers add rows through a Recordset between daoWorkBegin and daoWorkFinish. ADO writers
 * build INSERT text and, on MySQL with m_useMultiInsert set, pack rows into multi-row statements
 * limited by SQL_MAX_PACKET. Bank accounts and customers then derive account_cust rows with INSERT
 * … SELECT, so their own rows must be written first.
 */
using System;
using System.Linq;
using System.Text;

using System.Data;

using MjLibWinform;
using MjLibWinform.DB;

namespace ValtaVex
{
    partial class DbConvertWork
    {
        /// <summary>
        /// Writes office rows as SQL text. sb holds one row's value tuple, and sbSql holds the
        /// statement being built. It returns false as soon as any statement reports zero or fewer
        /// affected rows.
        /// </summary>
        private bool CV_offices_ADO(DataTable dtFrom)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder sbSql = new StringBuilder();
            DataRow dr;
            // The prefix ends with "VALUES (", so the first tuple appended after it needs no
            // opening parenthesis of its own.
            string sqlInsert =
                @"INSERT INTO offices (code," +
                        @" office_cate_code, comp_name, ceo_name, comp_sn, sub_comp_sn, zipcode, addr_m, addr_d, biz_status, biz_item, telno1, telno2, faxno, hpno, hidden, remarks, email," +
                        @" tax_charge_name, tax_charge_hpno, tax_charge_email, data_created)" +
                " VALUES (";

            sbSql.Append(sqlInsert);

            for (int iRow = 0; iRow < dtFrom.Rows.Count; ++iRow)
            {
                sb.Clear();

                dr = dtFrom.Rows[iRow];

                m_toDB.InsertAppendN(sb, dr["code"]);
                // Office categories are shifted down by one. For example, a source gcode of 3 is
                // stored as office_cate_code 2. A non-numeric gcode makes Convert.ToInt32 throw.
                m_toDB.InsertAppendN(sb, (Convert.ToInt32(dr["gcode"]) - 1));
                m_toDB.InsertAppendA(sb, dr["compname"]);
                m_toDB.InsertAppendA(sb, dr["ceoname"]);
                m_toDB.InsertAppendA(sb, dr["compsn"]);
                m_toDB.InsertAppendA(sb, dr["subcompsn"]);
                m_toDB.InsertAppendA(sb, dr["zipcode"]);
                m_toDB.InsertAppendA(sb, dr["addr1"]);
                m_toDB.InsertAppendA(sb, dr["addr2"]);
                m_toDB.InsertAppendA(sb, dr["status"]);
                m_toDB.InsertAppendA(sb, dr["item"]);
                m_toDB.InsertAppendA(sb, dr["telno1"]);
                m_toDB.InsertAppendA(sb, dr["telno2"]);
                m_toDB.InsertAppendA(sb, dr["fax"]);
                m_toDB.InsertAppendA(sb, dr["hpno"]);
                // hidden goes through InsertAppendN, the call used for numeric columns, while the
                // text columns around it use InsertAppendA.
                m_toDB.InsertAppendN(sb, dr["hidden"]);
                m_toDB.InsertAppendA(sb, dr["bigo"]);
                m_toDB.InsertAppendA(sb, dr["email"]);
                m_toDB.InsertAppendA(sb, dr["etaxcharge"]);
                m_toDB.InsertAppendA(sb, dr["etaxhp"]);
                m_toDB.InsertAppendA(sb, dr["etaxemail"]);
                // NOW() is passed through InsertAppendN, like the numeric columns, rather than
                // InsertAppendA, which the text columns use.
                m_toDB.InsertAppendN(sb, "NOW()");

                // Closes this row's tuple. The opening parenthesis comes either from the prefix or
                // from the ", (" separator.
                sb.Append(")");

                // Multi-row mode needs a MySQL target, m_useMultiInsert, and a pending statement
                // no longer than SQL_MAX_PACKET. The length is checked before this row is added,
                // so one batch can run a single tuple past the limit. Any other case takes the
                // flush branch.
                if (m_toDB.DataBaseKind == Database.DbTypes.MySQL && (sbSql.Length <= SQL_MAX_PACKET) && m_useMultiInsert == true)
                {
                    // Row 0 continues directly after the prefix's parenthesis. Each later row in
                    // the same batch is joined with ", (" to form one multi-row INSERT.
                    if (iRow > 0)
                        sbSql.Append(", (");
                }
                else
                {
                    // After a reset, sbSql equals the bare prefix, so this test is true only when
                    // it holds at least one unsent tuple. On non-MySQL targets this sends the
                    // previous row, which gives one statement per row.
                    if (sbSql.ToString() != sqlInsert)
                    {
                        if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                            return false;

                        // Resetting to the prefix starts a new statement. This row's tuple is then
                        // appended just below.
                        sbSql.Clear();
                        sbSql.Append(sqlInsert);
                    }
                }

                // The tuple is added after any flush, so a row is never lost between two
                // statements.
                sbSql.Append(sb.ToString());

                Progress1.Increment(1);
            }

            // Sends whatever is still pending: the last row, or the last multi-row batch.
            if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                return false;

            return true;
        }

        /// <summary>
        /// Seeds target storehouse 1 by updating it from source code 1. The remaining source rows,
        /// with code above 1, are then bulk-copied. Returns false if Ready or any write fails.
        /// </summary>
        private bool CV_storehouses(TableListItem _listItem)
        {
            StringBuilder sb = new StringBuilder();

            if (!Ready(_listItem, @"code > 1", string.Empty))
                return false;

            // 1번 창고는 업체 정보에 있었으므로 따로
            DataRow drFirst = m_fromDB.GetDataRow(@"SELECT * FROM " + _listItem.FromTableName + " WHERE code = 1");

            // Target row 1 is assumed to exist already, so it is changed with an UPDATE rather
            // than inserted.
            string updateSql = "UPDATE " + _listItem.ToTableName + " SET ";

            m_toDB.UpdateAppendA(sb, drFirst, "name" );
            m_toDB.UpdateAppendA(sb, drFirst, "zipcode" );
            // In the three-argument form, the first name is the target column and the second is
            // the source field. Here source addr1 fills addr_m.
            m_toDB.UpdateAppendA(sb, drFirst, "addr_m", "addr1" );
            m_toDB.UpdateAppendA(sb, drFirst, "addr_d", "addr2" );
            m_toDB.UpdateAppendA(sb, drFirst, "telno" );
            m_toDB.UpdateAppendA(sb, drFirst, "faxno", "fax" );
            m_toDB.UpdateAppendA(sb, drFirst, "hpno" );
            m_toDB.UpdateAppendN(sb, drFirst, "hidden" );
            m_toDB.UpdateAppendA(sb, drFirst, "remarks", "bigo" );

            sb.Append(" WHERE code = 1");

            // Only a negative result counts as failure here. An UPDATE that leaves row 1 unchanged
            // can report zero rows and is still accepted.
            if (m_toDB.ExecuteNonQuery(updateSql + sb.ToString()) < 0)
                return false;

            // A count of 1 means the source holds only storehouse 1, which the UPDATE above has
            // already handled.
            if (_listItem.FromDataCount == 1)
                return true;

            using (DataTable dtFrom = m_fromDB.GetDataTable("SELECT * FROM " + _listItem.FromTableName + " WHERE code > 1 ORDER BY code", true))
            {
                if (dtFrom.Rows.Count == 0)
                    return true;


                // An Access target is written row by row through DAO. Every other database kind
                // gets SQL INSERT text.
                if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                {
                    if (!CV_storehouses_DAO(dtFrom, _listItem))
                        return false;
                }
                else
                {
                    if (!CV_storehouses_ADO(dtFrom))
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Inserts storehouses with code above 1 as SQL text. It uses the same batching and flush
        /// rules as CV_offices_ADO.
        /// </summary>
        private bool CV_storehouses_ADO(DataTable dtFrom)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder sbSql = new StringBuilder();
            DataRow dr;

            string sqlInsert =
                @"INSERT INTO storehouses (code, name, zipcode, addr_m, addr_d, telno, faxno, hpno, hidden, remarks, data_created) VALUES (";

            sbSql.Append(sqlInsert);

            for (int iRow = 0; iRow < dtFrom.Rows.Count; ++iRow)
            {
                sb.Clear();

                dr = dtFrom.Rows[iRow];

                m_toDB.InsertAppendN(sb, dr["code"]);
                m_toDB.InsertAppendA(sb, dr["name"]);
                m_toDB.InsertAppendA(sb, dr["zipcode"]);
                m_toDB.InsertAppendA(sb, dr["addr1"]);
                m_toDB.InsertAppendA(sb, dr["addr2"]);
                m_toDB.InsertAppendA(sb, dr["telno"]);
                m_toDB.InsertAppendA(sb, dr["fax"]);
                m_toDB.InsertAppendA(sb, dr["hpno"]);
                m_toDB.InsertAppendN(sb, dr["hidden"]);
                m_toDB.InsertAppendA(sb, dr["bigo"]);
                // The creation time comes from the database's NOW(), whereas the DAO path uses the
                // local clock.
                m_toDB.InsertAppendN(sb, "NOW()");

                sb.Append(")");

                if (m_toDB.DataBaseKind == Database.DbTypes.MySQL && (sbSql.Length <= SQL_MAX_PACKET) && m_useMultiInsert == true)
                {
                    if (iRow > 0)
                        sbSql.Append(", (");
                }
                else
                {
                    if (sbSql.ToString() != sqlInsert)
                    {
                        if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                            return false;

                        sbSql.Clear();
                        sbSql.Append(sqlInsert);
                    }
                }

                sbSql.Append(sb.ToString());

                Progress1.Increment(1);
            }

            if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                return false;

            return true;
        }

        /// <summary>
        /// Adds storehouse rows through a DAO Recordset on the target table. No path returns false,
        /// so a failure can only surface as an exception.
        /// </summary>
        private bool CV_storehouses_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            // Paired with daoWorkFinish at the end. The Recordset is opened and closed between the
            // two calls.
            daoWorkBegin();

            DataRow dr;
            Microsoft.Office.Interop.Access.Dao.Recordset rs = m_toDao.OpenRecordset(_listItem.ToTableName);

            for (int iRow = 0; iRow < dtFrom.Rows.Count; ++iRow)
            {
                dr = dtFrom.Rows[iRow];

                rs.AddNew();
                // The code is converted to Int32 before assignment. The other fields are copied as
                // their raw DataRow values.
                rs.Fields["code"].Value = Convert.ToInt32(dr["code"]);
                rs.Fields["name"].Value = dr["name"];
                rs.Fields["zipcode"].Value = dr["zipcode"];
                rs.Fields["addr_m"].Value = dr["addr1"];
                rs.Fields["addr_d"].Value = dr["addr2"];
                rs.Fields["telno"].Value = dr["telno"];
                rs.Fields["faxno"].Value = dr["fax"];
                rs.Fields["hpno"].Value = dr["hpno"];
                rs.Fields["hidden"].Value = dr["hidden"];
                rs.Fields["remarks"].Value = dr["bigo"];

                // DateTime.Now is the client clock. The ADO writer instead lets the server fill
                // this column with NOW().
                rs.Fields["data_created"].Value = DateTime.Now;

                // Update saves the row started by AddNew. Without it, the next AddNew would
                // discard the pending row.
                rs.Update();

                Progress1.Increment(1);
            }

            // The Recordset is closed before daoWorkFinish runs.
            rs.Close();

            daoWorkFinish();

            return true;
        }

        /// <summary>
        /// Copies the office-to-storehouse link table unchanged. An empty source returns true
        /// without writing anything.
        /// </summary>
        private bool CV_office_x_storehouse(TableListItem _listItem)
        {
            if (!Ready(_listItem, string.Empty, string.Empty))
                return false;

            if (_listItem.FromDataCount == 0)
                return true;

            // Unlike the other tables, this query has no ORDER BY, so rows are inserted in
            // whatever order the source returns them.
            using (DataTable dtFrom = m_fromDB.GetDataTable("SELECT * FROM " + _listItem.FromTableName, true))
            {
                if (dtFrom.Rows.Count == 0)
                    return true;

                if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                {
                    if (!CV_office_x_storehouse_DAO(dtFrom, _listItem))
                        return false;
                }
                else
                {
                    if (!CV_office_x_storehouse_ADO(dtFrom))
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Inserts ocode and scode pairs as SQL text. It batches and flushes exactly as
        /// CV_offices_ADO does.
        /// </summary>
        private bool CV_office_x_storehouse_ADO(DataTable dtFrom)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder sbSql = new StringBuilder();
            DataRow dr;


            string sqlInsert = @"INSERT INTO office_x_storehouse (ocode, scode) VALUES (";

            sbSql.Append(sqlInsert);

            for (int iRow = 0; iRow < dtFrom.Rows.Count; ++iRow)
            {
                sb.Clear();

                dr = dtFrom.Rows[iRow];

                m_toDB.InsertAppendN(sb, dr["ocode"]);
                m_toDB.InsertAppendN(sb, dr["scode"]);

                sb.Append(")");

                if (m_toDB.DataBaseKind == Database.DbTypes.MySQL && (sbSql.Length <= SQL_MAX_PACKET) && m_useMultiInsert == true)
                {
                    if (iRow > 0)
                        sbSql.Append(", (");
                }
                else
                {
                    if (sbSql.ToString() != sqlInsert)
                    {
                        if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                            return false;

                        sbSql.Clear();
                        sbSql.Append(sqlInsert);
                    }
                }

                sbSql.Append(sb.ToString());

                Progress1.Increment(1);
            }

            if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                return false;

            return true;
        }

        /// <summary>
        /// Adds the link rows through DAO. Both columns are converted to Int32, so a non-numeric
        /// source value throws.
        /// </summary>
        private bool CV_office_x_storehouse_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            daoWorkBegin();

            DataRow dr;
            Microsoft.Office.Interop.Access.Dao.Recordset rs = m_toDao.OpenRecordset(_listItem.ToTableName);

            for (int iRow = 0; iRow < dtFrom.Rows.Count; ++iRow)
            {
                dr = dtFrom.Rows[iRow];

                rs.AddNew();
                rs.Fields["ocode"].Value = Convert.ToInt32(dr["ocode"]);
                rs.Fields["scode"].Value = Convert.ToInt32(dr["scode"]);

                rs.Update();

                Progress1.Increment(1);
            }

            rs.Close();

            daoWorkFinish();

            return true;
        }

        /// <summary>
        /// Seeds target employee 1 from source code '00', then inserts the remaining employees with
        /// their codes raised by one. Source codes '' and '00' are therefore never bulk-copied.
        /// </summary>
        private bool CV_employees(TableListItem _listItem)
        {
            StringBuilder sb = new StringBuilder();

            if (!Ready(_listItem, @"code > 1", string.Empty))
                return false;

            // 2번은 Firebird의 00번 이므로 따로
            DataRow drFirst = m_fromDB.GetDataRow(@"SELECT * FROM " + _listItem.FromTableName + " WHERE code = '00'");

            // The source row is matched on the text code '00', but the target row is matched on
            // the number 1. This follows the same +1 shift used for the other employees.
            string updateSql = "UPDATE " + _listItem.ToTableName + " SET ";            

            m_toDB.UpdateAppendA(sb, drFirst, "name" );
            m_toDB.UpdateAppendN(sb, drFirst, "ocode" );
            // The target scode column takes its value from the source def_scode field.
            m_toDB.UpdateAppendN(sb, drFirst, "scode", "def_scode" );
            m_toDB.UpdateAppendD(sb, drFirst, "joindate" );
            m_toDB.UpdateAppendD(sb, drFirst, "leavedate" );
            m_toDB.UpdateAppendA(sb, drFirst, "zipcode" );
            m_toDB.UpdateAppendA(sb, drFirst, "addr_m", "addr1" );
            m_toDB.UpdateAppendA(sb, drFirst, "addr_d", "addr2" );
            m_toDB.UpdateAppendA(sb, drFirst, "telno" );
            m_toDB.UpdateAppendA(sb, drFirst, "hpno" );
            m_toDB.UpdateAppendN(sb, drFirst, "hidden" );
            m_toDB.UpdateAppendA(sb, drFirst, "remarks", "bigo" );
            m_toDB.UpdateAppendA(sb, drFirst, "login_id", "loginid" );
            // The password is lowercased before hashing, so source passwords that differ only in
            // letter case get the same stored hash. The hash is written inside quotes directly,
            // not through an Update helper.
            sb.AppendFormat(", login_passwd = '{0}'",
                MjLibWinform.Crypto.GetSHA256Hash(drFirst["loginpwd"].ToString().ToLower())); // SHA256 방식이므로 똑같이 변환해 줌

            sb.Append(" WHERE code = 1");

            if (m_toDB.ExecuteNonQuery(updateSql + sb.ToString()) < 0)
                return false;

            if (_listItem.FromDataCount <= 2) // 1번은 '', 2번은 '00' 코드라서 그렇음
                return true;

            // This excludes the two codes already handled above. The ORDER BY runs on the source
            // code values as stored.
            using (DataTable dtFrom = m_fromDB.GetDataTable("SELECT * FROM " + _listItem.FromTableName + " WHERE code NOT IN ('', '00') ORDER BY code", true))
            {
                if (dtFrom.Rows.Count == 0)
                    return true;


                if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                {
                    if (!CV_employees_DAO(dtFrom, _listItem))
                        return false;
                }
                else
                {
                    if (!CV_employees_ADO(dtFrom))
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Inserts the remaining employees as SQL text, with the same batching as CV_offices_ADO.
        /// Dates go through InsertAppendD.
        /// </summary>
        private bool CV_employees_ADO(DataTable dtFrom)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder sbSql = new StringBuilder();
            DataRow dr;

            string sqlInsert =
                @"INSERT INTO employees" +
                        @" (code, name, ocode, scode, joindate, leavedate, zipcode, addr_m, addr_d, telno, hpno," +
                        @" hidden, remarks, login_id, login_passwd, data_created) VALUES (";

            sbSql.Append(sqlInsert);

            for (int iRow = 0; iRow < dtFrom.Rows.Count; ++iRow)
            {
                sb.Clear();

                dr = dtFrom.Rows[iRow];

                // The text code is parsed and raised by one. For example, '01' becomes 2 and '12'
                // becomes 13, which keeps row 1 free for '00'.
                m_toDB.InsertAppendN(sb, Convert.ToInt32(dr["code"]) + 1);
                m_toDB.InsertAppendA(sb, dr["name"]);
                m_toDB.InsertAppendN(sb, dr["ocode"]);
                m_toDB.InsertAppendN(sb, dr["def_scode"]);
                m_toDB.InsertAppendD(sb, dr["joindate"]);
                m_toDB.InsertAppendD(sb, dr["leavedate"]);
                m_toDB.InsertAppendA(sb, dr["zipcode"]);
                m_toDB.InsertAppendA(sb, dr["addr1"]);
                m_toDB.InsertAppendA(sb, dr["addr2"]);
                m_toDB.InsertAppendA(sb, dr["telno"]);
                m_toDB.InsertAppendA(sb, dr["hpno"]);
                m_toDB.InsertAppendN(sb, dr["hidden"]);
                m_toDB.InsertAppendA(sb, dr["bigo"]);
                m_toDB.InsertAppendA(sb, dr["loginid"]);
                // This uses the same lowercase-then-SHA256 transform as the UPDATE of row 1, so
                // all employee passwords are stored in one form.
                m_toDB.InsertAppendA(sb, MjLibWinform.Crypto.GetSHA256Hash(dr["loginpwd"].ToString().ToLower())); // SHA256 방식이므로 똑같이 변환해 줌
                m_toDB.InsertAppendN(sb, "NOW()");

                sb.Append(")");

                if (m_toDB.DataBaseKind == Database.DbTypes.MySQL && (sbSql.Length <= SQL_MAX_PACKET) && m_useMultiInsert == true)
                {
                    if (iRow > 0)
                        sbSql.Append(", (");
                }
                else
                {
                    if (sbSql.ToString() != sqlInsert)
                    {
                        if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                            return false;

                        sbSql.Clear();
                        sbSql.Append(sqlInsert);
                    }
                }

                sbSql.Append(sb.ToString());

                Progress1.Increment(1);
            }

            if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                return false;

            return true;
        }

        /// <summary>
        /// Adds the remaining employees through DAO. The code, ocode and scode columns are
        /// converted to Int32 before assignment.
        /// </summary>
        private bool CV_employees_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            daoWorkBegin();

            DataRow dr;
            Microsoft.Office.Interop.Access.Dao.Recordset rs = m_toDao.OpenRecordset(_listItem.ToTableName);

            for (int iRow = 0; iRow < dtFrom.Rows.Count; ++iRow)
            {
                dr = dtFrom.Rows[iRow];

                rs.AddNew();
                // Same +1 shift as the ADO path. For example, source '07' becomes code 8.
                rs.Fields["code"].Value = Convert.ToInt32(dr["code"]) + 1;
                rs.Fields["name"].Value = dr["name"];
                rs.Fields["ocode"].Value = Convert.ToInt32(dr["ocode"]);
                rs.Fields["scode"].Value = Convert.ToInt32(dr["def_scode"]);
                // Dates pass through GetDateEmptyToNull instead of being assigned as raw DataRow
                // values.
                rs.Fields["joindate"].Value = GetDateEmptyToNull(dr["joindate"]);
                rs.Fields["leavedate"].Value = GetDateEmptyToNull(dr["leavedate"]);
                rs.Fields["zipcode"].Value = dr["zipcode"];
                rs.Fields["addr_m"].Value = dr["addr1"];
                rs.Fields["addr_d"].Value = dr["addr2"];
                rs.Fields["telno"].Value = dr["telno"];
                rs.Fields["hpno"].Value = dr["hpno"];
                rs.Fields["hidden"].Value = dr["hidden"];
                rs.Fields["remarks"].Value = dr["bigo"];
                rs.Fields["login_id"].Value = dr["loginid"];
                rs.Fields["login_passwd"].Value = MjLibWinform.Crypto.GetSHA256Hash(dr["loginpwd"].ToString().ToLower()); // SHA256 방식이므로 똑같이 변환해 줌

                rs.Fields["data_created"].Value = DateTime.Now;

                rs.Update();

                Progress1.Increment(1);
            }

            rs.Close();

            daoWorkFinish();

            return true;
        }

        /// <summary>
        /// Converts bank accounts. It then creates an opening-balance row and an account_cust entry
        /// for each converted account. The return values of those two follow-up statements are
        /// ignored.
        /// </summary>
        private bool CV_bankbook(TableListItem _listItem)
        {
            StringBuilder sb = new StringBuilder();

            // bankbook_begin is truncated before Ready is even called, so it is cleared even when
            // Ready then fails.
            TruncateForce("bankbook_begin");

            if (!Ready(_listItem, string.Empty, string.Empty))
                return false;

            if (_listItem.FromDataCount == 0)
                return true;

            using (DataTable dtFrom = m_fromDB.GetDataTable("SELECT * FROM " + _listItem.FromTableName + " ORDER BY code", true))
            {
                if (dtFrom.Rows.Count == 0)
                    return true;


                if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                {
                    if (!CV_bankbook_DAO(dtFrom, _listItem))
                        return false;
                }
                else
                {
                    if (!CV_bankbook_ADO(dtFrom))
                        return false;
                }
            }

            // 전기이월 잔액을 만든다.
            sb.Clear();

            // Adds one row per bankbook, with yyyymm 0 and begin_amount 0, keyed by nidx.
            sb.Append(@"INSERT INTO bankbook_begin");
            sb.Append(@" (yyyymm, bankbook_code, begin_amount, data_created)");
            sb.Append(@" SELECT 0, a.nidx, 0, NOW() FROM bankbook a");

            m_toDB.ExecuteNonQuery(sb.ToString());

            // 금융 거래처 코드도 만들어 준다.
            sb.Clear();

            // Builds bank-account entries in account_cust with ccode_type 2. Each entry's
            // bankbook_code links back to bankbook.nidx.
            sb.Append(@"INSERT INTO account_cust");
            sb.Append(@" (code, ocode, co_name, comp_sn, hidden, ccode_type, bankbook_code)");

            // MySQL and Access need different string functions, so the code and name expressions
            // are built per dialect.
            if (m_toDB.DataBaseKind == Database.DbTypes.MySQL)
            { 
                // LPAD pads nidx to at least 4 digits and never cuts it. For example, nidx 7 gives
                // 'XB0007' and nidx 12345 gives 'XB12345'. TRIM drops the space left over when
                // bankalias is empty.
                sb.Append(@" SELECT CONCAT('XB', LPAD(a.nidx, GREATEST(LENGTH(a.nidx), 4), '0')), a.ocode, TRIM(CONCAT(b.bankalias, ' ', a.name)), a.acntnumber, a.hidden, 2, a.nidx FROM bankbook a");
            }
            else
            {
                // The Access form uses & for concatenation and FORMAT '0000' for padding. For
                // example, nidx 42 gives 'XB0042'.
                sb.Append(@" SELECT 'XB' & FORMAT(a.nidx, '0000'), a.ocode, TRIM(b.bankalias & ' ' & a.name), a.acntnumber, a.hidden, 2, a.nidx FROM bankbook a");
            }

            // The INNER JOIN drops any bankbook row whose bankcode has no bank row. Every
            // converted row carries '001', so bank '001' must exist for any entries to appear.
            sb.Append(" INNER JOIN bank b ON a.bankcode = b.code");

            // Failures of this INSERT and the bankbook_begin INSERT are not checked. The method
            // still returns true.
            m_toDB.ExecuteNonQuery(sb.ToString());

            return true;
        }

        /// <summary>
        /// Inserts bank accounts as SQL text, with the same batching as CV_offices_ADO.
        /// </summary>
        private bool CV_bankbook_ADO(DataTable dtFrom)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder sbSql = new StringBuilder();
            DataRow dr;

            string sqlInsert =
                @"INSERT INTO bankbook" +
                        @" (nidx, ocode, bankcode, name, acntnumber, hidden, remarks, data_created, acnt_code) VALUES (";

            sbSql.Append(sqlInsert);

            for (int iRow = 0; iRow < dtFrom.Rows.Count; ++iRow)
            {
                sb.Clear();

                dr = dtFrom.Rows[iRow];

                // The source code becomes the target nidx, which the account_cust and
                // bankbook_begin inserts later select on.
                m_toDB.InsertAppendN(sb, dr["code"]);
                m_toDB.InsertAppendN(sb, dr["ocode"]);
                // Every account gets bankcode '001'. The bank's own name goes into the account
                // name instead.
                m_toDB.InsertAppendA(sb, "001");
                // Joins bkname and name with one space. For example, "City Bank" and "Payroll"
                // become "City Bank Payroll". If both are empty, the result is a single space.
                m_toDB.InsertAppendA(sb, string.Format("{0} {1}", dr["bkname"], dr["name"]));
                m_toDB.InsertAppendA(sb, dr["number"]);
                m_toDB.InsertAppendN(sb, dr["hidden"]);
                m_toDB.InsertAppendA(sb, dr["bigo"]);
                m_toDB.InsertAppendN(sb, "NOW()");
                // acnt_code is written as an empty string.
                m_toDB.InsertAppendA(sb, string.Empty);

                sb.Append(")");

                if (m_toDB.DataBaseKind == Database.DbTypes.MySQL && (sbSql.Length <= SQL_MAX_PACKET) && m_useMultiInsert == true)
                {
                    if (iRow > 0)
                        sbSql.Append(", (");
                }
                else
                {
                    if (sbSql.ToString() != sqlInsert)
                    {
                        if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                            return false;

                        sbSql.Clear();
                        sbSql.Append(sqlInsert);
                    }
                }

                sbSql.Append(sb.ToString());

                Progress1.Increment(1);
            }

            if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                return false;

            return true;
        }

        /// <summary>
        /// Adds bank accounts through DAO, with the same constant bankcode '001' and the same name
        /// format as the ADO writer.
        /// </summary>
        private bool CV_bankbook_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            daoWorkBegin();

            DataRow dr;
            Microsoft.Office.Interop.Access.Dao.Recordset rs = m_toDao.OpenRecordset(_listItem.ToTableName);

            for (int iRow = 0; iRow < dtFrom.Rows.Count; ++iRow)
            {
                dr = dtFrom.Rows[iRow];

                rs.AddNew();
                rs.Fields["nidx"].Value = Convert.ToInt32(dr["code"]);
                rs.Fields["ocode"].Value = Convert.ToInt32(dr["ocode"]);
                rs.Fields["bankcode"].Value = "001";
                rs.Fields["name"].Value = string.Format("{0} {1}", dr["bkname"], dr["name"]);
                rs.Fields["acntnumber"].Value = dr["number"];
                rs.Fields["hidden"].Value = dr["hidden"];
                rs.Fields["remarks"].Value = dr["bigo"];

                rs.Fields["data_created"].Value = DateTime.Now;
                rs.Fields["acnt_code"].Value = string.Empty;

                rs.Update();

                Progress1.Increment(1);
            }

            rs.Close();

            daoWorkFinish();

            return true;
        }

        /// <summary>
        /// Converts customer categories. Source code 1 is skipped and every later code moves down
        /// by one.
        /// </summary>
        private bool CV_customer_category(TableListItem _listItem)
        {
            if (!Ready(_listItem, @"code > 0", string.Empty))
                return false;

            // A count of 1 means only category 1 exists, and it is not copied.
            if (_listItem.FromDataCount == 1)
                return true;

            // Only codes above 1 are read. This matches the -1 shift, so a converted row never
            // lands on code 0.
            using (DataTable dtFrom = m_fromDB.GetDataTable(@"SELECT * FROM " + _listItem.FromTableName + " WHERE code > 1 ORDER BY code", true))
            {
                if (dtFrom.Rows.Count == 0)
                    return true;


                if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                {
                    if (!CV_customer_category_DAO(dtFrom, _listItem))
                        return false;
                }
                else
                {
                    if (!CV_customer_category_ADO(dtFrom))
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Adds the shifted category rows through DAO.
        /// </summary>
        private bool CV_customer_category_DAO(DataTable dtFrom, TableListItem _listItem)
        {
            daoWorkBegin();

            DataRow dr;
            Microsoft.Office.Interop.Access.Dao.Recordset rs = m_toDao.OpenRecordset(_listItem.ToTableName);

            for (int iRow = 0; iRow < dtFrom.Rows.Count; ++iRow)
            {
                dr = dtFrom.Rows[iRow];

                rs.AddNew();
                // Shift example: source code 2 becomes 1 and source code 5 becomes 4.
                rs.Fields["code"].Value = Convert.ToInt32(dr["code"]) - 1;
                rs.Fields["name"].Value = dr["name"];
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
        /// Inserts the shifted category rows as SQL text, with the same batching as CV_offices_ADO.
        /// </summary>
        private bool CV_customer_category_ADO(DataTable dtFrom)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder sbSql = new StringBuilder();
            DataRow dr;

            string sqlInsert =
                @"INSERT INTO customer_category (code, name, remarks, data_created) VALUES (";

            sbSql.Append(sqlInsert);

            for (int iRow = 0; iRow < dtFrom.Rows.Count; ++iRow)
            {
                sb.Clear();

                dr = dtFrom.Rows[iRow];

                // The same -1 shift as the DAO path, so both targets end up with identical codes.
                m_toDB.InsertAppendN(sb, Convert.ToInt32(dr["code"]) - 1);
                m_toDB.InsertAppendA(sb, dr["name"]);
                m_toDB.InsertAppendA(sb, dr["bigo"]);
                m_toDB.InsertAppendN(sb, "NOW()");

                sb.Append(")");

                if (m_toDB.DataBaseKind == Database.DbTypes.MySQL && (sbSql.Length <= SQL_MAX_PACKET) && m_useMultiInsert == true)
                {
                    if (iRow > 0)
                        sbSql.Append(", (");
                }
                else
                {
                    if (sbSql.ToString() != sqlInsert)
                    {
                        if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                            return false;

                        sbSql.Clear();
                        sbSql.Append(sqlInsert);
                    }
                }

                sbSql.Append(sb.ToString());

                Progress1.Increment(1);
            }

            if (m_toDB.ExecuteNonQuery(sbSql.ToString()) <= 0)
                return false;

            return true;
        }

        /// <summary>
        /// Converts customers, then copies each of them into account_cust. The account_cust step
        /// runs only after CV_customers_DAO or CV_customers_ADO succeeds.
        /// </summary>
        private bool CV_customers(TableListItem _listItem)
        {
            StringBuilder sb = new StringBuilder();

            if (!Ready(_listItem, string.Empty, @"code"))
                return false;

            // Every source customer is read below, so only an empty source has nothing to convert.
            if (_listItem.FromDataCount == 0)
                return true;

            // All source customers are read, ordered by code.
            using (DataTable dtFrom = m_fromDB.GetDataTable(@"SELECT * FROM " + _listItem.FromTableName + " ORDER BY code", true))
            {
                if (dtFrom.Rows.Count == 0)
                    return true;


                if (m_toDB.DataBaseKind == Database.DbTypes.MicrosoftAccess)
                {
                    if (!CV_customers_DAO(dtFrom, _listItem))
                        return false;
                }
                else
                {
                    if (!CV_customers_ADO(dtFrom))
                        return false;
                }
            }

            sb.Clear();

            // Customer entries use ccode_type 1, while bank accounts use 2. code1 becomes the
            // account_cust code, and the customer's own code goes into ccode.
            sb.Append(@"INSERT INTO account_cust");
            sb.Append(@" (code, ocode, co_name, comp_sn, ps_name, biztype, hidden, ccode_type, ccode)");
            sb.Append(@" SELECT code1, ocode, comp_alias, comp_sn, ceo_name, biztype, hidden, 1, code FROM customers");

            // The result of this INSERT is not checked, so the method returns true even if it
            // fails without throwing.
            m_toDB.ExecuteNonQuery(sb.ToString());

            return true;
        }
    }
}
