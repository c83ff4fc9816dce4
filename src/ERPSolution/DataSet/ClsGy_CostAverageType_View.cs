/*
 * Loads cost allocation type records from Gy_CostAverageType into the omodel field, by ID or by
 * number, and sets SQLName to a list query of active rows. Both lookups run a select, return false
 * when it is empty, and otherwise pass the DataSet to GetInfo. GetInfo builds a new model from the
 * first row, including the HAverageRemark and HMakeTime columns. A false result leaves omodel
 * unchanged.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// 成本分配类型设置操作数据类
    /// </summary>
    public class ClsGy_CostAverageType_View : ClsGy_Base_View
    {
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Holds the result of the last successful lookup; read it only after a true return.
        /// </summary>
        public Model.ClsGy_CostAverageType_Model omodel = new Model.ClsGy_CostAverageType_Model();
        public ClsGy_CostAverageType_View()
        {
            MvarReportTitle = "成本分配类型设置";
            MvarItemKey = "Gy_CostAverageType";

            // Lists only active rows in ID order, with the number and name columns renamed by the
            // aliases.
            SQLName = "Select HItemID,HNumber 成本分配类型代码,HName 成本分配类型 from Gy_CostAverageType where HStopflag=0 Order by HItemID ";

        }
        /// <summary>
        /// Only suppresses finalization; nothing else is released here.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// 根据对象ID 取得对象内容
        /// </summary>
        /// <returns></returns>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The ID is compared as a quoted literal, so 12 is sent as HItemID='12'.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDs);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 根据对象编码取得对象内容
        /// </summary>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // A null number becomes an empty string and single quotes are doubled, so it's is
                // sent as it''s.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? "" : sNumber.Replace("'", "''")) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                // When several rows share the number, GetInfo uses whichever comes first in the
                // result.
                return GetInfo(oDs);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 将数据集赋值对象
        /// </summary>
        /// <returns></returns>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A fresh model on each call, so values from an earlier lookup are not carried
                // over.
                omodel = new Model.ClsGy_CostAverageType_Model();
                // Reads only row 0 of the first table; the callers check the row count first
                // because Rows[0] on an empty table throws.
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
                // These two columns are read here and not in the big-area loader, so the table
                // must have both.
                omodel.HAverageRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HAverageRemark"]);
                omodel.HMakeTime = ClsPub.isDate(Ds.Tables[0].Rows[0]["HMakeTime"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
