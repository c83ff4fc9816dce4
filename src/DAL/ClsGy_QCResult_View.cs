/*
 * Loads one Gy_QCResult row into omodel by ID or by number, and exposes SQLName as the list query
 * for active entries. Both lookups return false on an empty result. Otherwise they pass the data
 * set to GetInfo, which builds a fresh model from the first row. Errors from the query or from
 * reading columns reach the caller.
 */
using System;
using System.Data;
using Pub_Class;
using System.Xml.Serialization;
using Model;
using DBUtility;
namespace DAL
{
    /// <summary>
    /// 数据访问类:基础资料项目
    /// </summary>
    public class ClsGy_QCResult_View : ClsGy_Base_View
    {
        public ClsGy_QCResult_Model omodel = new ClsGy_QCResult_Model();
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();


        public ClsGy_QCResult_View()
        {
            
            MvarReportTitle = "品质判定结果";
            MvarItemKey = "Gy_QCResult";
            // Filters on HStopflag=0 and orders by HItemID, aliasing the code and name columns.
            SQLName = "Select HItemID,HNumber 品质判定代码,HName 品质判定 from Gy_QCResult where HStopflag=0 Order by HItemID ";

        }



        public void Dispose()
        {
            // Only suppresses finalization; the connection in oCn is not closed here.
            GC.SuppressFinalize(this);
        }

        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region IClsGy_Base 成员

        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                // Returns false without touching omodel when no row has this ID, so the previously
                // loaded model stays in place.
                DataSet rds = this.oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (rds.Tables [0].Rows.Count == 0) return false;
                return GetInfo(rds); 
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // The number is compared exactly after quote escaping; with duplicates only the
                // first returned row is loaded.
                DataSet rds = this.oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (rds.Tables [0].Rows.Count == 0) return false;
                return GetInfo(rds);
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // Each load builds a new model, so no field survives from an earlier call.
                omodel = new ClsGy_QCResult_Model();
                // Only Rows[0] is read. An empty table or a missing column throws, and the lookup
                // methods guard against the empty case.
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
            catch (Exception e)
            {
                throw (e);
            }
        }

       
        #endregion
    }
}
