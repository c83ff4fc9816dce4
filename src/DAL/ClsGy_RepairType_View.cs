/*
 * Loads one repair-type record from the Gy_RepairType table into omodel, looked up either by
 * internal ID or by number. Both lookups run a SELECT through oCn and pass the resulting DataSet
 * to GetInfo, which builds a fresh model from the first row. The constructor gives the base view
 * class the table key, the report title and a list query. A false return means no row matched, and
 * exceptions are rethrown to the caller.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using Pub_Class ;
using SQLHelper ;
using Model;
using DBUtility;

namespace DAL
{
	/// <summary>
	/// 数据访问类:Gy_RepairType
	/// </summary>
	public class ClsGy_RepairType_View:ClsGy_Base_View
	{
        #region  BasicMethod
        /// <summary>
        /// Holds the last record loaded. GetInfo assigns a new instance on each successful lookup,
        /// so references taken earlier keep the old values.
        /// </summary>
        public Model.ClsGy_RepairType_Model omodel = new ClsGy_RepairType_Model();
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_RepairType_View()
		{
            MvarReportTitle = "维修方式设置";
            MvarItemKey = "Gy_RepairType";
            // The list shows only rows with HStopflag=0, ordered by HItemID, with the number and
            // name columns aliased to display captions.
            SQLName = "Select HItemID,HNumber 维修方式代码,HName 维修方式 from Gy_RepairType where HStopflag=0 Order by HItemID ";
		}

        public void Dispose()
        {
            // Only suppresses finalization; no connection or other resource is released here.
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // sItemID is a long, so the text placed between the quotes is always a plain
                // number; the result table is named after MvarItemKey.
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(ds);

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
                // Doubles single quotes so that a number such as A'1 becomes A''1 inside the SQL
                // literal; a null number becomes an empty string.
                string sSafeNumber = sNumber == null ? "" : sNumber.Replace("'", "''");
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + sSafeNumber + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(ds);

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Reads only row 0 of table 0, so callers must first check that a row exists (both lookups
        /// above do); on an empty table Rows[0] throws.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new ClsGy_RepairType_Model();

                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);

                omodel.HName= ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);

                omodel.HShortNumber= ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID= ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel= ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);

                omodel.HEndFlag= ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag= ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);

                omodel.HRemark= ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
               omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion  BasicMethod
    }
}
