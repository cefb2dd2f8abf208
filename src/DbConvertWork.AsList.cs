/*
 * Copies AS records from a flat source table into a master table and a detail table, in two passes
 * over the same rows. In each pass, adjacent rows that share dealdate, plandate, ocode, ccode,
 * charge and regucode form one group. The first pass writes one master row per group and the
 * second writes one detail row per source row. The second pass numbers the groups through the
 * caller's cntMidx, so both passes must see the rows in the same order. The ADO variant builds
 * INSERT text and can batch rows on MySQL; the DAO variant adds records one at a time.
 */
using System;
using System.Data;
using System.Text;
using MjLibWinform;
using MjLibWinform.DB;

namespace ValtaVex
{
    /// <summary>
    /// 데이터 변환 Work 클래스
    /// </summary>
    partial class DbConvertWork
    {
        #region AS접수/의뢰 변환 관련

        /// <summary>
        /// AS접수/의뢰 변환 처리 (ADO 라이브러리 사용)
        /// </summary>
        /// <param name="dtFrom">읽어온 AS데이터 테이블</param>
        /// <param name="cntMidx">마스터 카운터</param>
        /// <returns>성공이면 true, 실패면 false</returns>
        private bool CV_aslist_m_ADO(System.Data.DataTable dtFrom, ref int cntMidx)
        {
            StringBuilder sbMaster = new StringBuilder();
            StringBuilder sbExecQry = new StringBuilder();
            
            // The prefix ends with an open parenthesis, so the first values group goes straight
            // after it; each later group in the same statement adds its own ", (" separator (see
            // the i > 0 check).
            sbExecQry.Append("INSERT INTO aslist_m (dealdate, plandate, ccode, ocode, charge_code, input_type, remarks, data_created, data_creator, data_updater) VALUES (");
            DataRow dr;
            string curDealDate = string.Empty;
            string curPlanDate = string.Empty;
            // An ocode of -1 and empty key texts make the first row differ from the current key,
            // so it opens a new group.
            int curOcode = -1;
            string curCcode = string.Empty;
            string curCharge = string.Empty;
            string curRegUser = string.Empty;
            string item_dealdate;
            string item_plandate;
            int item_ocode;
            string item_ccode;
            string item_charge;
            string item_regucode;

            // Master pass: each source row either continues the current group, where only the
            // progress bar advances, or opens a new group and adds one master values group. Only
            // adjacent rows are compared, so a key that comes back after a different key opens a
            // second group.
            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                dr = dtFrom.Rows[i];

                #region 마스터테이블 처리부분
                item_dealdate = dr["dealdate"].ToString();
                item_plandate = dr["plandate"].ToString();
                item_ocode = Convert.ToInt32(dr["ocode"]);
                item_ccode = dr["ccode"].ToString();
                item_charge = dr["charge"].ToString();
                item_regucode = dr["regucode"].ToString();

                // All six key fields must equal the previous group's key for the row to be
                // skipped. One difference makes it a new master row.
                if (item_dealdate == curDealDate
                    && item_plandate == curPlanDate
                    && item_ocode == curOcode
                    && item_ccode == curCcode
                    && item_charge == curCharge
                    && item_regucode == curRegUser)
                {
                    // continue
                    Progress1.Increment(1);
                    continue;
                }
                else // master field insert
                {
                    // The six guarded assignments below leave every cur field equal to this row's
                    // key, which the next row is compared against.
                    sbMaster.Clear();
                    if (curDealDate != item_dealdate) curDealDate = item_dealdate;
                    if (curPlanDate != item_plandate) curPlanDate = item_plandate;
                    if (curOcode != item_ocode) curOcode = item_ocode;
                    if (curCcode != item_ccode) curCcode = item_ccode;
                    if (curCharge != item_charge) curCharge = item_charge;
                    if (curRegUser != item_regucode) curRegUser = item_regucode;

                    // Value order must match the INSERT column list. Text columns (dealdate,
                    // plandate, remarks) go through InsertAppendA. Numbers and the NOW()
                    // expression go through InsertAppendN. The customer code is looked up from
                    // ccode and the employee code from charge, and the employee code of regucode
                    // fills both creator and updater.
                    m_toDB.InsertAppendA(sbMaster, item_dealdate);
                    m_toDB.InsertAppendA(sbMaster, item_plandate);
                    m_toDB.InsertAppendN(sbMaster, this.GetCustomerCode(item_ccode));
                    m_toDB.InsertAppendN(sbMaster, item_ocode);
                    m_toDB.InsertAppendN(sbMaster, this.GetEmployeeCode(item_charge));
                    m_toDB.InsertAppendN(sbMaster, 1);
                    m_toDB.InsertAppendA(sbMaster, string.Empty);
                    m_toDB.InsertAppendN(sbMaster, "NOW()");
                    m_toDB.InsertAppendN(sbMaster, this.GetEmployeeCode(item_regucode));
                    m_toDB.InsertAppendN(sbMaster, this.GetEmployeeCode(item_regucode));
                    sbMaster.Append(")");

                    // Multi-row path: values groups keep joining one statement while the database
                    // is MySQL, m_useMultiInsert is set and the statement is no longer than
                    // SQL_MAX_PACKET. The length is checked before appending, so a statement can
                    // pass that size by one group. Otherwise the buffered statement is sent and a
                    // fresh prefix started. Example on another database with rows A and B: at A
                    // only the prefix is present, so A is appended; at B, A is sent alone and B
                    // appended; the send after the loop writes B.
                    if (m_toDB.DataBaseKind == Database.DbTypes.MySQL && sbExecQry.Length <= SQL_MAX_PACKET && m_useMultiInsert)
                    {
                        // The group of row 0 follows the prefix's open parenthesis directly; any
                        // later group is joined with ", (".
                        if (i > 0) sbExecQry.Append(", (");
                    }
                    else
                    {
                        // A buffer holding more than the bare prefix already carries at least one
                        // values group, so it is executed and reset. A zero or negative
                        // affected-row count ends the method with false before the detail pass
                        // runs.
                        if (sbExecQry.ToString() != "INSERT INTO aslist_m (dealdate, plandate, ccode, ocode, charge_code, input_type, remarks, data_created, data_creator, data_updater) VALUES (")
                        {
                            if (m_toDB.ExecuteNonQuery(sbExecQry.ToString()) <= 0) return false;
                            sbExecQry.Clear();
                            sbExecQry.Append("INSERT INTO aslist_m (dealdate, plandate, ccode, ocode, charge_code, input_type, remarks, data_created, data_creator, data_updater) VALUES (");
                        }
                    }
                    sbExecQry.Append(sbMaster.ToString());
                }
                #endregion

                #region 디테일테이블 처리부분
                Progress1.Increment(1);
                #endregion
            }

