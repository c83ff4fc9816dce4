/*
 * Reads area records from the h_v_IF_Area view into omodel, looked up by HItemID or by HNumber.
 * Both lookups run a query and return false when no row comes back; otherwise they hand the
 * DataSet to GetInfo. SQLName holds the list query for active rows, sorted by HItemID, with
 * captioned columns.
 */
using DBUtility;
using Model;
using Pub_Class;
using SQLHelper;
using System;
using System.Data;

namespace DAL
{
    public class ClsIF_Area_View : ClsGy_Base_View
    {
        private ClsCN oCn = new ClsCN();
        public ClsGy_AreaSet_Model omodel = new ClsGy_AreaSet_Model();

        public ClsIF_Area_View()
        {
            this.MvarReportTitle = "区域设置";
            this.MvarItemKey = "h_v_IF_Area";
            this.SQLName = "Select HItemID,HNumber 区域代码,HName 区域 from h_v_IF_Area where HStopflag=0 Order by HItemID ";
        }

        public void Dispose()
        {
            // Only suppresses finalization; no other state is touched here.
            GC.SuppressFinalize(this);
        }

        public override bool GetInfo(DataSet DS)
        {
            try
            {
                // A fresh model replaces the old one before any column is read. If a read throws,
                // omodel is left partly filled rather than holding the previous record.
                this.omodel = new ClsGy_AreaSet_Model();
                // Only the first row is used. A DBNull HItemID makes Convert.ToInt64 throw, while
                // DBNull text columns become empty strings through ToString.
                this.omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                this.omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                this.omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                return true;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The ID is compared as a quoted literal. When zero rows come back, the method
                // returns false and leaves omodel unchanged.
                DataSet set = this.oCn.RunProcReturn("Select * from " + base.MvarItemKey + " Where HItemID='" + sItemID + "'", base.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (set.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                return this.GetInfo(set);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Unlike SQLName, this lookup does not filter on HStopflag, so stopped areas are
                // found too.
                DataSet set = this.oCn.RunProcReturn("Select * from " + base.MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", base.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (set.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                return this.GetInfo(set);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }
    }
}
