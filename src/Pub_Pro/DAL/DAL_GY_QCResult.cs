/*
 * Maintains the coded tree stored in Gy_QCResult, where each row points at a parent through
 * HParentID and carries an end-item flag. Callers fill the public oModel, and set HOldNumber
 * before a modify, then call AddNew or ModifyByID. Each of these runs its statements in one
 * transaction on oCn, rolls back and rethrows on any exception, and clears the parent's end flag
 * after writing. HavParentCode looks up an active row by code and, on a hit, stores that row's
 * HItemID in oModel.
 */
using System;
using System.Security.Cryptography;
using System.Data;
using SQLHelper;

namespace DAL
{
    ///<summary>
    ///品质判定结果
    ///</summary>
    public class ClsGy_QCResult_Ctl : DBUtility.ClsGy_Base_Ctl 
    {

        /// <summary>
        /// Single connection object for this instance; BeginTran, every RunProc and Commit or
        /// RollBack go through it, so the statements of one call share one transaction.
        /// </summary>
        private ClsCN oCn = new ClsCN();

        public Model.ClsGy_QCResult_Model oModel = new Model.ClsGy_QCResult_Model();

        /// <summary>
        /// Code the record had before editing; set it before ModifyByID, which sends it together
        /// with the new code to h_p_Gy_UpdateNumber.
        /// </summary>
        public string HOldNumber;

        public ClsGy_QCResult_Ctl()
        {
            MvarItemKey = "Gy_QCResult";
            MvarReportTitle = "品质判定结果";
            oModel = new Model.ClsGy_QCResult_Model();
        }
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Booleans are written as 1 or 0, numeric IDs unquoted, and text through SqlText.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" +
                 SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() +
                 "," + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag == true ? 1 : 0) +
                ",'" + SqlText(oModel.HRemark) + "')", ref Pub_Class.ClsPub.sExeReturnInfo);
                // The parent now has a child, so it is no longer an end item; when no row has that
                // HItemID, the update changes nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref Pub_Class.ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                // Undo the insert and the parent update before passing the error on; the method
                // returns true or throws, never false.
                oCn.RollBack();
                throw Err;
            }
        }
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                // The record, the renumbering call and the parent's end flag share this
                // transaction; a dot is appended to both codes, e.g. new 0102 and old 0101 go as
                // '0102.' and '0101.'.
                oCn.BeginTran();
                // 修改编码
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) +
                     "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber)
                     + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString()
                     + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag == true ? 1 : 0)
                     + ",HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0)
                     + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID, ref Pub_Class.ClsPub.sExeReturnInfo);
                // 修改下级项目
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref Pub_Class.ClsPub.sExeReturnInfo);

                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref Pub_Class.ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                oCn.RollBack();
                throw Err;
            }
        }
        //查找父级是否存在
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // A match must be active (HStopflag=0) and must not be record sItemID itself, so a
                // record being edited is not found as its own parent.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                // Only the first returned row's HItemID is kept.
                oModel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
        private static string SqlText(string sValue)
        {
            // Null becomes an empty string and each single quote is doubled, so it's becomes it''s
            // inside a SQL literal.
            return (sValue ?? "").Replace("'", "''");
        }
    }
}
