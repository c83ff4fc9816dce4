/*
 * Loads one port record from Gy_Port into omodel. GetInfoByID and GetInfoByNumber select all
 * columns, return false when no row matches, and otherwise pass the DataSet to GetInfo. GetInfo
 * builds a fresh model from the first row. SQLName holds the list query of active ports, and any
 * exception is rethrown to the caller.
 */
#region using

using System;
using System.Data;

#endregion

#region

namespace DAL
{
    /// <summary>
    /// 港口
    /// </summary>
    public class ClsGy_Port_View : DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// Replaced by a new instance on each successful GetInfo, so a reference taken earlier
        /// keeps the old values.
        /// </summary>
        public Model.ClsGy_Port_Model omodel = new Model.ClsGy_Port_Model();

        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        /// <summary>
        /// 标准构造函数
        /// </summary>
        public ClsGy_Port_View()
        {
            MvarReportTitle = "港口设置";
            MvarItemKey = "Gy_Port";
            // List query shows only rows with HStopflag=0, with number and name aliased as 港口代码
            // and 港口, ordered by HItemID.
            SQLName = "Select HItemID,HNumber 港口代码,HName 港口 from Gy_Port where HStopflag=0 Order by HItemID ";
        }

        /// <summary>
        /// Null becomes an empty string and each single quote is doubled, e.g. a'b becomes a''b.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region 方法
        /// <summary>
        /// Only suppresses finalization; no connection or other resource is released here.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 根据港口内码获取单条信息
        /// </summary>
        /// <returns>返回是否存在</returns>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The numeric ID is written inside quotes in the WHERE clause.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
            }
            catch (Exception exc)
            {

                throw exc;
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // If several rows share the number, GetInfo uses only the first one returned.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);

            }
            catch (Exception exc)
            {
                throw exc;
            }
        }


        /// <summary>
        /// Reads Rows[0] of the first table, so the caller must make sure that table has at least
        /// one row; both lookup methods check this first. Besides the common columns it fills
        /// HEngName and HCIQNo.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new Model.ClsGy_Port_Model();
                omodel.HItemID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                omodel.HEngName = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEngName"]);
                omodel.HCIQNo = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HCIQNo"]);
                return true;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        #endregion

    }

    #endregion
}
