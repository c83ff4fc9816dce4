/*
 * Saves monthly-setting records to the Pay_PeriodInfoSet table by building SQL text from the
 * fields of oModel. A caller fills oModel, and also HOldNumber before an edit, then calls AddNew
 * or ModifyByID. Each of these runs its statements inside one transaction on the instance's oCn,
 * and rolls back and rethrows on any error. Both writes end by setting HEndflag to 0 on the row
 * named by HParentID. HavParentCode checks whether another active row already uses a number.
 */
namespace DAL {
    using System;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using Model;
    using Pub_Class;
    using DBUtility;
    using SQLHelper;

    public class ClsPay_PeriodInfoSet_Ctl : DBUtility.ClsGy_Base_Ctl {
        /// <summary>
        /// 初始化单据控制类
        /// </summary>
        /// <remarks>
        /// 添加自定义标题，Key列名
        /// </remarks>
        public ClsPay_PeriodInfoSet_Ctl() {
            // MvarItemKey is the table name spliced into every statement below, so it must match
            // the real table.
            MvarItemKey = "Pay_PeriodInfoSet";
            MvarReportTitle = "月度信息设置";
            oModel = new ClsPay_PeriodInfoSet_Model();
        }
        /// <summary>
        /// Number the record had before editing; ModifyByID passes it to h_p_Gy_UpdateNumber, so it
        /// must be set before that call.
        /// </summary>
        public string HOldNumber;

        /// <summary>
        /// One connection shared by all methods of this instance; BeginTran, Commit and RollBack
        /// act on it, so calls on one instance must not overlap.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        public ClsPay_PeriodInfoSet_Model oModel = new ClsPay_PeriodInfoSet_Model();

        /// <summary>
        /// Makes a value fit inside a single-quoted SQL literal by doubling each quote, e.g. a'b
        /// becomes a''b; null becomes an empty string, so null text fields are stored as ''.
        /// </summary>
        private static string SqlText(string sValue) {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        //增加一行数据
        public override bool AddNew() {
            try {
                // The insert and the parent update share this transaction, so either both persist
                // or neither does.
                oCn.BeginTran();
                // Text fields go through SqlText inside quotes, numeric fields are written bare,
                // and the two flag fields become 1 or 0, e.g. HEndFlag true gives 1.
                oCn.RunProc("Insert into " + MvarItemKey +
                         "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HRedBlueFlag,HSourceBillType " +
                         ",HYear,HPeriod,HWorkTimes,HOverWorkTimes,HBasePay" +
                         ",HSourceBillTypeName,HViewName,HReportTitle,HCondtion,HOrderSql,HKeyCol) Values('" +
                             SqlText(oModel.HNumber) + "','" +
                             SqlText(oModel.HName) + "','" +
                             SqlText(oModel.HHelpCode) + "','" +
                             SqlText(oModel.HShortNumber) + "'," +
                             oModel.HParentID.ToString() + "," +
                             oModel.HLevel.ToString() + "," +
                             Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," +
                             Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" +
                             SqlText(oModel.HRemark) + "'," +
                             ClsPub.BoolToString(oModel.HRedBlueFlag) + ",'" +
                             SqlText(oModel.HSourceBillType) + "',"+
                             this.oModel.HYear.ToString() + "," +
                             this.oModel.HPeriod.ToString() + "," +
                             this.oModel.HWorkTimes.ToString() + "," +
                             this.oModel.HOverWorkTimes.ToString() + "," +
                             this.oModel.HBasePay.ToString() + ",'" +


                             SqlText(oModel.HSourceBillTypeName) + "','" +
                             SqlText(oModel.HViewName) + "','" +
                             SqlText(oModel.HReportTitle) + "','" +
                             SqlText(oModel.HCondtion) + "','" +
                             SqlText(oModel.HOrderSql) + "','" +
                             SqlText(oModel.HKeyCol) + "')");
                // After the insert the parent row gets HEndflag=0; a HParentID that matches no row
                // updates nothing.
                this.oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception err) {
                // Undoes any partial work before the exception reaches the caller, so a failure
                // surfaces as an exception rather than a false result.
                oCn.RollBack();
                throw err;
            }
        }

        //修改指定ID数据
        public override bool ModifyByID(long sItemID) {
            try {
                oCn.BeginTran();
                // Rewrites every listed column of the row whose HItemID is sItemID from oModel;
                // return info of each statement goes to ClsPub.sExeReturnInfo.
                this.oCn.RunProc("Update " + MvarItemKey + " set  " + "HNumber='" + SqlText(this.oModel.HNumber) + "',HName='" + SqlText(this.oModel.HName) +
                    "',HShortNumber='" + SqlText(this.oModel.HShortNumber) +
                    "',HRedBlueFlag=" + ClsPub.BoolToString(oModel.HRedBlueFlag) +
                    ",HSourceBillType='" + SqlText(oModel.HSourceBillType) +
                    "',HSourceBillTypeName='" + SqlText(oModel.HSourceBillTypeName) +
                    "',HViewName='" + SqlText(oModel.HViewName) +
                    "',HReportTitle='" + SqlText(oModel.HReportTitle) +
                    "',HCondtion='" + SqlText(oModel.HCondtion) +
                    "',HOrderSql='" + SqlText(oModel.HOrderSql) +
                    "',HKeyCol='" + SqlText(oModel.HKeyCol) +
                    "',HHelpCode='" + SqlText(this.oModel.HHelpCode) +
                    "',HYear=" + this.oModel.HYear.ToString() +
                     ",HPeriod=" + this.oModel.HPeriod.ToString() +
                     ",HWorkTimes=" + this.oModel.HWorkTimes.ToString() +
                     ",HOverWorkTimes=" + this.oModel.HOverWorkTimes.ToString() +
                     ",HBasePay=" + this.oModel.HBasePay.ToString() +
                    ",HLevel=" + this.oModel.HLevel.ToString() +
                    ",HParentID=" + this.oModel.HParentID.ToString() +
                    ",HEndflag=" + Convert.ToString(this.oModel.HEndFlag ? 1 : 0) +
                    ",HStopflag=" + Convert.ToString(this.oModel.HStopflag ? 1 : 0) +
                    ",HRemark= '" + SqlText(this.oModel.HRemark) +
                    "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                // Passes the new and old numbers to h_p_Gy_UpdateNumber, each with a dot appended,
                // e.g. new 0102 and old 0101 are sent as '0102.' and '0101.'; it runs after the
                // row update, inside the same transaction.
                this.oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(this.oModel.HNumber) + ".','" + SqlText(this.HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // The parent row is set to HEndflag=0 here as well, which also covers a record
                // moved under a different parent.
                this.oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                this.oCn.Commit();
                return true;
            }
            catch (Exception err) {
                this.oCn.RollBack();
                throw err;
            }
        }

        /// <summary>
        /// Returns true when another active row (HStopflag=0, HItemID not sItemID) already has
        /// number sCode; excluding sItemID lets a record keep its own number when edited.
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID) {
            try {
                DataSet Ds = this.oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                // Side effect: the first match's HItemID overwrites oModel.HItemID, so a caller
                // reading it afterwards gets the matching row's ID.
                this.oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception err) {
                throw err;
            }
        }
    }
}
