/*
 * Looks up warehouses through the h_v_IF_Warehouse view and loads the found row's id, number and
 * name into the public omodel. Both lookups run one query, return false when nothing matches, and
 * pass the DataSet to GetInfo otherwise. SQLName lists warehouses with HStopflag 0, ordered by
 * HItemID, with captions aliased to Chinese labels.
 */
using System;
using Model;
using DBUtility;
using Pub_Class;
using SQLHelper;
using System.Data;

namespace DAL
{
    public class ClsIF_Warehouse_View:ClsGy_Base_View
    {
        public ClsGy_Warehouse_Model omodel = new ClsGy_Warehouse_Model();
        ClsCN oCn = new ClsCN();
        public ClsIF_Warehouse_View()
        {
            MvarReportTitle = "仓库设置";
            MvarItemKey = "h_v_IF_Warehouse";
            SQLName = "Select HItemID,HNumber 仓库代码,HName 仓库 from " + MvarItemKey + " where HStopflag=0 Order by HItemID ";
        }
        #region 释放资源
        public void Dispose()
        {
            // Only finalization is suppressed here; oCn and the model are not released.
            GC.SuppressFinalize(this);
        }
        #endregion

        #region 按ID盘点数据
        public override Boolean GetInfoByID(long sItemID)
        {
            try
            {

                DataSet rDataSets;
                // The numeric id is sent as a quoted literal, so 7 becomes HItemID='7'.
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
                // Null is read as an empty number, and any single quote is doubled so it stays
                // inside the literal.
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
                // The model is replaced on each call, so a lookup never mixes in values from a
                // previous one; only the first row counts, and a null HItemID makes
                // Convert.ToInt64 throw.
                omodel = new ClsGy_Warehouse_Model();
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
