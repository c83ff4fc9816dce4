/*
 * Reads single rows of the Gy_PoStockStyle table into the public omodel through oCn. GetInfoByID
 * and GetInfoByNumber each run a select, return false when nothing matches, and otherwise pass the
 * DataSet to GetInfo, which copies the first row into a new model. The constructor also sets
 * SQLName, a list query that shows only rows with HStopflag 0 in HItemID order.
 */
using System;

using Pub_Class;
using DBUtility;


namespace DAL
{
    public class ClsGy_PoStockStyle_View : DBUtility.ClsGy_Base_View
    {
        public Model.ClsGy_PoStockStyle_Model omodel = new Model.ClsGy_PoStockStyle_Model();
        
        SQLHelper.ClsCN  oCn = new SQLHelper.ClsCN();	//数据库操作实例


        public ClsGy_PoStockStyle_View()
        {
            this.ViewNameForWeb = "h_v_Gy_PoStockStyle_ForWeb";
            this.MvarReportTitle = "采购方式设置";
            this.MvarItemKey = "Gy_PoStockStyle";
            // Only rows that are not stopped are listed, IDs ascending, with columns renamed to
            // display headings.
            this.SQLName = "Select HItemID,HNumber 采购方式代码,HName 采购方式 from Gy_PoStockStyle where HStopflag=0 Order by HItemID ";

        }

        /// <summary>
        /// Doubles single quotes so a number like A'1 is sent as A''1 inside the quoted literal.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Suppresses finalization and releases nothing else; oCn is not touched.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The ID is compared as quoted text, e.g. HItemID='12'; no matching row returns
                // false before GetInfo runs.
                System.Data.DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;

                return GetInfo(Ds);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {

                // The number must match exactly and stopped rows are not filtered out; with
                // several matches GetInfo takes whichever row comes first.
                System.Data.DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;

                return GetInfo(Ds);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Rows[0] requires at least one row, which both lookup methods check before calling.
        /// </summary>
        public override bool GetInfo(System.Data.DataSet Ds)
        {
            try
            {
                // A fresh model each call keeps fields from an earlier lookup from carrying over.
                omodel = new Model.ClsGy_PoStockStyle_Model();
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
    }
}
