/*
 * Writes company-type records to Gy_ComType, a tree kept through HParentID, HLevel and HEndFlag.
 * Callers fill oModel, and for edits also HOldNumber, before calling AddNew or ModifyByID. Each
 * method runs its statements in one oCn transaction, rolls back and rethrows on any failure, and
 * after saving marks the parent row as no longer an end node. HavParentCode looks for another
 * active row with a given number and leaves that row's ID in oModel.HItemID.
 */
using System;
using System.Data;
using DBUtility;
using Pub_Class;
using Model;
namespace DAL
{
    public class ClsGy_ComType_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public Model.ClsGy_ComType_Model oModel = new Model.ClsGy_ComType_Model();
        /// <summary>
        /// Number the record had before editing; ModifyByID passes it to h_p_Gy_UpdateNumber, so it
        /// must be set before that call.
        /// </summary>
        public string HOldNumber;
        public ClsGy_ComType_Ctl()
        {
            this.MvarItemKey = "Gy_ComType";
            this.MvarReportTitle = "公司类型设置";
            this.oModel = new Model.ClsGy_ComType_Model();
        }

        private static string SqlStr(string s)
        {
            return s == null ? "" : s.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // HItemID is not in the column list, so the database supplies it; the two flags go
                // in as 1 or 0.
                oCn.RunProc("Insert into " + this.MvarItemKey + "  " +
                             "(HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  " +
                             "Values('" + SqlStr(this.oModel.HNumber) + "','" + SqlStr(this.oModel.HName) + "'," +
                             "'" + SqlStr(this.oModel.HHelpCode) + "','" + SqlStr(this.oModel.HShortNumber) + "'," +
                             this.oModel.HParentID.ToString() + "," + this.oModel.HLevel.ToString() + "," +
                             Convert.ToString(this.oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(this.oModel.HStopflag ? 1 : 0) + "," +
                             "'" + SqlStr(this.oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // Sets HEndflag=0 on the parent so it no longer counts as an end node once it has
                // a child; a HParentID with no matching row updates nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception error)
            {
                oCn.RollBack();
                throw error;
            }
        }
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(this.oModel.HNumber) + "',HName='" + SqlStr(this.oModel.HName) + "'," +
                            "HShortNumber='" + SqlStr(this.oModel.HShortNumber) + "',HHelpCode='" + SqlStr(this.oModel.HHelpCode) + "'," +
                            "HLevel=" + this.oModel.HLevel.ToString() + ",HParentID=" + this.oModel.HParentID.ToString() + "," +
                            "HEndflag=" + Convert.ToString(this.oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(this.oModel.HStopflag ? 1 : 0) + "," +
                            "HRemark= '" + SqlStr(this.oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                // Both numbers get a trailing dot, e.g. new number 02 and old number 01 are passed
                // as '02.' and '01.', along with the table name.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + this.MvarItemKey + "','" + SqlStr(this.oModel.HNumber) + ".','" + SqlStr(this.HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Runs after the update so a newly chosen parent is marked as having children; the
                // previous parent's HEndflag is not changed here.
                oCn.RunProc("Update " + this.MvarItemKey + " set HEndflag=0 where HItemID=" + this.oModel.HParentID, ref ClsPub.sExeReturnInfo);
                this.oCn.Commit();
                return true;
            }
            catch (Exception error)
            {
                oCn.RollBack();
                throw error;
            }
        }
        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                    return false;
                // Overwrites oModel.HItemID with the found row's ID, so a caller that saves oModel
                // afterwards must account for that.
                this.oModel.HItemID = Convert.ToInt64(ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

    }
}