            // Sends the statement still in the buffer. If dtFrom has no rows, this is the bare
            // prefix, and the returned count decides the result as for every other send.
            if (m_toDB.ExecuteNonQuery(sbExecQry.ToString()) <= 0) return false;


            // Detail Field
            StringBuilder sbDetail = new StringBuilder();

            // The detail pass resets key tracking so that row 0 again opens a group, giving the
            // same group boundaries as the master pass.
            int seq = 0;
            sbExecQry.Clear();
            sbExecQry.Append("INSERT INTO aslist_d (midx, seq, pcode, pname, pnorm, asmemo, cost, cname, ctel, remarks, asstat, input_type, data_created, data_creator, data_updater) VALUES (");
            curDealDate = string.Empty;
            curPlanDate = string.Empty;
            curOcode = -1;
            curCcode = string.Empty;
            curCharge = string.Empty;
            curRegUser = string.Empty;
            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                sbDetail.Clear();
                dr = dtFrom.Rows[i];

                #region 마스터테이블 처리부분
                item_dealdate = dr["dealdate"].ToString();
                item_plandate = dr["plandate"].ToString();
                item_ocode = Convert.ToInt32(dr["ocode"]);
                item_ccode = dr["ccode"].ToString();
                item_charge = dr["charge"].ToString();
                item_regucode = dr["regucode"].ToString();

                // A new group advances cntMidx, which becomes the midx of its detail rows, and
                // restarts seq. Example: with cntMidx 10 on entry and rows keyed K1, K1, K2, the
                // (midx, seq) pairs are (11, 1), (11, 2) and (12, 1), and the caller gets cntMidx
                // back as 12.
                if (item_dealdate != curDealDate
                    || item_plandate != curPlanDate
                    || item_ocode != curOcode
                    || item_ccode != curCcode
                    || item_charge != curCharge
                    || item_regucode != curRegUser)
                {
                    cntMidx++;
                    seq = 0;
                    if (curDealDate != item_dealdate) curDealDate = item_dealdate;
                    if (curPlanDate != item_plandate) curPlanDate = item_plandate;
                    if (curOcode != item_ocode) curOcode = item_ocode;
                    if (curCcode != item_ccode) curCcode = item_ccode;
                    if (curCharge != item_charge) curCharge = item_charge;
                    if (curRegUser != item_regucode) curRegUser = item_regucode;
                }
                #endregion

