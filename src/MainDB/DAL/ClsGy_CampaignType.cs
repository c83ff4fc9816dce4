/*
 * Looks up one row of the Gy_CampaignType table by internal id or by number and copies its columns
 * into the public omodel field. The constructor sets the report title, the table key and the
 * active-only list query for the ClsGy_Base_View base class. Both lookups build a SELECT against
 * MvarItemKey, return false when nothing matches, and otherwise pass the DataSet to GetInfo, which
 * reads only the first row. Callers should read omodel only after a true result.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DBUtility;
using Pub_Class;
using Pub_Control;
using SQLHelper;
using Model;

namespace DAL
{
    /// <summary>
    ///  数据访问控制视图类
    /// </summary>
    public class ClsGy_CampaignType_View : ClsGy_Base_View
    {
        /// <summary>
        /// 此控制类应用的基本数据模型
        /// </summary>
        public Model.ClsGy_CampaignType_Model omodel = new Model.ClsGy_CampaignType_Model();

        ClsCN oCn = new SQLHelper.ClsCN();

        public ClsGy_CampaignType_View()
        {
            MvarReportTitle = "活动类型";
            MvarItemKey = "Gy_CampaignType";
            SQLName = "Select HItemID,HNumber 活动代码,HName 活动 from Gy_CampaignType where HStopflag=0 Order by HItemID ";
        }
        public void Dispose()
        {
            // Only tells the runtime to skip this object's finalizer; oCn is not touched here.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Doubles every single quote so the value stays inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; null becomes an empty string.
        /// </summary>
        private static string QuoteSql(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet objDs = null;
                // The numeric id is placed in a quoted literal, e.g. 15 gives HItemID='15'.
                // ClsPub.sExeReturnInfo is a shared static passed by reference, so any call can
                // overwrite it.
                objDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (objDs.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(objDs);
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
                DataSet objDs = null;
                objDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + QuoteSql(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (objDs.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(objDs);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model is created first so that no field from an earlier lookup survives.
                // An empty table or a missing column throws here, and the exception is rethrown to
                // the caller.
                omodel = new ClsGy_CampaignType_Model();
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]); ;
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]); ;
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
