/*
 * Writes Gy_SellStep records and checks whether a number is already taken by another active row.
 * AddNew and ModifyByID each wrap their statements in a transaction on the shared oCn. After
 * writing the row, each sets HEndflag=0 on the row named by HParentID, and on any error each rolls
 * back and rethrows. Callers fill oModel before either call, and set HOldNumber before ModifyByID,
 * which also passes the new and old numbers to h_p_Gy_UpdateNumber.
 */
using System;
using Model;
using System.Data;
using Pub_Class;
using SQLHelper;
using DBUtility;

namespace DAL
{
    public class ClsGy_SellStep_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// The record's number before editing; ModifyByID sends it to h_p_Gy_UpdateNumber, so it
        /// has to be set before that call.
        /// </summary>
        public string HOldNumber;
        ClsCN oCn = new ClsCN();
        public ClsGy_SellStep_Model oModel = new ClsGy_SellStep_Model();
        public ClsGy_SellStep_Ctl()
            : base()
        {
            MvarItemKey = "Gy_SellStep";
            MvarReportTitle = "销售阶段设置";
            oModel = new ClsGy_SellStep_Model();
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a single-quoted SQL literal, e.g. a'b
        /// becomes a''b; null becomes an empty string, so a null field is stored as ''.
        /// </summary>
        private static string SafeSql(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region 实现明细类的增删改方法
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // HItemID is not in the column list, so the database supplies it; the two flags
                // are written as 1 or 0.
                string sqlStr = "Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark) " +
                                " Values('" + SafeSql(oModel.HNumber) + "','" + SafeSql(oModel.HName) + "','" + SafeSql(oModel.HHelpCode) + "','" +
                            SafeSql(oModel.HShortNumber) + "'," + oModel.HParentID + "," + oModel.HLevel + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," +
                            Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SafeSql(oModel.HRemark) + "')";

                ClsCN oSQLHelper = oCn;
                oSQLHelper.RunProc(sqlStr, ref ClsPub.sExeReturnInfo);
                // Marks the parent as no longer an end node; when no row has the HParentID value,
                // this update changes nothing.
                oSQLHelper.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                // Undoes both the insert and the parent update, so neither is kept on its own.
                oCn.RollBack();
                throw err;
            }
        }
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                ClsCN oSQLHelper = oCn;
                string sqlStr = "Update " + MvarItemKey + " set  HNumber='" + SafeSql(oModel.HNumber) + "',HName='" + SafeSql(oModel.HName) + "',HShortNumber='" + SafeSql(oModel.HShortNumber) + "',HHelpCode='" + SafeSql(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel + ",HParentID=" +
                oModel.HParentID + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + SafeSql(oModel.HRemark) + "' Where HItemID=" + sItemID;
                oSQLHelper.RunProc(sqlStr, ref ClsPub.sExeReturnInfo);
                // Both numbers get a trailing dot before they are passed, e.g. new 01 and old 02
                // are sent as '01.' and '02.'.
                oSQLHelper.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SafeSql(oModel.HNumber) + ".','" + SafeSql(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Runs after the renumbering call, inside the same transaction, so all three
                // statements commit or roll back together.
                oSQLHelper.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                oCn.RollBack();
                throw err;
            }
        }
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Looks for a non-stopped row with the same number other than sItemID itself, so
                // an edited record does not match its own number.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SafeSql(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                // On a match, oModel.HItemID is overwritten with the other row's ID, so a caller
                // that reuses oModel afterwards carries that ID.
                oModel.HItemID = Convert.ToInt64(oDs.Tables[0].Rows[0]["HItemID"]);

                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        #endregion
    }
}
