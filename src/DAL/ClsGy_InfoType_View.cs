/*
 * Loads one Gy_InfoType record into omodel, found either by its internal ID or by its number, and
 * sets the list query used to show non-stopped rows. GetInfoByID and GetInfoByNumber each run a
 * Select * through the shared oCn connection and return false when no row comes back. Otherwise
 * they pass the DataSet to GetInfo, which copies the first row's columns into a fresh model.
 * Callers read omodel only after a true return.
 */
using System;
using Model;
using System.Data;
using Pub_Class;
using SQLHelper;
using DBUtility;

namespace DAL
{
    public class ClsGy_InfoType_View : ClsGy_Base_View
    {
        /// <summary>
        /// Replaced with a new instance on every successful GetInfo, so a reference taken from an
        /// earlier load keeps the old values.
        /// </summary>
        public ClsGy_InfoType_Model omodel = new ClsGy_InfoType_Model();
        private ClsCN oCn = new ClsCN();
        public ClsGy_InfoType_View()
            : base()
        {
            MvarReportTitle = "情报类型";
            MvarItemKey = "Gy_InfoType";
            // The list shows only rows with HStopflag=0, ordered by HItemID; the aliases after
            // each column are the display headers.
            SQLName = "Select HItemID,HNumber 情报代码,HName 情报名称 from Gy_InfoType where HStopflag=0 Order by HItemID ";
        }
        public void Dispose()
        {
            // Only suppresses finalization; the oCn connection is not touched here.
            GC.SuppressFinalize(this);
        }
        #region 实现查询的方法重载
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // With no matching row, omodel keeps whatever an earlier load left in it.
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDs);
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // A null number is searched as an empty string, and single quotes are doubled so
                // the value stays inside the literal, e.g. A'1 becomes 'A''1'.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? "" : sNumber.Replace("'", "''")) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDs);
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model is built first so that no field from a previously loaded record
                // survives.
                omodel = new ClsGy_InfoType_Model();
                // Only row 0 is read; if several rows share a number, whichever the database
                // returns first is used.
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
            catch (Exception err)
            {
                throw err;
            }
        }
        #endregion
    }
}
