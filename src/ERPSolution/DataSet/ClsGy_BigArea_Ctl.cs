/*
 * Saves big-area records to the Gy_BigArea table. AddNew inserts the row held in oModel,
 * ModifyByID rewrites an existing row by ID, and HavParentCode looks for another active row with
 * the same number. Callers fill oModel, and also HOldNumber before a modify, then call a method.
 * Each write method runs its statements in one transaction on the instance's oCn and rolls back
 * and rethrows when a step throws. After each write, the row named by HParentID has its HEndflag
 * cleared.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// 大区设置的保存修改数据库访问类
    /// </summary>
    public class ClsGy_BigArea_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// One connection object per instance. BeginTran, RunProc, Commit and RollBack all go
        /// through it, so the transaction a write method opens covers every statement that method
        /// sends.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Number the row had before editing. ModifyByID passes it to h_p_Gy_UpdateNumber beside
        /// the new number, so set it before that call; a null value is sent as an empty string
        /// followed by a period.
        /// </summary>
        public string HOldNumber;
        public Model.ClsGy_BigArea_Model oModel = new Model.ClsGy_BigArea_Model();
        public ClsGy_BigArea_Ctl()
        {
            // Table name spliced into every SQL statement below, so all queries here target
            // Gy_BigArea.
            MvarItemKey = "Gy_BigArea";
            MvarReportTitle = "大区设置";
            oModel = new Model.ClsGy_BigArea_Model();
        }
        /// <summary>
        /// Doubles each single quote so the value can sit between quotes in the built SQL text, and
        /// turns null into an empty string; for example it's becomes it''s.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        /// <summary>
        /// 新增大区设置
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();

                // Text fields go in quoted through SqlText and numeric fields unquoted. The
                // booleans are written as 1 or 0, so HEndFlag true gives 1.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HAreaID)  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString((oModel.HEndFlag==true?1:0)) + "," + Convert.ToString((oModel.HStopflag == true ? 1 : 0)) + ",'" + SqlText(oModel.HRemark) + "'," + oModel.HAreaID.ToString() + ")", ref ClsPub.sExeReturnInfo);
                // Clears HEndflag on the row whose HItemID equals the new row's HParentID; when no
                // row has that ID the update changes nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                // True is the only value returned; any failure leaves through the catch as an
                // exception.
                return true;
            }
            catch (Exception ex)
            {
                // Undoes the statements already sent in this transaction before the exception goes
                // back to the caller.
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// 修改大区设置
        /// </summary>
        /// <returns></returns>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();

                // Rewrites every editable column of the row with ID sItemID from oModel, HAreaID
                // included.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString((oModel.HEndFlag == true ? 1 : 0)) + ",HStopflag=" + Convert.ToString((oModel.HStopflag == true ? 1 : 0)) + ",HAreaID=" + oModel.HAreaID.ToString()  + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID + "", ref ClsPub.sExeReturnInfo);
                // Both numbers get a trailing period before being passed; for example new 0102 and
                // old 0101 are sent as 0102. and 0101. This runs inside the same transaction as
                // the row update.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Runs after the update, so the parent named by the new HParentID is the one whose
                // HEndflag is cleared.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// 判断字典表里替代码或简码是否有大区设置表里存在
        /// </summary>
        /// <returns></returns>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Only active rows with HStopflag=0 count, and sItemID excludes the row being
                // edited so its own number is not reported as a clash.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID + "", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                // On a match the found row's ID overwrites oModel.HItemID, so the caller can see
                // which row holds the number.
                oModel.HItemID = Convert.ToInt64(oDs.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
    }
}
