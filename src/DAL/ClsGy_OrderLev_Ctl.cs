/*
 * Saves order-level records to the table named by MvarItemKey through one SQLHelper.ClsCN
 * connection, and checks for duplicate numbers. The caller fills oModel, and sets HOldNumber too
 * before an edit, then calls AddNew or ModifyByID. Each of these runs its statements in one
 * transaction, and on any exception it rolls back and rethrows. SQL text is built by
 * concatenation, with every text field passed through SqlText. Status text from each call lands in
 * the shared Pub_Class.ClsPub.sExeReturnInfo.
 */
#region using

using System;
using System.Data;

#endregion
namespace DAL
{
    /// <summary>
    /// 订单等级
    /// </summary>
    public class ClsGy_OrderLev_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// The single connection that carries every statement and transaction in this class, so
        /// BeginTran, RunProc and Commit all act on the same session.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        /// <summary>
        /// Values that AddNew and ModifyByID write; HavParentCode also overwrites its HItemID when
        /// it finds a match.
        /// </summary>
        public Model.ClsGy_OrderLev_Model oModel = new Model.ClsGy_OrderLev_Model();

        /// <summary>
        /// Number the record had before editing; ModifyByID passes it to h_p_Gy_UpdateNumber, so
        /// set it before that call.
        /// </summary>
        public string HOldNumber;
        /// <summary>
        /// 标准构造函数
        /// </summary>
        public ClsGy_OrderLev_Ctl()
        {
            // Table name used in every statement this class builds.
            MvarItemKey = "Gy_OrderLev";
            MvarReportTitle = "订单等级设置";

            oModel = new Model.ClsGy_OrderLev_Model();
        }

        /// <summary>
        /// Turns null into an empty string and doubles each single quote, e.g. a'b becomes a''b, so
        /// the value stays inside its quoted SQL literal.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region 方法
        /// <summary>
        /// Inserts oModel as a new row, then clears HEndflag on the row whose HItemID equals
        /// oModel.HParentID; both statements commit or roll back together.
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();

                // Flags are written as 1 or 0, and HParentID, HLevel and HYX go in unquoted as
                // numbers.
                oCn.RunProc("Insert into " + MvarItemKey + "" +
                                           " (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HYX)" +
                                           " Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "'" +
                                           ",'" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," +
                                           Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) +
                                           ",'" + SqlText(oModel.HRemark) + "'," + oModel.HYX + ")", ref Pub_Class.ClsPub.sExeReturnInfo);


                // If no row has that HItemID, this update changes nothing and the insert still
                // commits.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref Pub_Class.ClsPub.sExeReturnInfo);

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
        /// Overwrites every editable column of row sItemID from oModel, renumbers through the
        /// stored procedure, then clears the parent's HEndflag, all in one transaction.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();

                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',"
                                                                        + "HName='" + SqlText(oModel.HName) + "',"
                                                                        + "HShortNumber='" + SqlText(oModel.HShortNumber) + "',"
                                                                        + "HHelpCode='" + SqlText(oModel.HHelpCode) + "',"
                                                                        + "HLevel=" + oModel.HLevel + ","
                                                                        + "HParentID=" + oModel.HParentID + ","
                                                                        + "HYX=" + oModel.HYX + ","
                                                                        + "HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ","
                                                                        + "HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ","
                                                                        + "HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID + "", ref Pub_Class.ClsPub.sExeReturnInfo);

                // Both numbers get a trailing dot: new number 02 with old number 01 passes '02.'
                // and '01.' after the table name.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref Pub_Class.ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref Pub_Class.ClsPub.sExeReturnInfo);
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
        /// Returns true when another row with HStopflag=0 has number sCode, excluding row sItemID
        /// itself, and copies the first match's HItemID into oModel.HItemID; returns false on no
        /// match and leaves oModel untouched.
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID + "",
                                                   MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        #endregion

    }
}
