/*
 * Loads one supplier record from the h_v_K3_Supplier view into omodel, looked up by item ID or by
 * number. Each lookup runs Select * on the class's ClsCN connection, returns false when no row
 * matches, and otherwise calls GetInfo, which builds a new model from the first row. The
 * constructor sets the report title, the view key, a list query of suppliers with HStopflag=0
 * ordered by number, and an unfiltered list query.
 */
using System;
using System.Data;
using Pub_Class;
using DBUtility;
using SQLHelper;
using Model;

namespace DAL
{
    public class ClsK3_Supplier_View : ClsGy_Base_View 
    {
        /// <summary>
        /// Replaced on each successful GetInfo call, so it reflects only the last supplier that was
        /// read.
        /// </summary>
        public Model.ClsK3_Supplier_Model  omodel = new ClsK3_Supplier_Model();
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsK3_Supplier_View()
        {
           
             MvarReportTitle = "供应商设置";
             MvarItemKey = "h_v_K3_Supplier";
             SQLName = "Select HItemID,HNumber 供应商代码,HName 供应商 from h_v_K3_Supplier where HStopflag=0 Order by HNumber ";
             SQLList = "Select * from " + MvarItemKey + " ";
         }
 
         public void Dispose()
         {
             GC.SuppressFinalize(this);
         }

        /// <summary>
        /// Doubles single quotes and maps null to an empty string before the value is embedded in a
        /// quoted literal.
        /// </summary>
        private static String SqlText(String sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        
        public override Boolean GetInfoByID(long sItemID)
         {
             try
             {
                 DataSet tmpDs = new DataSet();
                 // The ID is written in quotes. An empty result returns false before GetInfo runs.
                 tmpDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                 if (tmpDs.Tables[0].Rows.Count == 0) return false;
                 return GetInfo(tmpDs);
                }
            catch (Exception Ex)
             {
                 throw Ex;
            }  
        }
        public override Boolean GetInfoByNumber(String sNumber)
         {
             try
             {
                 DataSet tmpDs = new DataSet();
                  tmpDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                 if (tmpDs.Tables[0].Rows.Count == 0) return false;
                 return GetInfo(tmpDs);
             }
            catch (Exception Ex)
             {
                 throw Ex;
             } 
         }

        public override Boolean GetInfo(DataSet DS)
        {
            try
            {
                omodel = new ClsK3_Supplier_Model();

                // Only six columns are copied into the new model. HItemID uses Convert.ToInt64, so
                // DBNull there throws. The text columns become an empty string on DBNull before
                // they are trimmed.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
              
                return true;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }

        }
 
    }
}
