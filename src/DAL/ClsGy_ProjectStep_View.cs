/*
 * Loads one project step record from the Gy_ProjectStep table into the public omodel field, looked
 * up by item ID or by number. The constructor sets the report title, the table name and a list
 * query that returns only rows with HStopflag=0, ordered by HItemID, with Chinese column headers.
 * Both lookups run a SELECT *, return false when nothing matches, and otherwise pass the DataSet
 * to GetInfo, which builds a fresh model from the first row. Exceptions are rethrown to the
 * caller.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using Pub_Class;
using Model;
using DBUtility;
namespace DAL
{
    /// <summary>
    /// 项目阶段列表类，从Gy_ProjectStep表里读取记录
    /// </summary>
    public class ClsGy_ProjectStep_View : DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// Each query passes ClsPub.sExeReturnInfo by ref, so the call may write into that shared
        /// static field.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();//数据库处理类实例对象
        /// <summary>
        /// Holds the last record loaded; a lookup that returns false leaves the previous record
        /// here untouched.
        /// </summary>
        public Model.ClsGy_ProjectStep_Model omodel = new Model.ClsGy_ProjectStep_Model();
        public ClsGy_ProjectStep_View() : base()
        {
            MvarReportTitle = "项目阶段";//单据名称
            MvarItemKey = "Gy_ProjectStep";//表名
            // The aliases become the list's column headers, and HItemID stays as the first column.
            SQLName = "Select HItemID,HNumber 项目阶段代码,HName 项目阶段 from Gy_ProjectStep where HStopflag=0 Order by HItemID ";
        }
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; null becomes an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool GetInfoByID(long sItemID)
        {
            DataSet dsItem;
            try
            {
                dsItem = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // The empty check must come first, because GetInfo reads Rows[0] and would throw
                // on an empty table.
                if (dsItem.Tables[0].Rows.Count == 0) return false;
                return GetInfo(dsItem);
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet dsItem;
                // If several rows share the number, GetInfo only uses the first one returned.
                dsItem = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (dsItem.Tables[0].Rows.Count == 0) return false;
                return GetInfo(dsItem);
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        /// <summary>
        /// Reads row 0 of the first table only; the caller must make sure at least one row exists,
        /// and a missing column name makes the DataRow indexer throw.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new instance is built on each call, so no field from an earlier record carries
                // over.
                omodel = new Model.ClsGy_ProjectStep_Model();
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
                omodel.HEnglishName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEnglishName"]);
                return true;
            }
            catch (Exception error)
            {
                throw error;
            }
        }
    }
}
