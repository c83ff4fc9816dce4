/*
 * Writes Gy_StockOutStyle rows from the public oModel: AddNew inserts one, ModifyByID rewrites one
 * by HItemID, and HavParentCode looks for another active row with the same code. Each write opens
 * a transaction on oCn and changes the row first. It then sets HEndflag=0 on the row named by
 * HParentID and commits, or rolls back and rethrows on an exception. ModifyByID also uses
 * HOldNumber, which should hold the code as it was before editing.
 */
using System;
using System.Data;
using System.Windows.Forms;

using SQLHelper;
using Pub_Class;
using Model;
using DBUtility;
namespace DAL
{
    public class ClsGy_StockOutStyle_Ctl:ClsGy_Base_Ctl
    {
        /// <summary>
        /// 备份编辑前的数据
        /// </summary>
        public string HOldNumber;
        /// <summary>
        /// Connection helper whose transaction calls wrap the statements of each write.
        /// </summary>
        SQLHelper.ClsCN oCn = new ClsCN();
        /// <summary>
        /// 数据实例
        /// </summary>
        public ClsGy_StockOutStyle_Model oModel =new ClsGy_StockOutStyle_Model();
        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsGy_StockOutStyle_Ctl()
        {
            this.MvarItemKey="Gy_StockOutStyle";
            this.MvarReportTitle="出库类型设置";
            // Replaces the initializer's model, so every new controller begins with an empty one.
            oModel = new ClsGy_StockOutStyle_Model();
        }
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string sValue)
        {
            // Doubles single quotes, e.g. a'b becomes a''b; null becomes an empty string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        #region 增加操作
        /// <summary>
        /// 增加操作
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                // Both statements of the insert run in one transaction and succeed or fail
                // together.
                this.oCn.BeginTran();
                // Strings are escaped and quoted, flags written as 1 or 0, e.g. HParentID 4,
                // HLevel 2, HEndFlag true, HStopflag false give 4,2,1,0.
                this.oCn.RunProc("Insert into " + this.MvarItemKey + 
                    "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('"
                            + EscapeSql(this.oModel.HNumber) + "','" + EscapeSql(this.oModel.HName) + "','"
                            + EscapeSql(this.oModel.HHelpCode) + "','" + EscapeSql(this.oModel.HShortNumber) + "',"
                            + this.oModel.HParentID .ToString()+ "," + this.oModel.HLevel.ToString() + "," 
                            + Convert.ToString((this.oModel.HEndFlag == true ? 1 : 0)) + "," +  Convert.ToString((this.oModel.HStopflag == true ? 1 : 0)) + ",'"
                            + EscapeSql(this.oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);

                // The new row's parent gets HEndflag=0; with HParentID 0, only a row whose HItemID
                // is 0 could change.
                this.oCn.RunProc("Update " + this.MvarItemKey + " set HEndflag=0 where HItemID=" + this.oModel.HParentID, ref ClsPub.sExeReturnInfo);
                this.oCn.Commit();
                return true;

            }
            catch (Exception exp)
            {
                // Rolls back the pending statements before passing the exception on.
                this.oCn.RollBack();
                throw exp;
            }
        }
        #endregion
        #region 修改操作
        /// <summary>
        /// 修改操作
        /// </summary>
        /// <param name="sItemID">记录ID</param>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                this.oCn.BeginTran();
                // Every column is set from oModel. The next statement passes the new and old codes
                // to h_p_Gy_UpdateNumber with a dot appended to each, e.g. 02.01 and 02.03 become
                // '02.01.' and '02.03.'; an unset HOldNumber is sent as '.'.
                this.oCn.RunProc("Update " + this.MvarItemKey + " set  HNumber='" + EscapeSql(this.oModel.HNumber) + "',HName='" 
                        + EscapeSql(this.oModel.HName) + "',HShortNumber='"
                        + EscapeSql(this.oModel.HShortNumber) + "',HHelpCode='" + EscapeSql(this.oModel.HHelpCode) + "',HLevel=" + this.oModel.HLevel.ToString() 
                        + ",HParentID=" + this.oModel.HParentID.ToString() + ",HEndflag="
                        + Convert.ToString((this.oModel.HEndFlag == true ? 1 : 0)) + ",HStopflag=" + Convert.ToString((this.oModel.HStopflag == true ? 1 : 0))
                        + ",HRemark= '" + EscapeSql(this.oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                //判断是否编码修改，是就更新明细表
                this.oCn.RunProc("exec h_p_Gy_UpdateNumber '" + this.MvarItemKey + "','" + EscapeSql(this.oModel.HNumber) + ".','" + EscapeSql(this.HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Runs after the row update, so the parent marked is the one named by the new
                // HParentID; no other row's HEndflag changes here.
                this.oCn.RunProc("Update " + this.MvarItemKey + " set HEndflag=0 where HItemID=" + this.oModel.HParentID, ref ClsPub.sExeReturnInfo);
                // Commits the row update, the number update and the parent update together.
                this.oCn.Commit();
                return true;

            }
            catch (Exception exp)
            {
                this.oCn.RollBack();
                throw exp;
            }
        }
        #endregion
        #region 是否存在相同代码的记录号有返回true,在记录ID号
        /// <summary>
        /// 是否存在相同代码的记录号有返回true,在记录ID号
        /// </summary>
        /// <param name="sCode"></param>
        /// <returns></returns>
        public override bool HavParentCode(string sCode,long sItemID)
        {
            try
            {
                // Only active rows (HStopflag=0) count, and the row with the given sItemID is
                // excluded, so a record does not clash with itself.
                DataSet Ds = this.oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HStopflag=0 and HNumber='" + EscapeSql(sCode) + "' and HItemID<>" + sItemID, this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                // The found row's HItemID replaces oModel.HItemID, letting the caller see which
                // record holds the code.
                this.oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
        #endregion

    }
}
