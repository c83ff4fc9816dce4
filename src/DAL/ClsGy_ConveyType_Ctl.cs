/*
 * Creates, edits and looks up rows of the Gy_ConveyType code table, which forms a tree through
 * HParentID, HLevel and a leaf flag HEndFlag. Callers fill the public oModel, and before
 * ModifyByID also HOldNumber, then call the method. AddNew and ModifyByID run their statements in
 * one transaction on the class's private connection, rolling back and rethrowing on any error.
 * HavParentCode checks whether another active row already uses a number, and on a match writes
 * that row's id into oModel.HItemID.
 */
using System;
using System.Windows.Forms;
using Pub_Class;
using DBUtility;
using SQLHelper;
using Model;
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
    public class ClsGy_ConveyType_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Private connection, so the BeginTran, Commit and RollBack calls below all act on this
        /// instance's own transaction.
        /// </summary>
        ClsCN oCn = new ClsCN();
        public ClsGy_ConveyType_Model oModel = new ClsGy_ConveyType_Model();
        /// <summary>
        /// Number the row had before editing; ModifyByID passes it to h_p_Gy_UpdateNumber, so it
        /// must be set before that call.
        /// </summary>
        public string HOldNumber;
        public ClsGy_ConveyType_Ctl()
        {
            MvarItemKey = "Gy_ConveyType";
            MvarReportTitle = "运输方式设置";
            oModel = new ClsGy_ConveyType_Model();
        }

        /// <summary>
        /// Doubles each single quote so the text can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; null becomes the empty string.
        /// </summary>
        private static string SqlText(string s)
        {
            return s == null ? "" : s.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // HMakeTime comes from the server's getdate(), and the two booleans are written as
                // 1 or 0.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HMakeTime,HRemark)  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",getdate(),'" + SqlText(oModel.HRemark) + "')", ref  ClsPub.sExeReturnInfo);
                // The parent now has a child, so it is marked as not a leaf in the same
                // transaction as the insert.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref  ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (System.Exception ex)
            {
                // Undoes the insert if the parent update failed, then passes the error on to the
                // caller.
                oCn.RollBack();
                throw ex;
            }
        }
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID, ref  ClsPub.sExeReturnInfo);
                // Both the new and the old number get a trailing dot before being passed, e.g. new
                // 02 and old 01 are sent as 02. and 01.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Marks the row's current parent as non-leaf, as AddNew does.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID,ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (System.Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// Returns true when a row other than sItemID with HStopflag=0 already has number sCode;
        /// stopped rows are ignored, and on a match oModel.HItemID is overwritten with the first
        /// matching id.
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0)
                    return false;
                oModel.HItemID = System.Convert.ToInt64(oDs.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
    }
}
