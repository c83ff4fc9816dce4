/*
 * Reads Gy_PropertyType rows into the public omodel. Lookups by ID or by number fetch all columns
 * and return false when nothing matches. Otherwise they hand the DataSet to GetInfo, which copies
 * the first row into a fresh model. The constructor also supplies SQLName, a listing query over
 * active rows.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using Pub_Class;
using Model;

namespace DAL
{
    public class ClsGy_PropertyType_View : DBUtility.ClsGy_Base_View
    {
        public ClsGy_PropertyType_Model omodel = new ClsGy_PropertyType_Model();
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_PropertyType_View()
        {
            this.MvarReportTitle = "辅助属性类别设置";
            this.MvarItemKey = "Gy_PropertyType";
            // The listing shows only rows with HStopflag 0, ordered by HItemID. Its number and
            // name columns carry display aliases while HItemID keeps its own name.
            this.SQLName = "Select HItemID,HNumber 辅助属性类别代码,HName 辅助属性类别 from Gy_PropertyType where HStopflag=0 Order by HItemID ";
        }
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }
        /// <summary>
        /// Only suppresses finalization; nothing is released here.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The numeric ID is sent inside quotes, e.g. HItemID='42'. The zero-row check must
                // come first because GetInfo reads Rows[0] without checking.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model is created on every call, so values from an earlier lookup never
                // carry over. Each column is converted through the ClsPub helpers before it is
                // stored.
                omodel = new ClsGy_PropertyType_Model();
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
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
