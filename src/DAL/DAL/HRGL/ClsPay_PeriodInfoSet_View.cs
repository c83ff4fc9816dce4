/*
 * Reads monthly-setting rows from Pay_PeriodInfoSet into omodel. GetInfoByID and GetInfoByNumber
 * each run one query and hand the result to GetInfo, which copies the first row's columns into a
 * fresh model. SQLName supplies the list query for selecting a record.
 */
namespace DAL {
    using System;
    using System.Data;
    using SQLHelper;
    using DBUtility;
    using Pub_Class;
    using Model;

    public class ClsPay_PeriodInfoSet_View : DBUtility.ClsGy_Base_View {

        public ClsPay_PeriodInfoSet_View() {
            MvarReportTitle = "月度信息设置";
            MvarItemKey = "Pay_PeriodInfoSet";
            // The list query shows only active rows (HStopflag=0) in HItemID order, with the code
            // and name columns given display captions.
            this.SQLName = "Select HItemID,HNumber 月度信息代码,HName 月度信息 from Pay_PeriodInfoSet where HStopflag=0 Order by HItemID ";
        }

        ClsCN oCn = new ClsCN();
        /// <summary>
        /// Holds the last row loaded by GetInfo; it is replaced on each successful load and left
        /// unchanged when no row is found.
        /// </summary>
        public ClsPay_PeriodInfoSet_Model omodel = new ClsPay_PeriodInfoSet_Model();

        #region  方法
        /// <summary>
        /// Only suppresses finalization; nothing is released here.
        /// </summary>
        public void Dispose() {
            GC.SuppressFinalize(this);
        }

        private static string SqlText(string sValue) {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }


        public override bool GetInfoByID(long sItemID) {
            try {
                // The ID is written as a quoted literal, relying on the database to convert it
                // when comparing with HItemID.
                DataSet Ds = this.oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return this.GetInfo(Ds);
            }
            catch (Exception err) {
                throw err;
            }
        }


        public override bool GetInfoByNumber(string sNumber) {
            try {
                DataSet Ds = this.oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // No matching row returns false without touching omodel.
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return this.GetInfo(Ds);
            }
            catch (Exception err) {
                throw err;
            }
        }


        public override bool GetInfo(DataSet Ds) {
            try {
                // A new model per load, so fields from a previous record cannot linger.
                this.omodel = new Model.ClsPay_PeriodInfoSet_Model();

                // Only the first row is read; the ClsPub converters map column values to the
                // model's types, with HWorkTimes, HOverWorkTimes and HBasePay read as Single.
                this.omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                this.omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                this.omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                this.omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                this.omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                this.omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                this.omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                this.omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                this.omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                this.omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                this.omodel.HYear = ClsPub.isLong(Ds.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(Ds.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HWorkTimes = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HWorkTimes"]);
                this.omodel.HOverWorkTimes = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HOverWorkTimes"]);
                this.omodel.HBasePay = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HBasePay"]);
                return true;
            }
            catch (Exception err) {
                throw err;
            }
        }
        #endregion
    }

}
