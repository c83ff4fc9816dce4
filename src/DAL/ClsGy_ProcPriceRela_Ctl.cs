/*
 * Adds and edits rows in the Gy_ProcPriceRela tree, where each row also carries an HMaterID. The
 * public oModel is the only input to the write methods, and HOldNumber must be set before
 * ModifyByID. Each write groups its insert or update, any renumbering and the parent's HEndflag
 * reset into one transaction on oCn. A failed statement rolls the transaction back and rethrows
 * the exception.
 */
using System;
using SQLHelper;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using Pub_Class;
using Model;

namespace DAL
{
    public class ClsGy_ProcPriceRela_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// Every statement and the transaction calls go through this one connection helper, so
        /// BeginTran, Commit and RollBack affect only the statements issued on it.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_ProcPriceRela_Model oModel = new ClsGy_ProcPriceRela_Model();
        public string HOldNumber;
        public ClsGy_ProcPriceRela_Ctl()
        {
            this.MvarItemKey = "Gy_ProcPriceRela"; this.MvarReportTitle = "定额归集设置";
            oModel = new ClsGy_ProcPriceRela_Model();
        }
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Text fields go through SqlText and are quoted. HParentID, HLevel and HMaterID
                // are written unquoted as numbers, and the two flags as 1 or 0: HEndFlag true with
                // HStopflag false gives 1,0.
                oCn.RunProc("Insert into " + this.MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HMaterID)  Values('" + SqlText(this.oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "'," + this.oModel.HMaterID.ToString() + ")", ref ClsPub.sExeReturnInfo);
                // Clearing the parent's end flag after the insert keeps the tree consistent: a row
                // that has children is not marked as an end node.
                oCn.RunProc("Update " + this.MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Unlike the insert, this update omits nothing from the model except HItemID. The
                // row is chosen by sItemID, not by oModel.HItemID.
                oCn.RunProc("Update " + this.MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + this.oModel.HLevel.ToString() + ",HParentID=" + this.oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(this.oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(this.oModel.HStopflag ? 1 : 0) + ",HMaterID=" + this.oModel.HMaterID.ToString() +
                ",HRemark= '" + SqlText(this.oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                ///更新所有下面的子节点
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + this.MvarItemKey + "','" + SqlText(this.oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // The parent is taken from the edited model, so moving a row under a new parent
                // marks that new parent as a non-end node. This happens inside the same
                // transaction as the edit.
                oCn.RunProc("Update " + this.MvarItemKey + " set HEndflag=0 where HItemID=" + this.oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Reverting here undoes the row update and the renumbering together with the
                // parent reset.
                oCn.RollBack();
                throw ex;
            }
        }
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Stopped rows (HStopflag not 0) are ignored. The row whose ID is sItemID is
                // skipped so that an edited record never matches its own number.
                DataSet Ds = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID, this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false; else
                {
                    // Only the first matching row's ID is kept, and it is written into
                    // oModel.HItemID.
                    oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]); return true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
