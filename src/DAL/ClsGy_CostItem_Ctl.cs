/*
 * Writes cost-item rows to the Gy_CostItem table for the base control class. The caller fills the
 * public oModel, plus HOldNumber before an edit, and then calls AddNew or ModifyByID. Each of
 * these runs its statements in one transaction on the shared oCn, commits on success, and on any
 * exception rolls back and rethrows. Both end by setting HEndflag to 0 on the row whose HItemID
 * equals the model's HParentID. HavParentCode checks whether another active row already uses a
 * given number.
 */
using System;
using SQLHelper;

namespace DAL
{
    public class ClsGy_CostItem_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// The number the row had before editing; ModifyByID passes it to h_p_Gy_UpdateNumber next
        /// to the new number, so it must be set before that call.
        /// </summary>
        public string HOldNumber;
        ClsCN oCn = new ClsCN();
        public Model.ClsGy_CostItem_Model oModel = new Model.ClsGy_CostItem_Model();
        public ClsGy_CostItem_Ctl()
    
            : base()
        {
            MvarItemKey = "Gy_CostItem";
            MvarReportTitle = "成本项目设置";
            oModel = new Model.ClsGy_CostItem_Model();
        }

        private static string SqlText(object sValue)
        {
            return Convert.ToString(sValue).Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // oCN, uCN and tCN are only other references to oCn, so every statement runs on
                // the connection and transaction that BeginTran opened.
                ClsCN oCN = oCn;
                // Text columns pass through SqlText and are quoted; HParentID, HLevel and
                // HAccountID are written unquoted, and each flag becomes 1 or 0.
                string mSQl = "Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HAccountID,HCostType,HCostObj) " +
                  " Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" +
                  SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," +
                   Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "'," + oModel.HAccountID + ",'" + SqlText(oModel.HCostType) + 
                   "','" + SqlText(oModel.HCostObj) + "')";
                oCN.RunProc(mSQl, ref Pub_Class.ClsPub.sExeReturnInfo);

                ClsCN uCN = oCn;
                // This runs in the same transaction as the insert, so if it fails the new row is
                // rolled back too; if no row has that HItemID, nothing changes.
                mSQl = "Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID;
                uCN.RunProc(mSQl, ref Pub_Class.ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception E)
            {
                oCn.RollBack();
                throw E;
            }


        }


        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                ClsCN oCN = oCn;
                // Every editable column, including HAccountID, HCostType and HCostObj, is
                // overwritten from oModel for the row given by sItemID, not by oModel.HItemID.
                string mSQl = "Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" +
                 SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" +
                  Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) +
                  ",HAccountID=" + oModel.HAccountID.ToString() + ",HCostType='" + SqlText(oModel.HCostType) + "',HCostObj='" + SqlText(oModel.HCostObj) +
                  "',HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID;
                oCN.RunProc(mSQl, ref Pub_Class.ClsPub.sExeReturnInfo);

                ClsCN tCN = oCn;
                // Both numbers get a trailing dot, e.g. new 01.02 and old 01.01 are passed as
                // '01.02.' and '01.01.'; a null HOldNumber becomes '.'.
                mSQl = "exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'";
                tCN.RunProc(mSQl, ref Pub_Class.ClsPub.sExeReturnInfo);

                ClsCN uCN = oCn;
                mSQl = "Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID;
                uCN.RunProc(mSQl, ref Pub_Class.ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception E)
            {
                oCn.RollBack();
                throw E;
            }


        }

        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Excluding sItemID keeps the row being edited from matching itself, and stopped
                // rows are not counted.
                System.Data.DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey +
                    " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return false;
                // On a match, the found row's HItemID overwrites oModel.HItemID.
                oModel.HItemID = Convert.ToInt64(ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception E)
            {
                throw E;
            }
        }

    }
}
