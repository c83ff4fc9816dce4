/*
 * Loads one row of the Gy_StockPlaceGroup table into a model object. The constructor sets the
 * table key and a list query of active rows. GetInfoByID and GetInfoByNumber each run a Select *
 * filtered on one column. They return false when nothing matches; otherwise they pass the DataSet
 * to GetInfo. GetInfo creates a new omodel from the first row, reading the usual code-table
 * columns plus HWHID. Errors are rethrown to the caller.
 */
using System;
using System.Data;
using Pub_Class ;

namespace DAL
{
    public class ClsGy_StockPlaceGroup_View:DBUtility.ClsGy_Base_View 
    {
        public Model.ClsGy_StockPlaceGroup_Model omodel =new Model.ClsGy_StockPlaceGroup_Model ();
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_StockPlaceGroup_View()
        {
            MvarReportTitle = "仓位组设置";
            MvarItemKey = "Gy_StockPlaceGroup";
            // Columns are aliased as display headings, and only rows with HStopflag=0 are listed,
            // in HItemID order.
            SQLName = "Select HItemID,HNumber 仓位组代码,HName 仓位组 from Gy_StockPlaceGroup where HStopflag=0 Order by HItemID ";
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
        /// Only row 0 of the first table is read, so with duplicate matches the first row returned
        /// wins; an empty table throws here, which is why the lookups check the row count first.
        /// </summary>
        public override  bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model is built on each call so no field from an earlier lookup survives.
                omodel =new Model.ClsGy_StockPlaceGroup_Model ();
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
                // HWHID is the only column read here beyond the set shared with the other code
                // tables, and it is converted with isLong.
                omodel.HWHID =ClsPub.isLong( Ds.Tables[0].Rows[0]["HWHID"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
     }
}
