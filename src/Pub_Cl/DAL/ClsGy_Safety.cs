/*
 * Loads one row of the Gy_Safety table into a model object. The constructor sets the table key and
 * a list query of active rows. GetInfoByID and GetInfoByNumber each run a Select * filtered on one
 * column. They return false when nothing matches; otherwise they pass the DataSet to GetInfo,
 * which fills a fresh omodel from the first row. Errors from the query or from field conversion
 * are rethrown to the caller.
 */
using System;
using System.Data;
using Pub_Class ;

namespace DAL
{
    public class ClsGy_Safety_View:DBUtility.ClsGy_Base_View 
    {
        public Model.ClsGy_Safety_Model omodel =new Model.ClsGy_Safety_Model ();
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_Safety_View()
        {
            MvarReportTitle = "安全项目设置";
            MvarItemKey = "Gy_Safety";
            // Columns are aliased as display headings, and only rows with HStopflag=0 are listed,
            // in HItemID order.
            SQLName = "Select HItemID,HNumber 安全项目代码,HName 安全项目 from Gy_Safety where HStopflag=0 Order by HItemID ";
        }

        public  void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// When no row has this ID the method returns false and leaves omodel holding whatever it
        /// held before.
        /// </summary>
        public override bool GetInfoByID (long sItemID)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey,ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)      return false;
                return GetInfo(Ds);
            }
            catch (Exception e)
            {
                throw e ;
            }
        }
        public override bool GetInfoByNumber (string sNumber)
        {
            try
            {
                // A null number becomes an empty string and each single quote is doubled, so A'B
                // is sent as 'A''B'.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey,ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)      return false;
                return GetInfo(Ds);
            }
            catch (Exception e)
            {
                throw e ;
            }
        }
        /// <summary>
        /// Only row 0 of the first table is read, so when several rows match, the first one
        /// returned wins; an empty table throws here, which is why both lookups check the row count
        /// first.
        /// </summary>
        public override  bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model is built on each call so values from an earlier lookup never carry
                // over.
                omodel =new Model.ClsGy_Safety_Model ();
                omodel.HItemID =ClsPub.isLong( Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber =ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName =ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber =ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID =ClsPub.isLong( Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel =ClsPub.isLong( Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag =ClsPub.isBool( Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag =ClsPub.isBool( Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark =ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode =ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
     }
}
