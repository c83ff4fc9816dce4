/*
 * Reads stock place group rows from the h_v_K3_StockPlaceGroup view by ID or by number. Both
 * lookups run one query and pass the result to GetInfo, which fills a fresh omodel from the first
 * row. SQLName lists the active groups in HItemID order.
 */
namespace DAL {
    using System;
    using System.Data;
    using SQLHelper;
    using DBUtility;
    using Pub_Class;
    using Model;

    public class ClsK3_StockPlaceGroup_View : DBUtility.ClsGy_Base_View {

        public ClsK3_StockPlaceGroup_View() {
            MvarReportTitle = "仓位组设置";
            // The view name serves both as the item key and as the source of every query in this
            // class.
            MvarItemKey = "h_v_K3_StockPlaceGroup";
            this.SQLName = "Select HItemID,HNumber 仓位组代码,HName 仓位组 from h_v_K3_StockPlaceGroup where HStopflag=0 Order by HItemID ";
        }

        ClsCN oCn = new ClsCN();
        public ClsK3_StockPlaceGroup_Model omodel = new ClsK3_StockPlaceGroup_Model();

        #region  方法
        public void Dispose() {
            GC.SuppressFinalize(this);
        }

        private static string SqlText(string sValue) {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }


        /// <summary>
        /// Returns false when no row has this ID, leaving omodel as it was.
        /// </summary>
        public override bool GetInfoByID(long sItemID) {
            try {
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
                // The number is quote-escaped by SqlText; a null number becomes '' and so matches
                // only rows whose HNumber is empty.
                DataSet Ds = this.oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return this.GetInfo(Ds);
            }
            catch (Exception err) {
                throw err;
            }
        }


        public override bool GetInfo(DataSet Ds) {
            try {
                // Only ID, number, name and stop flag are copied; other view columns are ignored.
                this.omodel = new Model.ClsK3_StockPlaceGroup_Model();

                this.omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                this.omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                this.omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                this.omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                return true;
            }
            catch (Exception err) {
                throw err;
            }
        }
        #endregion
    }

}
