/*
 * Saves records of the Gy_Collect table, the collector settings, which form a tree through
 * HParentID and HLevel. AddNew and ModifyByID take their values from the public oModel, and
 * ModifyByID also needs HOldNumber to hold the code the record had before editing. Each write runs
 * inside a transaction on this class's own ClsCN connection, and both writes clear HEndflag on the
 * parent row so the parent is no longer marked as a leaf. HavParentCode checks whether another
 * active row already uses a given code. Every string value goes through SqlText before it is
 * placed into the SQL text.
 */
using System.Data;
using System;         
using SQLHelper;
using Model;
using System.Windows.Forms;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 3.1.1.1     采集器设置From层
    /// </summary>
    public class ClsGy_Collect_Ctl : DBUtility.ClsGy_Base_Ctl
    {       	
        /// <summary>
        /// BeginTran, Commit and RollBack are all called on this one instance, so every statement
        /// inside a method shares the same transaction.
        /// </summary>
        ClsCN oCn=new ClsCN();            
        public ClsGy_Collect_Model oModel=new ClsGy_Collect_Model();  
        /// <summary>
        /// 重取旧编码
        /// </summary>
        public string HOldNumber;
    
        public ClsGy_Collect_Ctl()
        {
            MvarItemKey = "Gy_Collect";
            MvarReportTitle = "采集器设置";
            oModel = new ClsGy_Collect_Model();            
        }
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string sValue)
        {
            // Doubling single quotes keeps a value such as A'B inside a SQL literal as A''B; null
            // passes through and is concatenated as an empty string.
            return sValue == null ? null : sValue.Replace("'", "''");
        }
        /// <summary>
        /// 保存数据
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Boolean flags are written as 1 or 0, and the numeric IDs are concatenated
                // unquoted, so HParentID, HLevel and HBuildingID must hold numbers.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HBuildingID)  "
                        + "Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "',"
                        + "" + oModel.HParentID + "," + oModel.HLevel + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0)
                        + ",'" + SqlText(oModel.HRemark) + "'," + oModel.HBuildingID + ")", ref ClsPub.sExeReturnInfo);
                // The parent loses its leaf flag once it gains a child; for a top-level item whose
                // HParentID matches no row, this update changes nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "",ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                // The rollback undoes the insert as well, so a failed parent update never leaves a
                // half-saved child; the exception is then rethrown to the caller.
                oCn.RollBack();
                throw err;
            }

        }
        /// <summary>
        /// 修改数据
        /// </summary>
        /// <returns></returns>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();

                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber)
                         + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel + ",HParentID=" + oModel.HParentID + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0)
                        + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HBuildingID=" + oModel.HBuildingID +",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID + "", ref ClsPub.sExeReturnInfo);
                // The new and old codes are each passed with a trailing dot appended, for example
                // "01.02." and "01.01."; HOldNumber must be set before calling or the old code is
                // sent as just ".".
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // This runs after the move, so a record given a new parent marks that new parent
                // as non-leaf within the same transaction.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                oCn.RollBack();
                throw err;
            }

        }
        /// <summary>
        /// 是否存在重复代码
        /// </summary>
        /// <param name="sCode"></param>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Only rows with HStopflag=0 count, and the row being edited is excluded by
                // HItemID, so saving a record under its own unchanged code is not a duplicate.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID + "", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // Worked case: editing item 7 with code "01" while active item 3 also has "01"
                // returns true and sets oModel.HItemID to 3.
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                else
                    oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                // When several rows match, oModel.HItemID takes the first row the query returns.
                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }
    }
}
