/*
 * Loads one Gy_RoutingGroup record into omodel by HItemID or HNumber, and sets the table key,
 * title and active-row list query for the base view class. Both lookups return false on an empty
 * result and otherwise call GetInfo. GetInfo fills a new model from row 0 using direct casts and
 * Convert calls instead of the ClsPub helpers that the sibling views use.
 */
using System;
using System.Data;
using Pub_Class;
using DBUtility;
using Model;
using SQLHelper;
namespace DAL
{
    public class ClsGy_RoutingGroup_View : ClsGy_Base_View
    {
        /// <summary>
        /// Valid after a lookup that returned true. A lookup that returns false leaves the prior
        /// record here.
        /// </summary>
        public ClsGy_RoutingGroup_Model omodel = new ClsGy_RoutingGroup_Model();
        private ClsCN oCn = new ClsCN();

        public ClsGy_RoutingGroup_View()
            : base()
        {
            MvarReportTitle = "工艺路线大类设置";
            MvarItemKey = "Gy_RoutingGroup";
            // Lists rows with HStopflag=0 ordered by HItemID. The headings come from the column
            // aliases.
            SQLName = "Select HItemID,HNumber 工艺路线大类代码,HName 工艺路线大类 from Gy_RoutingGroup where HStopflag=0 Order by HItemID ";
        }

        public void Dispose()
        {
            // Only suppresses finalization; nothing is released.
            GC.SuppressFinalize(this);
        }

        private static string SqlText(string sValue)
        {
            // Escapes embedded quotes by doubling them, e.g. x'y becomes x''y; null yields an
            // empty string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                // The query text depends on MvarItemKey from the constructor, e.g. Where
                // HItemID='3' for id 3.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // The number is quote-escaped. If duplicates exist, GetInfo loads only the first
                // row.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public override bool GetInfo(DataSet DS)
        {
            try
            {
                omodel = new ClsGy_RoutingGroup_Model();
                // Convert.ToInt64 throws on DBNull, so a null HItemID, HParentID or HLevel makes
                // the lookup throw instead of returning false.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                // Text columns are trimmed, so a stored value with surrounding spaces comes back
                // without them.
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HHelpCode = DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
                omodel.HShortNumber = DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();
                omodel.HParentID = Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = Convert.ToInt64(DS.Tables[0].Rows[0]["HLevel"]);
                // The unboxing casts require the column to hold a bit value. DBNull or another
                // type throws InvalidCastException.
                omodel.HEndFlag = (bool)DS.Tables[0].Rows[0]["HEndFlag"];
                omodel.HStopflag = (bool)DS.Tables[0].Rows[0]["HStopflag"];
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
