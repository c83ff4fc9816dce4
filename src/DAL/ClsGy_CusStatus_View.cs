/*
 * Fetches one Gy_CusStatus row by HItemID or by HNumber and copies it into omodel. Lookups send
 * their SELECT through oCn and return false when the table is empty for that key. Otherwise
 * GetInfo reads row 0 of the first table. A caller should test the boolean result before using
 * omodel. SQLName, set in the constructor, is a list query over non-stopped rows.
 */
using System;
using DBUtility;
using SQLHelper;
using Pub_Class;
using System.Data;

namespace DAL
{
    public class ClsGy_CusStatus_View : ClsGy_Base_View
    {
        /// <summary>
        /// Public result holder for the last record loaded.
        /// </summary>
        public Model.ClsGy_CusStatus_Model omodel = new Model.ClsGy_CusStatus_Model();
        #region  构造函数
        ClsCN oCn = new ClsCN();
        public ClsGy_CusStatus_View()
        {
            MvarReportTitle = "客户状态设置";
            MvarItemKey = "Gy_CusStatus";
            // Selects id, number and name where HStopflag=0, sorted by HItemID.
            SQLName = "Select HItemID,HNumber 客户状态代码,HName 客户状态 from Gy_CusStatus where HStopflag=0 Order by HItemID ";
        }
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }
        #endregion
        private static string SqlText(string s)
        {
            return s == null ? "" : s.Replace("'", "''");
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet oDs = new DataSet();
                // MvarItemKey names the table, so this text reads Select * from Gy_CusStatus Where
                // HItemID='<id>'.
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
                // The number goes through SqlText first, so a value such as A'1 is sent as A''1.
                oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDs);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public override  bool GetInfo(DataSet Ds)
        {
            try
            {
                // Created anew on each call; an exception after this line leaves omodel partly
                // filled.
                this.omodel = new Model.ClsGy_CusStatus_Model();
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
                // True is returned only after all ten columns converted without an exception.
                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
    }
}
