/*
 * Stores unit-group records in the table named by MvarItemKey, using number, name, help code,
 * short number, parent, level and flags from oModel. AddNew and ModifyByID run inside one
 * transaction on oCn and roll back and rethrow on failure. After the insert or update, both set
 * HEndflag to 0 on the row whose HItemID is oModel.HParentID. ModifyByID also calls
 * h_p_Gy_UpdateNumber with the new number and HOldNumber, so the caller sets HOldNumber first.
 * HavParentCode reports whether another active row uses a number and saves its HItemID into
 * oModel.
 */
using System;
using System.Data;
using Model;
using Pub_Class;
using SQLHelper;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// 计量单位组设置
    /// </summary>
    public class ClsGy_UnitGroup_Ctl:ClsGy_Base_Ctl
    {
        public ClsGy_UnitGroup_Ctl()
        {
            MvarItemKey = "Gy_UnitGroup";
            MvarReportTitle = "计量单位组设置";
            // Field initializers have already run by this point, so this replaces the oModel
            // instance the field declaration made.
            oModel = new ClsGy_UnitGroup_Model();
        }
        /// <summary>
        /// 数据库操作
        /// </summary>
        private ClsCN oCn = new ClsCN();
        //**********************************************************
        public ClsGy_UnitGroup_Model oModel = new ClsGy_UnitGroup_Model();
        /// <summary>
        /// Old number before editing; ModifyByID reads it, appending ".", so it must be assigned
        /// before that call.
        /// </summary>
        public string HOldNumber;

        /// <summary>
        /// SQL字符串转义
        /// </summary>
        private static string SqlStr(string sValue)
        {
            // Doubles single quotes for use inside SQL string literals, for example x'y becomes
            // x''y; null is returned as null and concatenates as an empty string.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Insert into " +MvarItemKey
                    +"  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('"
                    + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','"
                    + SqlStr(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + ","
                    + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'"
                    + SqlStr(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // Same transaction as the insert, so both statements commit together or are rolled
                // back together by the catch block.
                oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID, ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }


        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update "+MvarItemKey+" set  HNumber='" + SqlStr(oModel.HNumber)
                    + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode)
                    + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag="
                    + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0)
                    + ",HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                // Called after the row update and before commit, with both numbers suffixed by
                // "."; a failure here rolls back the row update as well.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '"+MvarItemKey+"','"+SqlStr(oModel.HNumber)+".','"+SqlStr(HOldNumber)+".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);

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
            try
            {
                // Excludes the row with sItemID, so a record is not matched against its own
                // number; stopped rows are ignored through HStopflag=0.
                DataSet owsData = oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HStopflag=0 and HNumber='"
                    + SqlStr(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (owsData.Tables[0].Rows.Count == 0) return false;

                // Takes the first match only and overwrites oModel.HItemID with it.
                oModel.HItemID = Convert.ToInt64(owsData.Tables[0].Rows[0]["HItemID"]);

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}
