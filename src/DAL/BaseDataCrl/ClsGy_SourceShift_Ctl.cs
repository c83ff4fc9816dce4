/*
 * Maintains rows of the Gy_SourceShift table, each linking an HSourceID to an HWorkShiftID over a
 * begin/end date range, with a stop flag and a remark. AddNew writes the rows staged in DetailColl
 * inside a transaction on the shared oCn connection. ModifyByID does the same after calling the
 * base DeleteByID on the given key. ShowBill loads the rows for a key back into that same
 * DetailColl. CheckBill and AbandonCheck set or clear the checker fields and report failure
 * through sReturn, while AddNew and ModifyByID roll back and rethrow.
 */
using System;
using System.Collections.Generic;
using Pub_Class;
using Model;

namespace DAL
{
    public class ClsGy_SourceShift_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// The one connection object behind every query in this class; BeginTran, Commit and
        /// RollBack in the write methods all act on it.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public string HOldNumber;
        public List<Model.ClsGy_SourceShift_Model> DetailColl = new List<Model.ClsGy_SourceShift_Model>();
        public ClsGy_SourceShift_Ctl()
        {
            // Points the inherited key at the table this class writes and sets the report title.
            MvarItemKey = "Gy_SourceShift";
            MvarReportTitle = "工序工价资料";
        }
        /// <summary>
        /// 反审核
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AbandonCheck(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Sets HChecker to an empty string and HCheckDate to NULL and leaves HStopflag
                // alone, unlike CheckBill, which resets it. A key that matches no row still
                // returns true.
                oCn.RunProc(" Update Gy_SourceShift set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                return false;
            }
        }
        /// <summary>
        /// 审核
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Marks the row as checked by the current user, with the date from
                // ClsPub.GetServerDate, and forces HStopflag to 0 in the same update. Any database
                // error becomes sReturn and a false return.
                oCn.RunProc(" Update Gy_SourceShift set HStopflag=0,HChecker='" + ClsPub.CurUserName + "',HCheckDate='" + ClsPub.GetServerDate(-1) + "' Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                return false;
            }
        }
        public override bool AddNew()
        {
            try
            {
                // All inserts share one transaction, so a failure on any row also undoes the
                // earlier ones. An empty DetailColl commits nothing and still returns true.
                oCn.BeginTran();
                foreach (ClsGy_SourceShift_Model oDetail in DetailColl)
                {
                    // Quotes in the remark are doubled so the text stays inside its SQL literal.
                    // HStopflag is written as 1 or 0, the dates are formatted by ToShortDateString
                    // in the current culture, and HMakeDate comes from the server's getdate().
                    oCn.RunProc("Insert into Gy_SourceShift  (HSourceID,HWorkShiftID,HBeginDate,HEndDate,HStopflag,HRemark,HMaker,HMakeDate) values(" + oDetail.HSourceID.ToString()
                        + "," + oDetail.HWorkShiftID.ToString()
                        + ",'" + oDetail.HBeginDate.ToShortDateString()
                        + "','" + oDetail.HEndDate.ToShortDateString()
                        + "'," + Convert.ToString(oDetail.HStopflag ? 1 : 0)
                        + ",'" + (oDetail.HRemark ?? "").Replace("'", "''")
                        + "','" + ClsPub.CurUserName + "',getdate() ) ");
                }
                oCn.Commit();
                return true;
            }
            catch (Exception Ex)
            {
                // Undoes any rows already inserted, then passes the exception on to the caller.
                oCn.RollBack();
                throw (Ex);
            }
        }
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Data for the key is removed first and every DetailColl entry is then inserted
                // fresh, so the saved rows match the list. Each reinserted row gets the current
                // user as HMaker and a new server make date.
                base.DeleteByID(sItemID);
                foreach (ClsGy_SourceShift_Model oDetail in DetailColl)
                {
                    oCn.RunProc("Insert into Gy_SourceShift  (HSourceID,HWorkShiftID,HBeginDate,HEndDate,HStopflag,HRemark,HMaker,HMakeDate) values(" + oDetail.HSourceID.ToString()
                        + "," + oDetail.HWorkShiftID.ToString()
                        + ",'" + oDetail.HBeginDate.ToShortDateString()
                        + "','" + oDetail.HEndDate.ToShortDateString()
                        + "'," + Convert.ToString(oDetail.HStopflag ? 1 : 0)
                        + ",'" + (oDetail.HRemark ?? "").Replace("'", "''")
                        + "','" + ClsPub.CurUserName + "',getdate() ) ");
                }
                oCn.Commit();
                return true;
            }
            catch (Exception Ex)
            {
                oCn.RollBack();
                throw (Ex);
            }
        }
        public bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                System.Data.DataSet ods = new System.Data.DataSet();
                // Rows are matched on HItemID. With no match, DetailColl ends up empty and the
                // method still returns true.
                ods = oCn.RunProcReturn("Select * from Gy_SourceShift Where HitemID=" + lngBillKey.ToString(), "Gy_SourceShift");
                DetailColl.Clear();
                for (int i = 0; i < ods.Tables[0].Rows.Count; i++)
                {
                    Model.ClsGy_SourceShift_Model oDetail = new Model.ClsGy_SourceShift_Model();
                    oDetail.HSourceID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSourceID"]);
                    oDetail.HWorkShiftID = ClsPub.isLong(ods.Tables[0].Rows[i]["HWorkShiftID"]);
                    oDetail.HSourceID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSourceID"]);
                    oDetail.HBeginDate = ClsPub.isDate(ods.Tables[0].Rows[i]["HBeginDate"]);
                    oDetail.HEndDate = ClsPub.isDate(ods.Tables[0].Rows[i]["HEndDate"]);
                    oDetail.HRemark =ClsPub.isStrNull( ods.Tables[0].Rows[i]["HRemark"]);
                    oDetail.HMaker =ClsPub.isStrNull( ods.Tables[0].Rows[i]["HMaker"]);
                    oDetail.HMakeDate = ClsPub.isDate(ods.Tables[0].Rows[i]["HMakeDate"]);
                    oDetail.HChecker = ClsPub.isStrNull(ods.Tables[0].Rows[i]["HChecker"]);
                    oDetail.HCheckDate = ClsPub.isDate(ods.Tables[0].Rows[i]["HCheckDate"]);
                    // Reads the stop flag back as a bool, matching the 1 or 0 written by AddNew.
                    oDetail.HStopflag = ClsPub.isBool(ods.Tables[0].Rows[i]["HStopflag"]);
                    DetailColl.Add(oDetail);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                return false;
            }
        }
    }
}
