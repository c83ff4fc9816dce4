/*
 * Saves records of a parent-child tree in the Gy_CarryType table by building SQL statements from
 * the public oModel fields and running them through oCn. A caller fills oModel, plus HOldNumber
 * for edits, then calls AddNew or ModifyByID. Each runs its statements in one transaction on oCn
 * and marks the row given by HParentID as no longer an end node. HavParentCode searches for
 * another active row with a given number and puts its key into oModel.HItemID.
 */
using System;
using System.Data;
using DBUtility;
using Model;
using SQLHelper;
using Pub_Class;

namespace DAL
{
    public class ClsGy_CarryType_Ctl:ClsGy_Base_Ctl
    {
        /// <summary>
        /// Begin, commit and rollback must all go through this one instance, because it keeps the
        /// open transaction.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        public ClsGy_CarryType_Model oModel = new ClsGy_CarryType_Model();
        /// <summary>
        /// Holds the pre-edit number, which ModifyByID passes as the old value to the renumbering
        /// procedure; if it is left null, only a period is sent.
        /// </summary>
        public string HOldNumber;
        public ClsGy_CarryType_Ctl()
        {
            this.MvarItemKey = "Gy_CarryType";
            this.MvarReportTitle = "送货方式";
            this.oModel = new ClsGy_CarryType_Model();
        }
        /// <summary>
        /// Makes text safe inside single-quoted SQL by doubling each quote, e.g. a'b becomes a''b,
        /// and turns null into an empty string.
        /// </summary>
        private static string SqlStr(string s)
        {
            return s == null ? "" : s.Replace("'", "''");
        }
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();          
                // Strings are escaped and quoted, the two flags are written as 1 or 0, and the
                // parent key and level are written unquoted.
                oCn.RunProc("Insert into " + this.MvarItemKey 
                    + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark) "
                    + " Values('" + SqlStr(this.oModel.HNumber) + "','"
                    + SqlStr(this.oModel.HName) + "','"
                    + SqlStr(this.oModel.HHelpCode) + "','"
                    + SqlStr(this.oModel.HShortNumber) + "',"+ this.oModel.HParentID.ToString() + ","
                    + this.oModel.HLevel.ToString() + "," + Convert.ToString(this.oModel.HEndFlag?1:0) + "," + Convert.ToString(this.oModel.HStopflag?1:0) + ",'" + SqlStr(this.oModel.HRemark)+ "')"
                    , ref ClsPub.sExeReturnInfo);
                // Shares the insert's transaction, so the parent is flagged as having children
                // only when the child row actually exists.
                oCn.RunProc("Update " + this.MvarItemKey + " set HEndflag=0 where HItemID=" + this.oModel.HParentID, ref ClsPub.sExeReturnInfo);



                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rolls back statements already run in this transaction before rethrowing, so no
                // half-finished write remains.
                oCn.RollBack();
                throw ex;
            }
        }
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                // The own-row update, the renumbering call and the parent-flag update commit as
                // one unit. The renumbering call gets the table name and both numbers with a
                // trailing period, e.g. 05 renamed from 04 sends '05.' and '04.'.
                oCn.BeginTran();
                //更新自已       
                oCn.RunProc("Update " + this.MvarItemKey + " set  HNumber='" + SqlStr(this.oModel.HNumber) + "',"
                    + "HName='" + SqlStr(this.oModel.HName) + "',HShortNumber='" + SqlStr(this.oModel.HShortNumber) + "',"
                    + "HHelpCode='" + SqlStr(this.oModel.HHelpCode) + "',HLevel=" + this.oModel.HLevel.ToString() 
                    + ",HParentID=" + this.oModel.HParentID.ToString() + ",HEndflag=" 
                    + Convert.ToString(this.oModel.HEndFlag?1:0) + ",HStopflag=" + Convert.ToString(this.oModel.HStopflag?1:0) + ",HRemark= '" + SqlStr(this.oModel.HRemark) + "' Where HItemID=" + sItemID
                     ,ref ClsPub.sExeReturnInfo);
                //更新关联编码
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + this.MvarItemKey 
                    + "','" + SqlStr(this.oModel.HNumber) + ".','" + SqlStr(this.HOldNumber) +  ".'"
                    , ref ClsPub.sExeReturnInfo);
                //更新父类为非最底层
                oCn.RunProc("Update " + this.MvarItemKey + " set HEndflag=0 where HItemID=" + this.oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Considers only rows with HStopflag 0, and skips the row with key sItemID so that
                // a record cannot match itself; for example, sCode 03 and sItemID 2 can match row
                // 4 but not row 2.
                DataSet oDs = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID + "", this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                // Stores the first match's key in oModel.HItemID; on false, oModel.HItemID keeps
                // whatever value it had before.
                this.oModel.HItemID = Convert.ToInt64(oDs.Tables[0].Rows[0]["HItemID"]);              
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
