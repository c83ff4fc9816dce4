/*
 * Reads one record from Gy_EntryComp into the public omodel field, by internal ID or by number,
 * along the same path as the resident view. A lookup runs a SELECT on the table named by
 * MvarItemKey and returns false on no match; otherwise GetInfo maps the first row. The constructor
 * sets the table key, the title and a list query over rows with HStopflag=0.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{
    public class ClsGy_EntryComp_View : ClsGy_Base_View
    {
        /// <summary>
        /// Replaced with a fresh model by each GetInfo call; a lookup that finds no row leaves it
        /// unchanged.
        /// </summary>
        public Model.ClsGy_EntryComp_Model omodel = new ClsGy_EntryComp_Model();
        private ClsCN oCn = new ClsCN();

        public ClsGy_EntryComp_View()
        {
            MvarReportTitle = "分公司设置";
            MvarItemKey = "Gy_EntryComp";
            this.SQLName = "Select HItemID,HNumber 分公司代码,HName 分公司项目 from Gy_EntryComp where HStopflag=0 Order by HItemID ";
        }

        #region IDisposable 成员

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }


        #endregion

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The long ID is concatenated as digits inside quotes, e.g. 15 gives HItemID='15'.
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // An empty result returns false before GetInfo, which would otherwise fail on
                // Rows[0].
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
                // Quotes are doubled and null becomes an empty string, so a number like A'1 is
                // sent as 'A''1'.
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(ds);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Maps only the identity, hierarchy, flag and text columns of the first row; any other
        /// rows are ignored, and a missing column throws.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new ClsGy_EntryComp_Model();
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
                throw e;
            }
        }
    }

}
