/*
 * Looks up storage places through the h_v_IF_StockPlace view and copies the found row's id, number
 * and name into the public omodel. GetInfoByID and GetInfoByNumber each run one query, return
 * false when no row matches, and otherwise hand the result to GetInfo. SQLName holds the list
 * query for places with HStopflag 0, ordered by HItemID, with captions aliased to Chinese labels.
 */
using System;
using Model;
using DBUtility;
using Pub_Class;
using SQLHelper;
using System.Data;

namespace DAL
{
    public class ClsIF_StockPlace_View : ClsGy_Base_View
    {
        public ClsGy_StockPlace_Model omodel = new ClsGy_StockPlace_Model();
        ClsCN oCn = new ClsCN();
        public ClsIF_StockPlace_View()
        {
            MvarReportTitle = "仓位设置";
            MvarItemKey = "h_v_IF_StockPlace";
            SQLName = "Select HItemID,HNumber 仓位代码,HName 仓位 from " + MvarItemKey + " where HStopflag=0 Order by HItemID ";
        }
        #region 释放资源
        public void Dispose()
        {
            // Dispose only suppresses finalization; it releases nothing else and leaves oCn alone.
            GC.SuppressFinalize(this);
        }
        #endregion

        #region 按ID盘点数据
        public override Boolean GetInfoByID(long sItemID)
        {
            try
            {

                DataSet rDataSets;
                // The id is written inside quotes, so 42 becomes HItemID='42'.
                rDataSets = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (rDataSets.Tables[0].Rows.Count == 0) return false;
                return GetInfo(rDataSets);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        #region 按编码盘点
        public override Boolean GetInfoByNumber(string sNumber)
        {
            try
            {

                DataSet rDataSets;
                // A null number is treated as empty, and single quotes are doubled before it goes
                // into the literal.
                rDataSets = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (rDataSets.Tables[0].Rows.Count == 0) return false;
                return GetInfo(rDataSets);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        public override Boolean GetInfo(DataSet DS)
        {
            try
            {
                // A fresh model is made on each call so fields from an earlier lookup never carry
                // over; only the first row of the first table is read, and a null HItemID makes
                // Convert.ToInt64 throw.
                omodel = new ClsGy_StockPlace_Model();
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim(); 
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
