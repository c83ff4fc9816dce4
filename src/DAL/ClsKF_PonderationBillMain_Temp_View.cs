/*
 * Reads entries of the KF_PonderationBillMain_Temp barcode table, which holds barcodes with
 * quantities, warehouses, stock places and source-bill links. Lookups of a single record by
 * HItemID or HBarCode go through GetInfo, which copies the first matching row into omodel. The
 * *_View methods return whole DataSets instead. They filter by internal ID, bill type and
 * material, add a caller-supplied sWhere fragment, and return null when nothing matches. Every
 * query runs through this class's own oCn connection and passes the static ClsPub.sExeReturnInfo
 * by ref, so all callers share that one field.
 */
using System;
using System.Data;
using Model;
using DBUtility;
using Pub_Class;

namespace DAL
{
    public class ClsKF_PonderationBillMain_Temp_View : ClsGy_Base_View
    {
        /// <summary>
        /// Record filled by GetInfo. It is replaced by a new instance on each successful read, so
        /// references taken earlier keep the old values.
        /// </summary>
        public ClsKF_PonderationBillMain_Temp omodel = new ClsKF_PonderationBillMain_Temp();

        /// <summary>
        /// Private connection used by every query in this class.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN(); 


        public ClsKF_PonderationBillMain_Temp_View()
        {
            this.MvarReportTitle = "出入库条码临时表";
            this.MvarItemKey = "KF_PonderationBillMain_Temp";
            // Query that lists all item IDs in ascending HItemID order.
            this.SQLName = "Select HItemID from KF_PonderationBillMain_Temp Order by HItemID ";
        }
        /// <summary>
        /// Only suppresses finalization for this instance and closes nothing, including oCn.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this); 
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal; for example,
        /// O'Brien becomes O''Brien. A null value becomes an empty string, which matches only empty
        /// column values.
        /// </summary>
        private static string SqlQuote(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool GetInfoByID(long sItemID)
            {
                try
                {
                    // The numeric ID is wrapped in quotes, so HItemID is compared against a string
                    // literal such as '42'.
                    DataSet Ds = oCn.RunProcReturn("Select * from " +  MvarItemKey + " Where HItemID='" + sItemID +"'" ,MvarItemKey, ref ClsPub.sExeReturnInfo); 
                    // When nothing matches, the method returns false and omodel keeps whatever was
                    // loaded before.
                    if (Ds.Tables[0].Rows.Count == 0) return false;
                    return GetInfo(Ds);
                }
                catch (Exception error)
                {
                    throw error;
                }
            }
       public override bool GetInfoByNumber(string sNumber)
            {
                try
                {
                    // Looks up the record by barcode. If several rows share the barcode, GetInfo
                    // keeps only the first one returned.
                    DataSet Ds = oCn.RunProcReturn("Select * from " +  MvarItemKey +  " Where HBarCode='" + SqlQuote(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                    if (Ds.Tables[0].Rows.Count == 0) return false;
                    return GetInfo(Ds);
                }
                catch (Exception error)
                {
                    throw error;
                }
            }
       public override bool GetInfo(DataSet Ds)
            {
                try 
                {
                    // Only the first row is read. Columns that are used as filters further down,
                    // such as HBillType and HBatchNo, are not copied into omodel.
                    omodel = new Model.ClsKF_PonderationBillMain_Temp();
                    omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                    omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HInterID"]);
                    omodel.HBarCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBarCode"]);
                    
                    omodel.HMaterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HMaterID"]);
                    omodel.HProcID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HProcID"]);
                    omodel.HWhID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HWhID"]);
                    omodel.HSCWHID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSCWHID"]);
                    omodel.HStockPlaceID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HStockPlaceID"]);
                    omodel.HOutStockPlaceID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HOutStockPlaceID"]);
                    omodel.HGroupID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HGroupID"]);
                    omodel.HQty = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HQty"]);
                    omodel.HPieceQty = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HPieceQty"]);
                    omodel.HAddr = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HAddr"]);
                    omodel.HSourceBillType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSourceBillType"]);
                    omodel.HSourceInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSourceInterID"]);
                    omodel.HSourceEntryID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSourceEntryID"]);
                    return true;
                }
                catch (Exception error)
                {
                    throw error;
                }
            }

       public DataSet GetInfoByID_View(long HInterID,string sBillType,string  sWhere)
       {
           try
           {
               // sWhere is appended after the bill-type literal and its trailing space, so it must
               // be empty or begin with a joiner, for example and HMaterID=5.
               DataSet ds = oCn.RunProcReturn("Select * from h_v_KF_PonderationBillMain_Temp Where HInterID=" + HInterID.ToString() + " and HBillType='" + SqlQuote(sBillType) + "' " + sWhere, "h_v_KF_PonderationBillMain_Temp", ref ClsPub.sExeReturnInfo);
               // An empty result is returned as null rather than as an empty DataSet, so callers
               // must check for null.
               if (ds.Tables[0].Rows.Count == 0) return null;
               return ds;
           }
           catch (Exception error)
           {
               throw error;
           }
       }

       public DataSet GetCusAndBarCodeByID_View(long HInterID,string sWhere)
       {
           try
           {
               // sWhere follows the ID with no space in between, so a non-empty fragment must
               // start with its own space, for example ' and HMaterID=5'.
               DataSet ds = oCn.RunProcReturn("Select * from h_v_K3_GetCusAndBarCodeList Where HInterID=" + HInterID.ToString() + sWhere, "h_v_K3_GetCusAndBarCodeList", ref ClsPub.sExeReturnInfo);
               if (ds.Tables[0].Rows.Count == 0) return null;
               return ds;
           }
           catch (Exception error)
           {
               throw error;
           }
       }
       /// <summary>
       /// 根据条件 得到条码信息
       /// </summary>
       /// <param name="HInterID"></param>
       /// <param name="sBillType"></param>
       /// <param name="HMaterID"></param>
       /// <param name="sWhere"></param>
       /// <returns></returns>
       public DataSet GetBarCodeByID_View(long HInterID, string sBillType,long HMaterID, string sWhere)
       {
           try
           {
               // Rows with a zero HQty are left out. As in the previous method, sWhere follows the
               // number directly and needs a leading space.
               DataSet ds = oCn.RunProcReturn("Select * from KF_PonderationBillMain_Temp Where HQty<>0 and HInterID=" + HInterID.ToString() + " and HBillType='" + SqlQuote(sBillType) + "' and HMaterID=" + HMaterID + sWhere, "KF_PonderationBillMain_Temp", ref ClsPub.sExeReturnInfo);
               if (ds.Tables[0].Rows.Count == 0) return null;
               return ds;
           }
           catch (Exception error)
           {
               throw error;
           }
       }
       /// <summary>
       /// 根据条件 得到条码信息
       /// </summary>
       /// <param name="HInterID"></param>
       /// <param name="sBillType"></param>
       /// <param name="HMaterID"></param>
       /// <param name="sWhere"></param>
       /// <returns></returns>
       public DataSet GetBarCodeByID_View(long HInterID, string sBillType, long HMaterID, long HWhID,long  HSPID,long  HSCWhID,long  HSCSPID,string HBatchNo,
           long HSourceInterID,long HSourceEntryID, string sWhere)
       {
           try
           {
               // Rows with a zero HQty are dropped first, then quantities are summed per barcode.
               // For example, rows A=3 and A=2 give one row A with HQty 5, while A=3 and A=-3 give
               // A with HQty 0. sWhere is placed before Group by, so it can only add WHERE
               // conditions.
               DataSet ds = oCn.RunProcReturn("Select HBarCode,sum(HQty) HQty from KF_PonderationBillMain_Temp Where HQty<>0 and HInterID=" + HInterID.ToString() + 
                   " and HBillType='" + SqlQuote(sBillType) + "' and HMaterID=" + HMaterID +
                   " and HWHID=" + HWhID +
                   " and HStockPlaceID=" + HSPID +
                   " and HSCWHID=" + HSCWhID +
                   " and HOutStockPlaceID=" + HSCSPID +
                   " and HBatchNo='" + SqlQuote(HBatchNo) + "'" +
                   " and HSourceInterID=" + HSourceInterID +
                   " and HSourceEntryID=" + HSourceEntryID +
                    sWhere + " Group by HBarCode", "KF_PonderationBillMain_Temp", ref ClsPub.sExeReturnInfo);
               // As in the other view methods, no matching row gives null rather than an empty
               // DataSet.
               if (ds.Tables[0].Rows.Count == 0) return null;
               return ds;
           }
           catch (Exception error)
           {
               throw error;
           }
       }

}
}
