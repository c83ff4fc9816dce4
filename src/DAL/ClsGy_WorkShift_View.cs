/*
 * Looks up one work-shift header through the h_v_Gy_WorkShift view, by item ID or by shift code,
 * and loads it into the public omodel. The two lookups return false when nothing matches and
 * otherwise pass the DataSet to GetInfo. SQLName provides a pick list of shifts that are not
 * stopped, ordered by HItemID.
 */
using System;
using System.Data;
using Pub_Class;
using SQLHelper;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// 班次设置 简码表
    /// </summary>
    public class ClsGy_WorkShift_View : ClsGy_Base_View
    {
        public Model.ClsGy_WorkShiftMain omodel = new Model.ClsGy_WorkShiftMain();
        private ClsCN oCn = new ClsCN();

        public ClsGy_WorkShift_View()
        {
            MvarReportTitle = "班次设置";
            // The view name is also used as the FROM target and the DataSet table name in both
            // lookup queries.
            MvarItemKey = "h_v_Gy_WorkShift";
            SQLName = "Select HItemID,HNumber 班次代码,HName 班次名称 from h_v_Gy_WorkShift where HStopflag=0 Order by HItemID ";
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The long ID is written as a quoted literal. Any message from the call lands in
                // the shared static ClsPub.sExeReturnInfo.
                DataSet DsInfo = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (DsInfo.Tables[0].Rows.Count == 0)
                    return false;

                return GetInfo(DsInfo);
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
                // SqlText doubles single quotes in the code so that it fits inside the quoted
                // literal.
                DataSet DsInfo = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (DsInfo.Tables[0].Rows.Count == 0)
                    return false;

                return GetInfo(DsInfo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads only the first row into a fresh omodel. An empty table or a missing column throws.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new Model.ClsGy_WorkShiftMain();
                // The view exposes the key as HItemID, and here it is stored in the model's
                // HInterID.
                omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HNote  =ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNote"]);
                omodel.HDeptID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HWorkTimes = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HWorkTimes"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
 
    }
}
