/*
 * Saves and edits one record of the Gy_SellTool table, whose records link to a parent through
 * HParentID, using SQL text built from the public oModel. Callers fill oModel, and set HOldNumber
 * before an edit, then call AddNew or ModifyByID. Each of these runs its statements in one
 * transaction and rolls back and rethrows on error. HavParentCode checks whether another active
 * record already uses a number and, on a match, writes that record's HItemID into oModel.
 */
using System;
using System.Data;
using DBUtility;
using Pub_Class;
using Model;
namespace DAL
{
    public class ClsGy_SellTool_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Number before the edit; ModifyByID passes it to h_p_Gy_UpdateNumber, so it must be set
        /// first.
        /// </summary>
        public string HOldNumber;
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_SellTool_Model oModel = new ClsGy_SellTool_Model();
        public ClsGy_SellTool_Ctl()
        {
            MvarItemKey = "Gy_SellTool";
            MvarReportTitle = "营销工具设置";
            oModel = new ClsGy_SellTool_Model();
        }

        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 保存新的记录。
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Flags are written as 1 or 0 and text through SqlText; each statement's message
                // goes to ClsPub.sExeReturnInfo.
                oCn.RunProc("Insert into " + MvarItemKey +
                    "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" + SqlText(oModel.HNumber) +
                    "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() +
                    "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) +
                    "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // In the same transaction, HEndflag is cleared on the row whose HItemID is the new
                // record's HParentID.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw (e);
            }
        }
        /// <summary>
        /// 按照制定ID保存单据记录。
        /// </summary>
        /// <returns></returns>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set " +
                    " HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" +
                    SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() +
                    ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) +
                    ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                // Both numbers are sent with a dot appended: a new number 0102 and an old 0101 go
                // in as '0102.' and '0101.', along with the table name.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw (e);
            }
        }

        /// <summary>
        /// 返回编号为sCode的父编号数量
        ///  编辑时改变编号后进行查询调用
        /// </summary>
        /// <param name="sCode">编号</param>
        /// <param name="sItemID">编号ID</param>
        /// <returns></returns>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Only rows with HStopflag 0 and a different HItemID count, so the record being
                // edited never matches itself.
                DataSet RSet = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (RSet.Tables[0].Rows.Count == 0) return false;
                // Overwrites oModel.HItemID with the first match's ID, changing the model that
                // AddNew and ModifyByID read.
                oModel.HItemID = Convert.ToInt64(RSet.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e)
            {
                throw (e);
            }
        }
    }
}
