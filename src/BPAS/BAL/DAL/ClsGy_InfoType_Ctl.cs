/*
 * Maintains the Gy_InfoType tree of info types by running SQL text on one ClsCN connection. The
 * caller fills oModel before calling AddNew or ModifyByID. Each of those runs its statements in
 * one transaction and rolls back and rethrows on any exception. Each ends by clearing HEndflag on
 * the parent row named by oModel.HParentID. ModifyByID also needs HOldNumber set to the row's
 * previous number so that the stored procedure receives both old and new numbers. HavParentCode
 * checks for a duplicate number and, on a hit, writes the found row's HItemID into oModel.
 */
using System;
using System.Linq;
using System.Data;
using Pub_Class;
using DBUtility;
using SQLHelper;

namespace DAL
{
    /// <summary>
    /// 情报类型设置构建类
    /// </summary>
    public class ClsGy_InfoType_Ctl : ClsGy_Base_Ctl
    {

        /// <summary>
        /// Connection used by every method here; BeginTran, Commit and RollBack all act on this
        /// same instance.
        /// </summary>
        ClsCN oCn = new ClsCN();
        /// <summary>
        /// Caller fills this before AddNew or ModifyByID, and HavParentCode writes a found HItemID
        /// back into it.
        /// </summary>
        public Model.ClsGy_InfoType_Model oModel = new Model.ClsGy_InfoType_Model();
        /// <summary>
        /// 原有非用报错典型  HOldNumber=oViewObject.Doc.HOldNumber;
        /// </summary>
        public string HOldNumber;

        public ClsGy_InfoType_Ctl()
        {
            // Table name spliced into every SQL statement of this class.
            MvarItemKey = "Gy_InfoType";
            MvarReportTitle = "情报类型";
            oModel = new Model.ClsGy_InfoType_Model();
        }

        /// <summary>
        /// Doubles each single quote so the text can sit inside a SQL string literal, e.g. a'b
        /// becomes a''b; null becomes an empty string.
        /// </summary>
        private static string SqlStr(string s)
        {
            return s == null ? "" : s.Replace("'", "''");
        }
 
         
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Numeric columns are written unquoted and the two booleans are written as 1 or 0.
                oCn.RunProc("Insert into " + MvarItemKey +
              "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark) " +
              " Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," +
              oModel.HParentID + "," + oModel.HLevel + "," + (oModel.HEndFlag ? "1" : "0") + "," +
              (oModel.HStopflag ? "1" : "0") + ",'" + SqlStr(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);

                // Once a child is added the parent is no longer an end node, so its HEndflag is
                // cleared in the same transaction.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw e;
            }
        }

        /// <summary>
        /// 根据ID修改数据，并更新下级编号
        /// </summary>
        /// <param name="sItemID">单据编号ID</param>
        /// <returns>成功返回true</returns>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) +
                  "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) +
                  "',HLevel=" + oModel.HLevel + ",HParentID=" + oModel.HParentID + ",HEndflag=" + (oModel.HEndFlag ? "1" : "0") +
                  ",HStopflag=" + (oModel.HStopflag ? "1" : "0") +
                  ",HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                // A trailing dot is appended to both numbers before they are passed, e.g. new
                // number 01 and old number 02 are sent as '01.' and '02.'; HOldNumber must already
                // hold the previous number.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" +
                    MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);

                // Clears the end flag of whichever parent the row now points to, which also covers
                // a row moved under a new parent.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw e;
            }

        }
        /// <summary>
        /// 检查是否存在该编号,存在返回真；
        /// </summary>
        /// <param name="sItemID"></param>
        /// <param name="sCode"></param>
        /// <returns></returns>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {

                // Only active rows (HStopflag=0) count, and the row with sItemID is excluded, so
                // an edited row keeping its own number does not match itself.
                DataSet ods = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and " +
                    "HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ods.Tables[0].Rows.Count == 0)
                    return false;

                // On a match, the first row's HItemID overwrites oModel.HItemID, letting the
                // caller find the conflicting row.
                oModel.HItemID = Convert.ToInt64(ods.Tables[0].Rows[0]["HItemID"]);
                return true;

            }
            catch (Exception e)
            {
                throw e;
            }

        }

      
    }
}