                #region 디테일테이블 처리부분
                seq++;
                // Values follow the aslist_d column list. The source column bigo fills remarks,
                // and the employee code from regucode fills both creator and updater.
                m_toDB.InsertAppendN(sbDetail, cntMidx);
                m_toDB.InsertAppendN(sbDetail, seq);
                m_toDB.InsertAppendN(sbDetail, this.GetProductCode(dr["pcode"]));
                m_toDB.InsertAppendA(sbDetail, dr["pname"]);
                m_toDB.InsertAppendA(sbDetail, dr["pnorm"]);
                m_toDB.InsertAppendA(sbDetail, dr["asmemo"]);
                m_toDB.InsertAppendN(sbDetail, dr["cost"]);
                m_toDB.InsertAppendA(sbDetail, dr["cname"]);
                m_toDB.InsertAppendA(sbDetail, dr["ctel"]);
                m_toDB.InsertAppendA(sbDetail, dr["bigo"]);
                m_toDB.InsertAppendN(sbDetail, dr["asstat"]);
                m_toDB.InsertAppendN(sbDetail, 1);
                m_toDB.InsertAppendN(sbDetail, "NOW()");
                m_toDB.InsertAppendN(sbDetail, this.GetEmployeeCode(item_regucode));
                m_toDB.InsertAppendN(sbDetail, this.GetEmployeeCode(item_regucode));
                sbDetail.Append(")");

                // This uses the same batching rule as the master pass. Here every source row adds
                // a values group, so for i > 0 a group always already follows the prefix.
                if (m_toDB.DataBaseKind == Database.DbTypes.MySQL && sbExecQry.Length <= SQL_MAX_PACKET && m_useMultiInsert)
                {
                    if (i > 0) sbExecQry.Append(", (");
                }
                else
                {
                    if (sbExecQry.ToString() != "INSERT INTO aslist_d (midx, seq, pcode, pname, pnorm, asmemo, cost, cname, ctel, remarks, asstat, input_type, data_created, data_creator, data_updater) VALUES (")
                    {
                        if (m_toDB.ExecuteNonQuery(sbExecQry.ToString()) <= 0) return false;
                        sbExecQry.Clear();
                        sbExecQry.Append("INSERT INTO aslist_d (midx, seq, pcode, pname, pnorm, asmemo, cost, cname, ctel, remarks, asstat, input_type, data_created, data_creator, data_updater) VALUES (");
                    }
                }
                sbExecQry.Append(sbDetail.ToString());
                #endregion

                Progress1.Increment(1);
            }

            // Writes the last detail statement. True comes back only when every send reported at
            // least one affected row.
            if (m_toDB.ExecuteNonQuery(sbExecQry.ToString()) <= 0) return false;

