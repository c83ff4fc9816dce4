/*
 * Loads one department record from the Gy_Department table into omodel, looked up either by item
 * ID or by number. Both lookups run a Select * query through the class's own ClsCN connection and
 * pass the result to GetInfo, which builds a fresh model from the first row. The constructor sets
 * the web view name, the report title, the table key and a list query of departments with
 * HStopflag=0, ordered by HItemID.
 */
using System;
using DBUtility;
using System.Data;
using Pub_Class;
using SQLHelper;
using Model;

namespace DAL
{
    public class ClsGy_Department_View : ClsGy_Base_View 
    {
        /// <summary>
        /// Holds the most recently loaded department. GetInfo replaces it with a new instance on
        /// each load, so a reference taken earlier keeps its old values.
        /// </summary>
        public Model.ClsGy_Department_Model  omodel = new ClsGy_Department_Model();
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_Department_View()
        {

            ViewNameForWeb = "h_v_Gy_Department_ForWeb";
            MvarReportTitle = "部门设置";
            MvarItemKey = "Gy_Department";
            SQLName = "Select HItemID,HNumber 部门代码,HName 部门 from Gy_Department where HStopflag=0 Order by HItemID ";
         }
 
         public void Dispose()
         {
             GC.SuppressFinalize(this);
         }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, and turns
        /// null into an empty string; for example O'Neil becomes O''Neil.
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
                // The numeric ID is written inside quotes in the Where clause. When no row
                // matches, the method returns false and leaves omodel unchanged; otherwise GetInfo
                // reads the first row.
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
            try {

                // Only row 0 of table 0 is read, so any further rows in the result are ignored.
                omodel = new ClsGy_Department_Model();

                // Numeric and flag columns are converted without a null check, so DBNull in any of
                // them makes Convert.ToInt64 or the Boolean cast throw, and the exception is
                // rethrown. Text columns become an empty string through DBNull.ToString before
                // they are trimmed.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HHelpCode = DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
                omodel.HShortNumber = DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();
                omodel.HParentID = Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = Convert.ToInt64(DS.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = (Boolean)DS.Tables[0].Rows[0]["HEndFlag"];
                omodel.HStopflag = (Boolean)DS.Tables[0].Rows[0]["HStopflag"];
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HEmpID = Convert.ToInt64(DS.Tables[0].Rows[0]["HEmpID"]);
                omodel.HEntityID = Convert.ToInt64(DS.Tables[0].Rows[0]["HEntityID"]);
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
                omodel.HUseFlag = DS.Tables[0].Rows[0]["HUseFlag"].ToString().Trim();


 
                return true;

            }
           catch(Exception Ex)
            {
                throw Ex;
            }

        }

    }
}
