/*
 * Maintains per-user express receive passwords in the OF_ReceiveExpressPassWord table. The control
 * class builds SQL from the fields of its public oModel, escaping text values through SqlText.
 * AddNew replaces any row for a user name with a single new row. ModifyByID updates a row by item
 * ID, renumbers through a stored procedure, and clears the end flag on the parent, all in one
 * transaction. HavParentCode looks up another active row by number and writes its ID back into
 * oModel.
 */
#region 命名空间

using System;
using System.Data;
using Pub_Class;
using DBUtility;

#endregion

/**收件密码设置(基础资料)
  ***********************************************************************/

namespace DAL
{
    /// <summary>
    /// This class is the base-data control for the password table; callers fill oModel, and
    /// HOldNumber when modifying, before calling the write methods.
    /// </summary>
    public class ClsOF_ReceiveExpressPassWord_Ctl : ClsGy_Base_Ctl
    {
        #region ==构造函数==
        /// <summary>
        /// /构造函数
        /// </summary>
        public ClsOF_ReceiveExpressPassWord_Ctl()
        {
            // The table name is concatenated into every statement below, so changing it redirects
            // all reads and writes.
            MvarItemKey = "OF_ReceiveExpressPassWord";
            MvarReportTitle = "收件密码设置";
            oModel = new Model.ClsOF_ReceiveExpressPassWord();

        }
        #endregion

        #region ==字段和属性==
        /// <summary>
        /// This class uses its own connection object; BeginTran, Commit and RollBack in each method
        /// all run on it.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// The write methods read their values from this model, and HavParentCode writes the found
        /// HItemID into it.
        /// </summary>
        public Model.ClsOF_ReceiveExpressPassWord oModel = new Model.ClsOF_ReceiveExpressPassWord();
        /// <summary>
        /// This must hold the number from before the edit; ModifyByID passes it to the renumbering
        /// procedure.
        /// </summary>
        public string HOldNumber;
        #endregion

        #region ==方法==
        /// <summary>
        /// SQL 字符串转义
        /// </summary>
        private static string SqlText(string sValue)
        {
            // This doubles single quotes so a value can sit inside a quoted SQL literal; for
            // example a'b becomes a''b. A null passes through, and string concatenation then turns
            // it into nothing between the quotes.
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 增加(必须重写)
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                // The delete and the insert share one transaction, so a failed insert also undoes
                // the delete.
                oCn.BeginTran();
                // Every existing row with this user name is removed first, which leaves exactly
                // one row for the name after a commit.
                oCn.RunProc("delete " + MvarItemKey + " where HUserName='" + SqlText(oModel.HUserName) + "'", ref ClsPub.sExeReturnInfo);
                // Only the user name and the password are inserted; the other columns get whatever
                // defaults the table defines.
                oCn.RunProc("Insert into " + MvarItemKey
                        + "  (HUserName,HExpressPsd)  Values('"
                        + SqlText(oModel.HUserName) + "','" + SqlText(oModel.HExpressPsd) + "')"
                        , ref ClsPub.sExeReturnInfo);


                // The method reaches true only after the commit; any failure goes to the catch
                // block instead.
                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                // The rollback undoes the partial work, and the original exception is rethrown to
                // the caller.
                oCn.RollBack();
                throw Err;
            }

        }

        /// <summary>
        /// 修改(必须重写)
        /// </summary>
        /// <returns></returns>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Text fields are quoted and escaped, numeric fields are concatenated bare, and
                // the two flags are written as 1 or 0 through Convert.ToInt32(bool).
                oCn.RunProc(
                    "Update " + MvarItemKey + " set "
                    + " HNumber='" + SqlText(oModel.HNumber)
                    + "',HName='" + SqlText(oModel.HName)
                    + "',HShortNumber='" + SqlText(oModel.HShortNumber)
                    + "',HHelpCode='" + SqlText(oModel.HHelpCode)
                    + "',HLevel=" + oModel.HLevel
					+ ",HParentID=" + oModel.HParentID
                    + ",HEndflag=" + Convert.ToInt32(oModel.HEndFlag)
                    + ",HStopflag=" + Convert.ToInt32(oModel.HStopflag)
                    + ",HUserName='" + SqlText(oModel.HUserName) + "'"
                    + ",HExpressPsd='" + SqlText(oModel.HExpressPsd) + "'"
                    + ",HRemark= '" + SqlText(oModel.HRemark)
                    + "' Where HItemID=" + sItemID
                        , ref ClsPub.sExeReturnInfo);

                // The table name, the new number and HOldNumber are passed to h_p_Gy_UpdateNumber,
                // and a trailing dot is appended to both numbers.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // The row whose HItemID equals oModel.HParentID gets HEndflag set to 0.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                // Any failure in the three statements rolls all of them back together before the
                // exception is rethrown.
                oCn.RollBack();
                throw Err;
            }

        }

        /// <summary>
        /// 通过上级代码确定ID，与当前代码相关(级联时用到)（必须有的）
        /// </summary>
        /// <param name="sCode"></param>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            try
            {
                // This searches for an active row (HStopflag=0) with the given number, skipping
                // the row whose ID is sItemID, so a record cannot match itself.
                DataSet DsTemp = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                // The method returns false when no other active row has the number, and oModel is
                // left unchanged in that case.
                if (DsTemp.Tables[0].Rows.Count == 0) return false;
                // Only the first matching row is used, and its ID overwrites oModel.HItemID.
                oModel.HItemID = Convert.ToInt64(DsTemp.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        #endregion
    }
}
