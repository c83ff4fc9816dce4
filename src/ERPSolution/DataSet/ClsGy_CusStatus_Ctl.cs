/*
 * Saves customer status records to the Gy_CusStatus table. AddNew inserts the row held in oModel,
 * ModifyByID rewrites an existing row by ID, and HavParentCode looks for another active row with
 * the same number. Callers fill oModel, and HOldNumber before a modify, then call a method. Write
 * methods group their statements in one transaction on oCn, roll back and rethrow when a step
 * throws, and clear HEndflag on the parent row afterwards.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// 客户状态设置的保存修改数据库访问类
    /// </summary>
    public class ClsGy_CusStatus_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// One connection object per instance; the transaction opened in a write method covers
        /// every statement that method sends through it.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Number the row had before editing, passed to h_p_Gy_UpdateNumber by ModifyByID; set it
        /// before that call, since null is sent as an empty string plus a period.
        /// </summary>
        public string HOldNumber;
        public Model.ClsGy_CusStatus_Model oModel = new Model.ClsGy_CusStatus_Model();
        public ClsGy_CusStatus_Ctl()
        {
            // Table name spliced into every SQL statement below.
            MvarItemKey = "Gy_CusStatus";
            MvarReportTitle = "客户状态设置";
            oModel = new Model.ClsGy_CusStatus_Model();
        }
        /// <summary>
        /// Doubles each single quote so the value can sit between quotes in the SQL text, and turns
        /// null into an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        /// <summary>
        /// 新增客户状态设置
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();

                // Booleans are written as 1 or 0 and numbers unquoted; unlike the big-area insert,
                // there is no HAreaID column.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString((oModel.HEndFlag==true?1:0)) + "," + Convert.ToString((oModel.HStopflag == true ? 1 : 0)) + ",'" + SqlText(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // Clears HEndflag on the row whose HItemID equals HParentID; when no row has that
                // ID nothing changes.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                // True is the only value returned; any failure leaves through the catch as an
                // exception.
                return true;
            }
            catch (Exception ex)
            {
                // Undoes the statements already sent in this transaction before rethrowing to the
                // caller.
                oCn.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// 修改客户状态设置
        /// </summary>
        /// <returns></returns>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();

                // Rewrites every editable column of the row with ID sItemID from oModel.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString((oModel.HEndFlag == true ? 1 : 0)) + ",HStopflag=" + Convert.ToString((oModel.HStopflag == true ? 1 : 0)) + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID + "", ref ClsPub.sExeReturnInfo);
                // Both numbers get a trailing period, so new 02 and old 01 are sent as 02. and
                // 01.; this runs inside the same transaction as the update.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Runs after the update, so it is the parent named by the new HParentID whose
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
        /// 判断字典表里替代码或简码是否有客户状态设置表里存在
        /// </summary>
        /// <returns></returns>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Only active rows count, and sItemID keeps the edited row from matching its own
                // number.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID + "", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                // On a match the found row's ID overwrites oModel.HItemID.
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
