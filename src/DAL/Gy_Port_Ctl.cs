/*
 * Writes port records to the Gy_Port table, which forms a tree of codes, using this instance's own
 * connection. AddNew and ModifyByID each run in one transaction: they insert or update a row from
 * oModel and then set HEndflag to 0 on that row's parent. Callers fill oModel, and also HOldNumber
 * before ModifyByID, and then call the write. HavParentCode looks up another active row by code
 * and leaves that row's ID in oModel.HItemID.
 */
using System;
using Model;
using Pub_Class;
using System.Data;
namespace DAL
{
    public class ClsGy_Port_Ctl : DBUtility.ClsGy_Base_Ctl
    {
     
        /// <summary>
        /// Single connection shared by every method here; each write opens a transaction on it and
        /// always ends it with Commit or RollBack.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_Port_Ctl()
        { MvarItemKey = "Gy_Port";
          MvarReportTitle = "港口设置";
          oModel = new ClsGy_Port_Model();
        }

        /// <summary>
        /// Field initializers run before the constructor body, so the constructor replaces the
        /// model created here with its own.
        /// </summary>
        public Model.ClsGy_Port_Model oModel = new Model.ClsGy_Port_Model();
        public string HOldNumber;//基类输入时历史的编码，修改使用

        /// <summary>
        /// Doubles each single quote so the text fits inside a quoted SQL literal, e.g. a'b becomes
        /// a''b. Null stays null, and string concatenation then writes it as empty text, giving ''.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        #region --AddNew 增加
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Boolean flags go in as 1 or 0, while HParentID and HLevel are written unquoted;
                // the text fields, HEngName and HCIQNo included, are escaped through SqlStr.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HEngName,HCIQNo)"
                + "  Values('"
                         + SqlStr(oModel.HNumber) + "','"
                         + SqlStr(oModel.HName) + "','"
                         + SqlStr(oModel.HHelpCode) + "','"
                         + SqlStr(oModel.HShortNumber) + "',"
                         + oModel.HParentID.ToString() + ","
                         + oModel.HLevel.ToString() + ","
                         + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ","
                         + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'"
                         + SqlStr(oModel.HRemark) + "','"
                         + SqlStr(oModel.HEngName)+ "','"
                         + SqlStr(oModel.HCIQNo)+ "')"
                    , ref ClsPub.sExeReturnInfo);
                // Clears HEndflag on the row whose HItemID equals the new row's parent. If no row
                // has that ID, the update changes nothing and the commit still happens.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Undoes the insert and the parent update together before rethrowing, so neither
                // change is kept on its own.
                oCn.RollBack();
                throw ex;
            }
        }
        #endregion

        #region --  ModifyByID 修改
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "',HName='"
                             + SqlStr(oModel.HName) + "',HShortNumber='"
                             + SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString()
                             + ",HParentID=" + oModel.HParentID.ToString()
                             + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0)
                              + ",HEngName='" + SqlStr(oModel.HEngName) + "',HCIQNo='" + SqlStr(oModel.HCIQNo) + "',HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID="
                             + sItemID, ref ClsPub.sExeReturnInfo);
                // Passes the table key and the new and old codes, each with a dot appended. For
                // example, new 0102 and old 0101 are sent as '0102.' and '0101.', so HOldNumber
                // must hold the code the record had before editing.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Runs after the row update, so it uses the parent ID just saved.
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
        #endregion  -- ModifyByID

        #region --HavParentCode 按编码查找父ID
        /// <summary>
        /// Returns true when an active row (HStopflag=0) other than sItemID has the code sCode. It
        /// then writes the first such row's ID into oModel.HItemID, overwriting what was there;
        /// passing the edited record's own ID keeps it out of the match.
        /// </summary>
        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion       
    }
}
