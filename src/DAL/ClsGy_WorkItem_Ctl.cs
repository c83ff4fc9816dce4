/*
 * Saves work items to Gy_WorkItem from the public oModel: AddNew inserts a row, ModifyByID updates
 * one and then runs the h_p_Gy_UpdateNumber procedure, and HavParentCode looks for another active
 * item with a given number. The insert and the update each run inside their own transaction on
 * oCn. After writing, each also sets HEndflag=0 on the row whose HItemID equals oModel.HParentID.
 * Callers must fill oModel, and HOldNumber before ModifyByID, before calling. On any error the
 * transaction is rolled back and the exception rethrown.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Model;
using Pub_Class;
using DBUtility;
using SQLHelper;

namespace DAL
{
    /// <summary>
    /// 工作项目类
    /// </summary>
    public class ClsGy_WorkItem_Ctl : ClsGy_Base_Ctl
    {
        SQLHelper.ClsCN oCn = new ClsCN();
        public ClsGy_WorkItem_Model oModel = new ClsGy_WorkItem_Model();
        /// <summary>
        /// Number the record had before editing; ModifyByID passes it to h_p_Gy_UpdateNumber with a
        /// dot appended, so it must be set before that call.
        /// </summary>
        public string HOldNumber;
        public ClsGy_WorkItem_Ctl()
        {
            MvarItemKey = "Gy_WorkItem";
			MvarReportTitle = "工作项目";
            // Replaces the instance created by the field initializer.
            oModel = new Model.ClsGy_WorkItem_Model();
        }

        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                // HItemID is not in the insert's column list; booleans are written as 1 or 0, and
                // HParentID and HLevel go in unquoted as numbers.
                oCn.BeginTran();
                //用自己定义的事务方式
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HEnglishName)  Values('"
                   + SqlText(((ClsGy_Base_Model)this.oModel).HNumber) + "','" + SqlText(((ClsGy_Base_Model)this.oModel).HName) + "','" + SqlText(((ClsGy_Base_Model)this.oModel).HHelpCode) + "','" + SqlText(((ClsGy_Base_Model)this.oModel).HShortNumber) + "'," + ((ClsGy_Base_Model)this.oModel).HParentID.ToString() + "," + ((ClsGy_Base_Model)this.oModel).HLevel.ToString() + "," + Convert.ToString(((ClsGy_Base_Model)this.oModel).HEndFlag ? 1 : 0) + "," + Convert.ToString(((ClsGy_Base_Model)this.oModel).HStopflag ? 1 : 0) + ",'" + SqlText(((ClsGy_Base_Model)this.oModel).HRemark) + "','" + SqlText(this.oModel.HEnglishName) + "')", ref ClsPub.sExeReturnInfo);
                // Runs in the same transaction as the insert; if no row has HItemID equal to
                // HParentID, it changes nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + ((ClsGy_Base_Model)this.oModel).HParentID, ref ClsPub.sExeReturnInfo);
                // Commits only after both statements have succeeded.
                oCn.Commit();
                return true;
            }
            catch (Exception error)
            {
                // The rollback undoes both the insert and the parent flag change.
                oCn.RollBack();
                throw error;
            }
        }

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                //使用自己定义的事务方式
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(((ClsGy_Base_Model)this.oModel).HNumber) + "',HName='" + SqlText(((ClsGy_Base_Model)this.oModel).HName) + "',HShortNumber='" + SqlText(((ClsGy_Base_Model)this.oModel).HShortNumber) + "',HHelpCode='" + SqlText(((ClsGy_Base_Model)this.oModel).HHelpCode) + "',HLevel=" + ((ClsGy_Base_Model)this.oModel).HLevel.ToString() + ",HParentID=" + ((ClsGy_Base_Model)this.oModel).HParentID.ToString() + ",HEndflag=" + Convert.ToString(((ClsGy_Base_Model)this.oModel).HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(((ClsGy_Base_Model)this.oModel).HStopflag ? 1 : 0) + ",HEnglishName='" + SqlText(this.oModel.HEnglishName) + "',HRemark= '" + SqlText(((ClsGy_Base_Model)this.oModel).HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                // Arguments are the table name, the new number and the old number, each number
                // followed by a dot; e.g. new 01 and old 02 give '01.','02.'. This runs after the
                // row's own update.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(((ClsGy_Base_Model)this.oModel).HNumber) + ".','" + SqlText(this.HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Only the current parent gets HEndflag=0; a parent the item was moved away from
                // is not touched here.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + ((ClsGy_Base_Model)this.oModel).HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception error)
            {
                oCn.RollBack();
                throw error;
            }
        }

        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Matches only rows with HStopflag=0 and a different HItemID, so the record being
                // edited never matches itself.
                DataSet dsItem = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (dsItem.Tables[0].Rows.Count == 0) return false;
                // Overwrites oModel.HItemID with the matching row's ID, e.g. checking item 5
                // against number 01 held by item 3 returns true and sets HItemID to 3; when there
                // is no match the model is unchanged.
                this.oModel.HItemID = Convert.ToInt64(dsItem.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception error)
            {
                throw error;
            }
        }

    }

}
