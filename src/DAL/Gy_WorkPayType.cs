/*
 * Writes Gy_WorkPayType records from oModel: it inserts a new item, updates an existing one by
 * HItemID, and checks whether a non-stopped item already uses a given number. Each write runs in
 * one transaction on oCn that commits after all statements succeed and rolls back on any exception
 * before rethrowing. After each insert or update, the row named by oModel.HParentID is set to
 * HEndflag=0. ModifyByID also needs HOldNumber to be set beforehand, because it passes both the
 * old and new numbers to h_p_Gy_UpdateNumber.
 */
using DBUtility;
using Model;
using Pub_Class;
using SQLHelper;
using System;
using System.Data;
using System.Windows.Forms;

namespace DAL
{
    public class ClsGy_WorkPayType_Ctl : ClsGy_Base_Ctl
    {
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_WorkPayType_Model oModel = new ClsGy_WorkPayType_Model();
        /// <summary>
        /// Must hold the item's number from before the edit when ModifyByID is called.
        /// </summary>
        public string HOldNumber;

        public ClsGy_WorkPayType_Ctl()
        {
            MvarItemKey = "Gy_WorkPayType";
            MvarReportTitle = "工资类型设置";
            oModel = new ClsGy_WorkPayType_Model();
        }

        /// <summary>
        /// Doubles single quotes so a value stays one SQL literal. For example, "A'B" becomes
        /// "A''B". Null is returned as null, which then concatenates as an empty string.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 增加新记录
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                // The insert and the parent update share one transaction, so a failure in the
                // second statement also undoes the first.
                oCn.BeginTran();
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" +
                SqlStr(oModel.HNumber) + "','" +
                SqlStr(oModel.HName) + "','" +
                SqlStr(oModel.HHelpCode) + "','" +
                SqlStr(oModel.HShortNumber) + "'," +
                oModel.HParentID + "," +
                oModel.HLevel + "," +
                Convert.ToInt32(oModel.HEndFlag) + "," +
                Convert.ToInt32(oModel.HStopflag) + ",'" +
                SqlStr(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // Marks the parent as no longer a leaf. If no row has that ID, nothing is updated.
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
        /// 更新数据
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" +
                    SqlStr(oModel.HNumber) + "',HName='" +
                    SqlStr(oModel.HName) + "',HShortNumber='" +
                    SqlStr(oModel.HShortNumber) + "',HHelpCode='" +
                    SqlStr(oModel.HHelpCode) + "',HLevel=" +
                    oModel.HLevel + ",HParentID=" +
                    oModel.HParentID + ",HEndflag=" +
                    Convert.ToInt32(oModel.HEndFlag) + ",HStopflag=" +
                    Convert.ToInt32(oModel.HStopflag) + ",HRemark= '" +
                    SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);

                // Passes the table name, the new number and the old number, each with a "."
                // appended. For example, "01" and "02" are sent as '01.' and '02.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);

                // Runs after the row's own update, so the new parent gets HEndflag=0 within the
                // same transaction.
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

        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            try
            {
                DataSet Ds = new DataSet();
                // Ignores stopped items and the item identified by sItemID itself, so an item
                // never conflicts with its own number.
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" +
                    SqlStr(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                // Side effect: on a match, oModel.HItemID is overwritten with the found row's ID.
                // For example, HavParentCode("01", 5) finding row 3 sets it to 3 and returns true.
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception Err) { throw Err; }
        }

    }
}
