/*
 * Provides read-only lookup of records from the h_v_IF_Source view, both as list queries in
 * SQLName and SQLNameByRelation and as single-record loads into omodel. GetInfoByID and
 * GetInfoByNumber query by key and return false when no row comes back. Otherwise they hand the
 * DataSet to GetInfo, which fills a fresh omodel from the first row.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using Pub_Class;
using Pub_Control;

using DBUtility;
using Model;
namespace DAL
{
    public class ClsIF_Source_View : ClsGy_Base_View
    {
        private ClsCN oCn = new ClsCN();
        public ClsGy_Source_Model omodel = new ClsGy_Source_Model();
        public  ClsIF_Source_View()
        {
            MvarReportTitle = "生产资源设置";
            MvarItemKey = "h_v_IF_Source";

            // Lists only active rows (HStopflag=0) in HItemID order with aliased column names;
            // SQLNameByRelation reads another view and applies no such filter.
            SQLName = @"Select HItemID,HNumber 生产资源代码,HName 生产资源 from h_v_IF_Source where HStopflag=0 Order by HItemID ";
            SQLNameByRelation = @"Select HItemID,HNumber 生产资源代码,HName 生产资源 from h_v_Sc_GetSource2 ";

        }
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The numeric ID is compared as a quoted literal, e.g. HItemID='42'.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Apostrophes in the number are doubled inline so the value stays inside the
                // quoted literal.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? null : sNumber.Replace("'", "''")) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                // A new model replaces the previous one, so anything still holding the old omodel
                // keeps its old values; only the ID, number and name are filled, with text
                // trimmed.
                omodel = new ClsGy_Source_Model();
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
    }
}
