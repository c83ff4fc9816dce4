/*
 * Inserts and updates rows of the Xt_PrintBill table from the values in oModel, each inside its
 * own transaction on a private ClsCN connection. MvarItemKey supplies the table name to both
 * statements, and SqlText quotes the text values.
 */
using System;
using SQLHelper;
using Model;
using DBUtility;
using Pub_Class;

namespace DAL
{
    public class ClsXt_PrintBill_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Connection object used by both AddNew and ModifyByID.
        /// </summary>
        ClsCN oCn = new ClsCN();
        public ClsXt_PrintBill_Model oModel = new ClsXt_PrintBill_Model();
        public string HOldNumber;

        public ClsXt_PrintBill_Ctl()
        {
            MvarItemKey = "Xt_PrintBill";
            MvarReportTitle = "打印记录表";
            oModel = new ClsXt_PrintBill_Model();
        }

        /// <summary>
        /// Convert.ToString turns null into an empty string, so a missing value is written as '';
        /// single quotes are doubled, e.g. a'b becomes a''b.
        /// </summary>
        private static string SqlText(object oValue)
        {
            return Convert.ToString(oValue).Replace("'", "''");
        }

        /// <summary>
        /// 保存更改数据
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // HCardID is spliced in unquoted, so it must render as a number, while HPrintDate
                // is sent as quoted text.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HPrintType,HPrintMan,HPrintDate,HCardID)  Values('" + SqlText(oModel.HPrintType) + "','"
                    + SqlText(oModel.HPrintMan) + "','" + SqlText(oModel.HPrintDate) + "'," + oModel.HCardID + ")", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rolls back, then rethrows, so a failed insert never returns false.
                oCn.RollBack();

                throw ex;
            }
        }
        /// <summary>
        /// 修改数据
        /// </summary>

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Changes only the row whose HItemID equals sItemID; if none matches, nothing
                // changes and true is still returned.
                oCn.RunProc("Update " + MvarItemKey + " set  HPrintType='" + SqlText(oModel.HPrintType) + "',HPrintMan='" + SqlText(oModel.HPrintMan) + "',HPrintDate='" + SqlText(oModel.HPrintDate) + "',HCardID=" +
                oModel.HCardID + " Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();

                throw ex;
            }
        }
        #region  虚拟方法
        /// <summary>
        /// Always returns true, whatever sCode and sItemID are.
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            return true;
        }

        #endregion
    }
}
