/*
 * Maintains rows of the Gy_CampaignType table, which form a tree through HParentID, HLevel and
 * HEndFlag. Callers fill the public oModel, and also HOldNumber before an edit, then call AddNew
 * or ModifyByID. Each of those runs all its statements in one transaction on oCn and rolls back
 * and rethrows if any call throws. HavParentCode looks up an active row by number and leaves that
 * row's ID in oModel.HItemID.
 */
using System;
using DBUtility;
using SQLHelper;
using System.Data;
using Pub_Class;

namespace DAL
{
    public class ClsGy_CampaignType_Ctl: ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        public  Model.ClsGy_CampaignType_Model oModel=new Model.ClsGy_CampaignType_Model();
        /// <summary>
        /// ModifyByID passes this to h_p_Gy_UpdateNumber as the old number, so it must be set
        /// before that call.
        /// </summary>
        public string HOldNumber;//修改前的编码
        public ClsGy_CampaignType_Ctl()
        {
            // This name is concatenated into every statement below, so it must be a bare table
            // name.
            MvarItemKey = "Gy_CampaignType";
            MvarReportTitle = "活动类型";
            oModel = new Model.ClsGy_CampaignType_Model();
        }
        //转义SQL字符串中的单引号
        private static string SqlStr(object oValue)
        {
            // Doubles single quotes so a value stays inside its SQL literal, e.g. a'b becomes
            // a''b; a null value becomes an empty string.
            return Convert.ToString(oValue).Replace("'", "''");
        }
        /// <summary>
        /// 新增数据
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();

                // Text fields are quoted and escaped, numeric fields go in unquoted, and the two
                // booleans are written as 1 or 0.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('"
                    + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "',"
                    + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + ","
                    + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",'" + SqlStr(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // Marks the parent row as no longer a leaf now that it has a child; when HParentID
                // matches no row this changes nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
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
        /// 修改数据
        /// </summary>
        /// <returns></returns>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();

                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName)
                        + "',HShortNumber='" + SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString()
                        + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag == true ? 1 : 0)
                        + ",HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);

                // Both numbers are sent with a trailing dot appended, e.g. new 01.02 and old 01.03
                // go as '01.02.' and '01.03.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Runs after the row is saved, so whichever parent it now has is marked as having
                // children.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }

        public override bool HavParentCode(string sCode, long sItemID)
        {
            DataSet ds;
            try
            {
                // Stopped rows and the row being edited (sItemID) are excluded, so a record never
                // matches itself.
                ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID + "", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    // Only the first match is kept; its ID overwrites oModel.HItemID.
                    oModel.HItemID = Convert.ToInt64(ds.Tables[0].Rows[0]["HItemID"]);
                }
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
