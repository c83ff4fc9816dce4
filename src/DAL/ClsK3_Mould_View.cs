/*
 * Looks up moulds through the h_v_K3_Mould view by id or by number and loads the first matching
 * row into the public omodel. SQLName lists every mould ordered by HNumber, with no HStopflag
 * filter, and SQLList selects all columns of the view. Each lookup returns false when no row
 * matches and otherwise hands the DataSet to GetInfo, which converts the values through ClsPub
 * helpers instead of direct casts.
 */
using System;
using Pub_Class;
using DBUtility;
using Model;
using SQLHelper;
using System.Data;
namespace DAL
{
    public class ClsK3_Mould_View:ClsGy_Base_View
    {
        ClsCN oCn = new ClsCN();
        public ClsK3_Mould_Model omodel = new ClsK3_Mould_Model();
        public ClsK3_Mould_View()
        {
            MvarReportTitle = "模具设置";
            MvarItemKey = "h_v_K3_Mould";
            SQLName = "Select HItemID,HNumber 模具代码,HName 模具名称 from " + MvarItemKey+" " +
                " Order by HNumber ";
            SQLList = "Select * from " + MvarItemKey + " ";
        }
        #region 释放资源
        public void Dispose()
        {
            // Only finalization is suppressed; nothing else is released.
            GC.SuppressFinalize(this);
        }
        #endregion

        #region 按ID盘点数据
        public override Boolean GetInfoByID(long sItemID)
        {
            try
            {

                DataSet rDataSets;
                // The id goes in quoted, so 15 becomes HItemID='15'.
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
                // A null number is searched as empty text, and single quotes are doubled first.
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
                // A new model is made on each call so no field from an earlier mould survives;
                // only the first row of the first table is read.
                omodel = new ClsK3_Mould_Model();
                omodel.HItemID = ClsPub.isLong(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HNumber"]);
                omodel.HhgNumber = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HhgNumber"]);
                omodel.HName = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HName"]);
                // HPhaseFlag is read as a boolean and HProcID as a long, both through ClsPub
                // conversions.
                omodel.HPhaseFlag = ClsPub.isBool(DS.Tables[0].Rows[0]["HPhaseFlag"]);
                omodel.HBarCode = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBarCode"]);
                omodel.HProcID = ClsPub.isLong(DS.Tables[0].Rows[0]["HProcID"]);
 
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
