/*
 * Writes company-type (Gy_ComKind) records, which form a tree of codes. AddNew inserts a row, and
 * ModifyByID updates one, renumbers through a stored procedure and clears the parent's end flag.
 * Each of these runs its statements in one oCn transaction and rolls back on any exception.
 * Callers fill oModel, and HOldNumber for ModifyByID, before calling them. HavParentCode looks up
 * a parent row by code and records its ID in oModel.HItemID.
 */
using System;
using System.Data;
using System.Linq;
using Pub_Class;
using Model;
using SQLHelper;
using DBUtility;

namespace DAL
{
    public  class ClsGy_ComKind_Ctl: ClsGy_Base_Ctl
    {
        ClsCN oCn = new ClsCN();
        public ClsGy_ComKind_Model oModel = new ClsGy_ComKind_Model();
        /// <summary>
        /// The record's code before editing. ModifyByID passes it to h_p_Gy_UpdateNumber, so it
        /// must be set before that call.
        /// </summary>
        public String HOldNumber;
        public ClsGy_ComKind_Ctl()
        {
            MvarItemKey = "Gy_ComKind";
            MvarReportTitle = "公司性质设置";
            oModel = new ClsGy_ComKind_Model();
        }
        /// <summary>
        /// Turns null into an empty string and doubles single quotes; for example, 01'A becomes
        /// 01''A. Every text value put into the SQL here goes through it.
        /// </summary>
        private static String SqlStr(String s)
        {
            return s == null ? "" : s.Replace("'", "''");
        }
        //增加
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," + oModel.HParentID +
                    "," + oModel.HLevel + "," + Convert.ToInt16(oModel.HEndFlag) + "," + Convert.ToInt16(oModel.HStopflag) + ",'" + SqlStr(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // Once a child exists, its parent row gets HEndflag=0. If HParentID matches no
                // HItemID, this update changes nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // Undoes both the insert and the parent update together, so a child is never left
                // in place without its parent's flag being cleared.
                oCn.RollBack();
                throw e;
            }
        }
        //修改
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel +
                    ",HParentID=" + oModel.HParentID + ",HEndflag=" + Convert.ToInt16(oModel.HEndFlag) + ",HStopflag=" + Convert.ToInt16(oModel.HStopflag) + ",HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                // Both the new code and the old code get a trailing dot before they are passed,
                // together with the table name; for example, 01.02 and 01.03 become '01.02.' and
                // '01.03.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','"+SqlStr(HOldNumber)+".'", ref ClsPub.sExeReturnInfo);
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
        //判断父编码是否存在
        public override bool HavParentCode(String sCode, long sItemID)
        {
            DataSet DS;
            try
            {
                // Only active rows match, and the row being edited (sItemID) is excluded, so a
                // record cannot count as its own parent. On a match, the found row's HItemID
                // overwrites oModel.HItemID.
                DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID + "", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                else
                {
                    oModel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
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
