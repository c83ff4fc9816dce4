/*
 * Loads one record of the Gy_CostItem table into the public omodel field, found either by HItemID
 * or by HNumber. The constructor sets the table key in MvarItemKey, the report title, and a list
 * query in SQLName. Each lookup builds its SELECT from MvarItemKey and runs it through the oCn
 * connection object. It returns false when no row comes back, and otherwise passes the DataSet to
 * GetInfo, which copies the first row onto a fresh model. Callers should read omodel only after a
 * lookup has returned true.
 */
using System;
using DBUtility;
using SQLHelper;
using Pub_Class;
using System.Data;

namespace DAL
{
    public class ClsGy_CostItem_View:ClsGy_Base_View
    {
        #region 模型声明
        /// <summary>
        /// Holds the record from the most recent GetInfo call; each load replaces the object rather
        /// than updating it.
        /// </summary>
        public Model.ClsGy_CostItem_Model omodel = new Model.ClsGy_CostItem_Model();
        #endregion
        #region  构造函数
        ClsCN oCn = new ClsCN();
        public ClsGy_CostItem_View()
        {
            MvarReportTitle = "成本项目设置";

            MvarItemKey = "Gy_CostItem";
            // List query: id, number and name of rows with HStopflag=0, ordered by HItemID, with
            // display aliases on the number and name columns.
            SQLName = "Select HItemID,HNumber 成本项目代码,HName 成本项目 from Gy_CostItem where HStopflag=0 Order by HItemID ";
        }
        public void Dispose()
        {
            // Calls GC.SuppressFinalize only; no other state is released here.
            System.GC.SuppressFinalize(this);
        }
        #endregion
        private static string SqlText(string s)
        {
            // Doubles each single quote so the text can sit inside a quoted SQL literal, e.g.
            // O'Neil becomes O''Neil; null becomes an empty string.
            return s == null ? "" : s.Replace("'", "''");
        }
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet oDs = new DataSet();
                // The id is written between quotes, so sItemID 42 gives Where HItemID='42';
                // exceptions from the query or from GetInfo reach the caller.
                oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDs);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet oDs = new DataSet();
                oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDs);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // The new model is assigned before any column is read, so if a conversion throws
                // partway, omodel holds a partly filled instance rather than the previous record.
                this.omodel = new Model.ClsGy_CostItem_Model();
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
                // Every column named in this method must be present in the result, because
                // DataRow's string indexer throws ArgumentException for an unknown column.
                omodel.HMakeTime = ClsPub.isDate(Ds.Tables[0].Rows[0]["HMakeTime"]);
                omodel.HAccountID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HAccountID"]);
                omodel.HCostType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HCostType"]);
                omodel.HCostObj = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HCostObj"]);
                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
    }
}
