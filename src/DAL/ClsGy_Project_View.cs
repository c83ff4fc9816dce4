/*
 * Loads one project record from Gy_Project into omodel. GetInfoByID and GetInfoByNumber query all
 * columns and return false when no row matches. A match goes to GetInfo, which builds a new model
 * from the first row and returns true. SQLName lists active projects by HItemID, and any exception
 * is rethrown to the caller.
 */
#region using

using System;
using System.Data;

#endregion

#region

namespace DAL
{
    /// <summary>
    /// 项目工程
    /// </summary>
    public class ClsGy_Project_View : DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// Replaced by a new instance on each successful GetInfo, so earlier references keep stale
        /// values.
        /// </summary>
        public Model.ClsGy_Project_Model omodel = new Model.ClsGy_Project_Model();

        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        /// <summary>
        /// 标准构造函数
        /// </summary>
        public ClsGy_Project_View()
        {
            // Title and table name used by the base view; MvarItemKey is the table every query
            // here reads.
            MvarReportTitle = "项目工程设置";
            MvarItemKey = "Gy_Project";
            // List query shows only rows with HStopflag=0, with number and name aliased as 项目工程代码
            // and 项目工程.
            SQLName = "Select HItemID,HNumber 项目工程代码,HName 项目工程 from Gy_Project where HStopflag=0 Order by HItemID ";
        }

        /// <summary>
        /// Null becomes an empty string and each single quote is doubled, keeping the value inside
        /// its literal.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region 方法
        /// <summary>
        /// Only suppresses finalization; releases nothing.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 根据项目工程内码获取单条信息
        /// </summary>
        /// <returns>返回是否存在</returns>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The numeric ID is placed inside quotes in the WHERE clause.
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
                // With duplicate numbers only the first returned row is loaded.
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
        /// Reads Rows[0] of the first table, so at least one row is required. Besides the common
        /// tree columns it fills the linked customer, department and employee IDs, HCusID, HDeptID
        /// and HEmpID.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new Model.ClsGy_Project_Model();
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
                omodel.HCusID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HCusID"]);
                omodel.HDeptID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HEmpID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HEmpID"]);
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