            return true;
        }


        /// <summary>
        /// AS접수/의뢰 변환 처리 (DAO 라이브러리 사용)
        /// </summary>
        /// <param name="dtFrom">From 테이블</param>
        /// <param name="_listItem">리스트항목 정보 (기본정보, 회계양식)</param>
        /// <param name="cntMidx">마스터 카운터</param>
        /// <returns>성공이면 true, 실패면 false</returns>
        private bool CV_aslist_m_DAO(System.Data.DataTable dtFrom, TableListItem _listItem, ref int cntMidx)
        {
            // daoWorkBegin here and daoWorkFinish at the end bracket all the recordset work below.
            daoWorkBegin();
            DataRow dr;
            string curDealDate = string.Empty;
            string curPlanDate = string.Empty;
            int curOcode = -1;
            string curCcode = string.Empty;
            string curCharge = string.Empty;
            string curRegUser = string.Empty;

            string item_dealdate;
            string item_plandate;
            int item_ocode;
            string item_ccode;
            string item_charge;
            string item_regucode;

            // Master rows go to the table named by _listItem.ToTableName; detail rows below always
            // go to aslist_d.
            Microsoft.Office.Interop.Access.Dao.Recordset rs = m_toDao.OpenRecordset(_listItem.ToTableName);

            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                dr = dtFrom.Rows[i];

                #region 마스터테이블 처리부분
                item_dealdate = dr["dealdate"].ToString();
                item_plandate = dr["plandate"].ToString();
                item_ocode = Convert.ToInt32(dr["ocode"]);
                item_ccode = dr["ccode"].ToString();
                item_charge = dr["charge"].ToString();
                item_regucode = dr["regucode"].ToString();

                // Grouping works as in the ADO master pass, but each new group is written at once
                // with AddNew and Update instead of being batched.
                if (item_dealdate == curDealDate
                    && item_plandate == curPlanDate
                    && item_ocode == curOcode
                    && item_ccode == curCcode
                    && item_charge == curCharge
                    && item_regucode == curRegUser)
                {
                    // continue
                    Progress1.Increment(1);
                    continue;
                }
                else // master field insert
                {
                    if (curDealDate != item_dealdate) curDealDate = item_dealdate;
                    if (curPlanDate != item_plandate) curPlanDate = item_plandate;
                    if (curOcode != item_ocode) curOcode = item_ocode;
                    if (curCcode != item_ccode) curCcode = item_ccode;
                    if (curCharge != item_charge) curCharge = item_charge;
                    if (curRegUser != item_regucode) curRegUser = item_regucode;
                    
                    rs.AddNew();
                    rs.Fields["dealdate"].Value = item_dealdate;
                    rs.Fields["plandate"].Value = item_plandate;
                    rs.Fields["ccode"].Value = this.GetCustomerCode(item_ccode);
                    rs.Fields["ocode"].Value = item_ocode;
                    rs.Fields["charge_code"].Value = this.GetEmployeeCode(item_charge);
                    rs.Fields["input_type"].Value = 1;
                    rs.Fields["remarks"].Value = string.Empty;
                    // data_created takes this machine's clock here, while the ADO variant uses the
                    // database's NOW().
                    rs.Fields["data_created"].Value = DateTime.Now;
                    rs.Fields["data_creator"].Value = this.GetEmployeeCode(item_regucode);
                    rs.Fields["data_updater"].Value = this.GetEmployeeCode(item_regucode);
                    rs.Update((int)Microsoft.Office.Interop.Access.Dao.UpdateTypeEnum.dbUpdateRegular, false);
                    Progress1.Increment(1);
                }
                #endregion
            }
            // The master recordset is closed before the detail recordset is opened into the same
            // variable.
            rs.Close();

            // Detail Field
            int seq = 0;
            // The reset makes the detail pass reopen groups in the same order, keeping cntMidx in
            // step with the master rows just added.
            curDealDate = string.Empty;
            curPlanDate = string.Empty;
            curOcode = -1;
            curCcode = string.Empty;
            curCharge = string.Empty;
            curRegUser = string.Empty;

            rs = m_toDao.OpenRecordset("aslist_d");

            for (int i = 0; i < dtFrom.Rows.Count; i++)
            {
                dr = dtFrom.Rows[i];

                #region 마스터테이블 처리부분
                item_dealdate = dr["dealdate"].ToString();
                item_plandate = dr["plandate"].ToString();
                item_ocode = Convert.ToInt32(dr["ocode"]);
                item_ccode = dr["ccode"].ToString();
                item_charge = dr["charge"].ToString();
                item_regucode = dr["regucode"].ToString();

                if (item_dealdate != curDealDate
                    || item_plandate != curPlanDate
                    || item_ocode != curOcode
                    || item_ccode != curCcode
                    || item_charge != curCharge
                    || item_regucode != curRegUser)
                {
                    // cntMidx and seq advance exactly as in the ADO detail pass, so both variants
                    // give the same midx and seq for the same input.
                    cntMidx++;
                    seq = 0;
                    if (curDealDate != item_dealdate) curDealDate = item_dealdate;
                    if (curPlanDate != item_plandate) curPlanDate = item_plandate;
                    if (curOcode != item_ocode) curOcode = item_ocode;
                    if (curCcode != item_ccode) curCcode = item_ccode;
                    if (curCharge != item_charge) curCharge = item_charge;
                    if (curRegUser != item_regucode) curRegUser = item_regucode;
                }
                #endregion

                #region 디테일테이블 처리부분
                seq++;
                rs.AddNew();
                // midx is not read back from the master record. It is the running group count held
                // in cntMidx.
                rs.Fields["midx"].Value = cntMidx;
                rs.Fields["seq"].Value = seq;
                rs.Fields["pcode"].Value = this.GetProductCode(dr["pcode"]);
                rs.Fields["pname"].Value = dr["pname"];
                rs.Fields["pnorm"].Value = dr["pnorm"];
                rs.Fields["asmemo"].Value = dr["asmemo"];
                rs.Fields["cost"].Value = dr["cost"];
                rs.Fields["cname"].Value = dr["cname"];
                rs.Fields["ctel"].Value = dr["ctel"];
                // The source column bigo fills remarks. The other detail fields are copied from
                // the row unchanged.
                rs.Fields["remarks"].Value = dr["bigo"];
                rs.Fields["asstat"].Value = dr["asstat"];
                rs.Fields["input_type"].Value = 1;
                rs.Fields["data_created"].Value = DateTime.Now;
                rs.Fields["data_creator"].Value = this.GetEmployeeCode(item_regucode);
                rs.Fields["data_updater"].Value = this.GetEmployeeCode(item_regucode);
                rs.Update((int)Microsoft.Office.Interop.Access.Dao.UpdateTypeEnum.dbUpdateRegular, false);
                #endregion

                // Progress advances once per row in each pass, so a full run advances it twice per
                // source row in either variant.
                Progress1.Increment(1);
            }
            rs.Close();

            daoWorkFinish();
            // No path in this method returns false.
            return true;
        }

        #endregion
    }
}
