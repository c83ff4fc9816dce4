/*
 * Reads stock-out type records from Gy_StockOutStyle into the public omodel. GetInfoByID and
 * GetInfoByNumber each run a select on oCn. When at least one row comes back, they pass the
 * DataSet to GetInfo, which copies the first row into a freshly created model. When nothing
 * matches, they return false and leave omodel as it was. The constructor also sets the web view
 * name and SQLName, a list query of rows with HStopflag=0 ordered by HItemID with localized column
 * headings.
 */
using System;
using System.Data;
using Pub_Class;
using SQLHelper; 
using Model; 
namespace DAL
{
    public class ClsGy_StockOutStyle_View: DBUtility.ClsGy_Base_View
    {
        ClsCN oCn = new ClsCN(); 
        public ClsGy_StockOutStyle_Model omodel = new ClsGy_StockOutStyle_Model();

        public ClsGy_StockOutStyle_View()
        {
            ViewNameForWeb = "h_v_Gy_StockOutStyle_ForWeb";
            MvarReportTitle = "出库类型设置";
            MvarItemKey ="Gy_StockOutStyle";
            SQLName = "Select HItemID,HNumber 出库类型代码,HName 出库类型 from Gy_StockOutStyle where HStopflag=0 Order by HItemID ";
        }

        /// <summary>
        /// Only suppresses finalization. Nothing else is released here.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                System.Data.DataSet ObjDs;
                // The ID is compared as a quoted literal, e.g. 42 gives Where HItemID='42'.
                ObjDs = oCn.RunProcReturn("Select * from " + MvarItemKey+" Where HItemID='" + sItemID + "'" , MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ObjDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(ObjDs);
            }
            catch (Exception ex)
            {
                throw (ex);
            }        
        }

        //根据代码查找
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                System.Data.DataSet ObjDs;
                // Single quotes in the number are doubled before it is embedded. If several rows
                // share the number, GetInfo takes the first one.
                ObjDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? sNumber : sNumber.Replace("'", "''")) + "'" , MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ObjDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(ObjDs);
            }
            catch (Exception ex)
            {
                throw (ex);
            }        
        }
        //从单据读取相应的信息
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model is created on each call, so values from an earlier lookup never
                // carry over into fields left unread below.
                omodel = new ClsGy_StockOutStyle_Model();  
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber  = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName  = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel  = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag  = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark  = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode  = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                return true;
            }
            catch (Exception ex)
            {
                throw (ex);
            }         
        }


    }
}
