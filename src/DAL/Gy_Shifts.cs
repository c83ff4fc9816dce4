/*
 * Reads one shift record from Gy_Shifts into a ClsGy_Shifts_Model for the base view class, looked
 * up either by HItemID or by HNumber. Both lookups query the table named in MvarItemKey. When a
 * row exists they pass the DataSet to GetInfo, which builds a new omodel from the first row. When
 * no row exists they return false and leave omodel unchanged. SQLName is the list query for shifts
 * whose HStopflag is 0, with caption aliases for display.
 */
using System;
using System.Windows.Forms;
using System.Data;
using SQLHelper;
using Model;
using Pub_Class;
using DBUtility;

namespace DAL
{
    public class ClsGy_Shifts_View : ClsGy_Base_View
    {
        /// <summary>
        /// A connection object owned by this view and used by both lookups.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_Shifts_Model omodel = new ClsGy_Shifts_Model();

        public ClsGy_Shifts_View()
        {
            MvarReportTitle = "班次设置";
            MvarItemKey = "Gy_Shifts";
            SQLName = "Select HItemID,HNumber 班次代码,HName 班次 from Gy_Shifts where HStopflag=0 Order by HItemID ";
        }
        public void Dispose()
        {
            // Only suppresses finalization; there is no other cleanup.
            GC.SuppressFinalize(this);
        }
        #region
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                DataSet Ds = new DataSet();
                // The ID is quoted as a string literal. For example, 7 becomes "Where
                // HItemID='7'".
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet Ds = new DataSet();
                // Single quotes are doubled, so "A'1" is sent as 'A''1'. A null number
                // concatenates as an empty string and compares HNumber=''.
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? null : sNumber.Replace("'", "''")) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A fresh model on every call stops fields from an earlier record carrying over.
                omodel = new ClsGy_Shifts_Model();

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
                omodel.HDeptID= ClsPub.isLong(Ds.Tables[0].Rows[0]["HDeptID"]);
                // Begin and end times are kept as strings; work time is read as a single-precision
                // number.
                omodel.HBeginTimes= ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBeginTimes"]);
                omodel.HEndTimes = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEndTimes"]);
                omodel.HWorkTimes= ClsPub.isSingle(Ds.Tables[0].Rows[0]["HWorkTimes"]); 
                return true;
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
        #endregion		
    }
}
