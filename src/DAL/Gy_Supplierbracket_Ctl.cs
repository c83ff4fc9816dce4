/*
 * Adds and edits rows of the table named by MvarItemKey, a tree of records that also carries an
 * HType text column. The caller fills oModel (and HOldNumber for edits) before calling AddNew or
 * ModifyByID. Each method wraps its statements in one transaction on oCn, then clears HEndflag on
 * the parent row. HavParentCode checks whether an active row with a given number exists and
 * records its ID.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{
    public class ClsGy_SupTarget_Ctl : ClsGy_Base_Ctl 
    {
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// Public and filled by the caller; each write statement reads its column values from here
        /// at the moment of the call.
        /// </summary>
        public ClsGy_SupTarget_Model oModel = new ClsGy_SupTarget_Model() ;
        public string HOldNumber;

        public ClsGy_SupTarget_Ctl()
            : base()
        {
            MvarItemKey = "Gy_SupTarget";
            MvarReportTitle = "供应商指标设置";
            oModel = new ClsGy_SupTarget_Model();
        }

        /// <summary>
        /// Escapes single quotes by doubling them, e.g. a'b becomes a''b. Null stays null and
        /// concatenates as an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                //Insert  
                oCn.RunProc("Insert into " + MvarItemKey +
                        "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HType)  " +
                        "Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," +
                        oModel.HParentID + "," + oModel.HLevel + "," +
                        Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) +
                        "','" + SqlText(oModel.HType) + "')", ref ClsPub.sExeReturnInfo);
                // Clears HEndflag on the row whose ID is oModel.HParentID. Because this runs in
                // the insert's transaction, it is rolled back with the insert on failure.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                // Any failing statement rolls back the whole transaction and the exception goes to
                // the caller.
                oCn.RollBack();
                throw Err;
            }

        }
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();

                // Also rewrites HParentID. The last statement then clears HEndflag on that parent,
                // while this row's own HEndflag comes from oModel.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel +
                             ",HParentID=" + oModel.HParentID + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) +
                             ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HType='" + SqlText(oModel.HType) + "',HRemark= '" + SqlText(oModel.HRemark) +
                             "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                // Sends the table name plus new and old numbers, each suffixed with a period.
                // HOldNumber must be set before this call, or an empty string is sent.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                oCn.RollBack();
                throw Err;
            }
        }
        public override bool HavParentCode(string sCode, long sItemID)//判断父级是否存在该编码 
        {
            try
            {
                //查询输入的父级编码是否存在
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                // Only the first matching row's ID is kept; any other rows with the same number
                // are ignored.
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
    }
}
