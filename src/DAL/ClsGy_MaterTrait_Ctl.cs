/*
 * Writes material-trait records to the Gy_MaterTrait table, a tree in which each row has a parent
 * ID, a level and an end (leaf) flag. AddNew and ModifyByID take every value from the public
 * oModel field, which the caller fills first. Each runs its statements inside one transaction on
 * oCn, and on any failure it rolls back and rethrows. Both methods set HEndflag=0 on the parent
 * row, so that parent is no longer marked as a leaf. ModifyByID also needs HOldNumber set to the
 * number as it was before the edit. HavParentCode looks for another active row with a given number
 * and, if it finds one, stores that row's ID in oModel.
 */
using System;
using System.Data;

using SQLHelper;
using DBUtility;
using Model;
using Pub_Class;
using Pub_Control;
namespace DAL
{
    /// <summary>
    /// /重载基础类，专门针对自己项目
    /// </summary>
    public class ClsGy_MaterTrait_Ctl : ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        public Model.ClsGy_MaterTrait_Model oModel = new ClsGy_MaterTrait_Model();
        /// <summary>
        /// Must hold the record's number from before the edit when ModifyByID runs, because it is
        /// passed to h_p_Gy_UpdateNumber alongside the new number.
        /// </summary>
        public string HOldNumber;
        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsGy_MaterTrait_Ctl()
        {
            MvarItemKey = "Gy_MaterTrait";
            MvarReportTitle = "物料特性设置";
            oModel = new ClsGy_MaterTrait_Model();
        }
        /// <summary>
        /// 重载增加方法
        /// </summary>        
        public override Boolean AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Text values are escaped and quoted, IDs and levels are written as plain numbers,
                // and the two flags become 1 or 0. HItemID is not part of the column list.
                oCn.RunProc("Insert into " + MvarItemKey + 
                    "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark) "+
                    " Values('" + SqlEscape(oModel.HNumber) + "','" + SqlEscape(oModel.HName) + "','" + SqlEscape(oModel.HHelpCode) + "','" + SqlEscape(oModel.HShortNumber) + "'," + oModel.HParentID.ToString()
                    + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag==true ? 1 : 0)+ 
                    "," + Convert.ToString(oModel.HStopflag == true?1 : 0)
                    + ",'" + SqlEscape(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // Clears the end flag on the row whose ID is the new record's HParentID, inside
                // the same transaction as the insert.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                // The commit comes after both statements, so the insert and the parent update
                // succeed or fail together.
                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                oCn.RollBack();
                throw Err;
            }
        }
        /// <summary>
        /// 修改记录
        /// </summary>
        /// <param name="sItemID">序号</param>        
        public override Boolean ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey +
                       " set  HNumber='" + SqlEscape(oModel.HNumber) + "',HName='" + SqlEscape(oModel.HName) + "',HShortNumber='" + SqlEscape(oModel.HShortNumber)
                       + "',HHelpCode='" + SqlEscape(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString()
                       + ",HEndflag=" + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",HRemark= '" + SqlEscape(oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                // Both numbers get a trailing dot before they are passed. For example, a new
                // number 01.02 with an old number 01.01 is sent as '01.02.' and '01.01.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + this.MvarItemKey + "','" + SqlEscape(oModel.HNumber) + ".','" + SqlEscape(this.HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Runs after the main update, so the parent referenced by the edited row is marked
                // as a non-leaf. Only that current parent is touched here.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                oCn.RollBack();
                throw Err;
            }
        }

        /// <summary>
        /// 判断代码是否存在
        /// </summary>
        /// <param name="sCode">代码</param>
        /// <param name="sItemID">ID</param>
        public override Boolean HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // HStopflag=0 limits the search to active rows, and HItemID<>sItemID leaves out
                // the record being checked. For example, checking ID 7 against number A1 while row
                // 9 also uses A1 finds row 9.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlEscape(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                // This overwrites oModel.HItemID with the ID of the matching row, for example 9 in
                // the case above. Callers that still need the edited record's own ID must read it
                // before this call.
                oModel.HItemID = Convert.ToInt64(oDs.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }  

        /// <summary>
        /// Doubles single quotes so a text value stays inside its SQL literal. A null value is
        /// returned unchanged.
        /// </summary>
        private static string SqlEscape(string sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }
    }
}
