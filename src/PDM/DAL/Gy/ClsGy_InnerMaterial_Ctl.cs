/*
 * Writes rows of the Gy_InnerMaterial table, whose records form a tree linked by HParentID. AddNew
 * and ModifyByID build their SQL from oModel's fields and run all their statements in one
 * transaction on oCn. After writing, each marks the parent row as no longer a leaf by setting its
 * HEndflag to 0, and any exception rolls the transaction back and rethrows. ModifyByID also calls
 * h_p_Gy_UpdateNumber with the new number and HOldNumber, so the caller must set HOldNumber before
 * calling it. HavParentCode tells whether another active row already uses a number and, if so,
 * writes that row's HItemID into oModel.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class ClsGy_InnerMaterial_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Holds the record's number before editing; ModifyByID passes it to the stored procedure,
        /// and nothing in this class sets it.
        /// </summary>
        public string HOldNumber;
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public Model.ClsGy_InnerMaterial_Model oModel = new Model.ClsGy_InnerMaterial_Model();
        public ClsGy_InnerMaterial_Ctl()
        {
            MvarItemKey = "Gy_InnerMaterial";
            MvarReportTitle = "填充材质";
            oModel = new Model.ClsGy_InnerMaterial_Model();
        }

        /// <summary>
        /// Turns a value into text for a quoted SQL literal: null becomes an empty string, and each
        /// single quote is doubled, so 12'3 becomes 12''3.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                //  多数据库使用多个连接进行数据库操作时需要使用事务
                oCn.BeginTran();
                // HItemID is not in the column list, so the insert leaves that column to the
                // table. The flags are written as 1 or 0.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('"+SqlText(((ClsGy_Base_Model)oModel).HNumber) + "','" + SqlText(((ClsGy_Base_Model)oModel).HName) + "','" + SqlText(((ClsGy_Base_Model)oModel).HHelpCode)
                    + "','" + SqlText(((ClsGy_Base_Model)oModel).HShortNumber) + "'," + ((ClsGy_Base_Model)oModel).HParentID.ToString() + "," + ((ClsGy_Base_Model)oModel).HLevel.ToString() + "," + Convert.ToString(((ClsGy_Base_Model)oModel).HEndFlag ? 1 : 0) + "," + Convert.ToString(((ClsGy_Base_Model)oModel).HStopflag ? 1 : 0) + ",'" + SqlText(((ClsGy_Base_Model)oModel).HRemark) + "')",
                    ref ClsPub.sExeReturnInfo);

                // The parent now has a child, so its end (leaf) flag is cleared. If no row has
                // HItemID equal to HParentID, for example 0 for a top-level item, the update
                // changes nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + ((ClsGy_Base_Model)oModel).HParentID, ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (System.Exception er)
            {
                // Undoes the insert or update together with the parent flag change, so neither
                // half stays in the table alone.
                oCn.RollBack();
                throw er;
            }
        }

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(((ClsGy_Base_Model)oModel).HNumber) + "',HName='" + SqlText(((ClsGy_Base_Model)oModel).HName) + "',HShortNumber='" + SqlText(((ClsGy_Base_Model)oModel).HShortNumber) +
                    "',HHelpCode='" + SqlText(((ClsGy_Base_Model)oModel).HHelpCode) + "',HLevel=" + ((ClsGy_Base_Model)oModel).HLevel.ToString()
                    + ",HParentID=" + ((ClsGy_Base_Model)oModel).HParentID.ToString() + ",HEndflag=" + Convert.ToString(((ClsGy_Base_Model)oModel).HEndFlag ? 1 : 0)
                    + ",HStopflag=" + Convert.ToString(((ClsGy_Base_Model)oModel).HStopflag ? 1 : 0) + ",HRemark= '" + SqlText(((ClsGy_Base_Model)oModel).HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);

                // Both the new and the old number get a trailing dot before they are passed; for
                // new 01 and old 02, the call receives '01.' and '02.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(((ClsGy_Base_Model)oModel).HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // The parent given in the edited model is marked as having children, the same as
                // in AddNew.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + ((ClsGy_Base_Model)oModel).HParentID, ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (System.Exception er)
            {
                oCn.RollBack();
                throw er;
            }
        }
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                //二级唯一性
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                //get back Exist Parent sItemID
                ((ClsGy_Base_Model)oModel).HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (System.Exception er)
            {
                throw er;
            }

        }
    }
}
