/*
 * Maintains the Xt_MainMenuSet tree from the public oModel field. The save logic matches the other
 * tree controllers, with two more flags, HShowFlag and HSelFlag, written through
 * ClsPub.BoolToString. AddNew and ModifyByID each run their statements in one transaction on oCn,
 * and any exception rolls them all back before being rethrown. ModifyByID needs HOldNumber set to
 * the number before editing. HavParentCode reports whether another active row already has a
 * number.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DBUtility;
using Pub_Class;
using SQLHelper;

namespace DAL
{
    /// <summary>
    ///  数据访问控制基类
    /// </summary>
    public class ClsXt_MainMenuSet_Ctl : ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();

        /// <summary>
        /// 此控制类应用的基本数据模型
        /// </summary>
        public Model.ClsXt_MainMenuSet_Model oModel = new Model.ClsXt_MainMenuSet_Model();

        /// <summary>
        /// Number before the edit; ModifyByID sends it with a trailing dot to h_p_Gy_UpdateNumber.
        /// </summary>
        public string HOldNumber;

        public ClsXt_MainMenuSet_Ctl()
        {
            MvarItemKey = "Xt_MainMenuSet";
            MvarReportTitle = "主菜单设置";
            oModel = new Model.ClsXt_MainMenuSet_Model();
        }

        /// <summary>
        /// Doubles single quotes in text values; null becomes an empty string.
        /// </summary>
        private static string QuoteSql(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 添加操作
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                // Begun before the insert so the insert and the parent update commit or roll back
                // together.
                oCn.BeginTran();

                // HEndFlag and HStopflag are written as 1 or 0 inline, while the two menu flags go
                // through ClsPub.BoolToString unquoted.
                string sSql = "Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber"
                       + ",HParentID,HLevel,HEndFlag"
                       + ",HStopflag,HRemark,HShowFlag,HSelFlag) "
                       + " Values('"
                       + QuoteSql(oModel.HNumber) + "','" + QuoteSql(oModel.HName)
                       + "','" + QuoteSql(oModel.HHelpCode)
                       + "','" + QuoteSql(oModel.HShortNumber)
                       + "'," + oModel.HParentID
                       + "," + oModel.HLevel
                       + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ","
                       + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'"
                       + QuoteSql(oModel.HRemark) + "',"
                       + ClsPub.BoolToString(oModel.HShowFlag) + ","
                       + ClsPub.BoolToString(oModel.HSelFlag) + ")";
                // This insert uses the RunProc overload without the return-info argument, so
                // ClsPub.sExeReturnInfo is not passed here.
                oCn.RunProc(sSql);

                // Marks the parent as no longer a last-level node now that it has a child.
                sSql = "Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID;
                oCn.RunProc(sSql, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return (true);
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Updates a row based on the primary key value.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                //更新
                oCn.BeginTran();

                // Overwrites every editable column of row sItemID, including parent and level, so
                // a re-parented menu item is saved by this one statement.
                string sSql = "Update " + MvarItemKey + " set  HNumber='" + QuoteSql(oModel.HNumber) + "'"
                      + ",HName='"
                      + QuoteSql(oModel.HName) + "'"
                      + ",HShortNumber='" + QuoteSql(oModel.HShortNumber) + "'"
                     + ",HShowFlag=" + ClsPub.BoolToString(oModel.HShowFlag)
                     + ",HSelFlag=" + ClsPub.BoolToString(oModel.HSelFlag)
                      + ",HHelpCode='" + QuoteSql(oModel.HHelpCode) + "'"
                      + ",HLevel=" + oModel.HLevel
                      + ",HParentID=" + oModel.HParentID
                      + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0)
                      + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0)
                      + ",HRemark= '" + QuoteSql(oModel.HRemark) + "'"
                      + " Where HItemID=" + sItemID;
                oCn.RunProc(sSql, ref ClsPub.sExeReturnInfo);

                //修改编码
                sSql = "exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','"
                       + QuoteSql(oModel.HNumber) + ".','" + QuoteSql(HOldNumber) + ".'";
                // Called after the row update with new and old numbers, each given a trailing dot,
                // e.g. '02.' and '01.'.
                oCn.RunProc(sSql, ref ClsPub.sExeReturnInfo);

                //更新上一级目录为无末级目录
                sSql = "Update " + MvarItemKey + " set HEndflag=0 where HItemID="
                       + oModel.HParentID;
                // Only the new parent's leaf flag is cleared; the previous parent is not changed.
                oCn.RunProc(sSql, ref ClsPub.sExeReturnInfo);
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
        /// 判断编码是否存在，存在时取得其ID
        /// </summary>
        /// <param name="sCode"></param>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet objDs = null;

                //内部编码是不是存在
                objDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='"
                    + QuoteSql(sCode) + "' and HItemID<>" + sItemID
                    , MvarItemKey, ref ClsPub.sExeReturnInfo);
                // Stopped rows and row sItemID itself are excluded, so editing a row without
                // changing its number gives false.
                if (objDs.Tables[0].Rows.Count == 0)
                    return false;
                else
                {
                    // A hit replaces oModel.HItemID with the id of the other row, so save the
                    // edited row's id beforehand if it is still needed.
                    oModel.HItemID = Convert.ToInt64(objDs.Tables[0].Rows[0]["HItemID"]);
                    return true;
                }

            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
