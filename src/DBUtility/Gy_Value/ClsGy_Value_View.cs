/*
 * Reads value item settings from the Gy_Value table into the public omodel. GetInfoByID and
 * GetInfoByNumber each run one lookup query, and when a row is found they hand the result to
 * GetInfo, which copies the first row's columns into a new model. The lookups return false when no
 * row matches and true once the model is filled; database errors are rethrown. SQLName holds the
 * list query for this view, which shows only items that are not stopped.
 */
using System.Data;
using System;
using SQLHelper;
using Model;
using System.Windows.Forms;
using Pub_Class;

namespace DAL
{
	/// <summary>
	/// 3.1.1.2	产值项目设置
	/// </summary>
	public class ClsGy_Value_View:DBUtility.ClsGy_Base_View
    {
        ClsCN oCn = new ClsCN();
        public ClsGy_Value_Model omodel = new ClsGy_Value_Model();
        public ClsGy_Value_View()
        {
            MvarReportTitle = "产值项目设置";
            MvarItemKey = "Gy_Value";
            // The list query returns only rows with HStopflag=0, ordered by HItemID, with the code
            // and name columns aliased to their display headings.
            SQLName = "Select HItemID,HNumber 产值项目代码,HName 产值项目 from Gy_Value where HStopflag=0 Order by HItemID ";
        }
        /// <summary>
        /// 析构
        /// </summary>
        public void Dispose()
        {
            // Dispose does nothing beyond suppressing finalization of this object.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// 根据ID  取得对象信息
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // When no row matches, omodel is left untouched and still holds the result of any
                // earlier lookup.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref  ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return  GetInfo(Ds);
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        /// <summary>
        /// 根据编码  取得对象信息
        /// </summary>
        /// <param name="sNumber"></param>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                string sSafeNumber = sNumber == null ? null : sNumber.Replace("'", "''");
                // The code is matched exactly, quotes doubled as in O'Neil to O''Neil, and stopped
                // items are not filtered out here, unlike the list query.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + sSafeNumber + "'", MvarItemKey, ref  ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return GetInfo(Ds);
            }
            catch (Exception err)
            {
                throw err;
            }
        }
         /// <summary>
        /// 根据传入数据集加载对象信息
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model is created on every load, so no field from a previous lookup
                // survives into this one.
                omodel = new ClsGy_Value_Model();
                // Only row 0 is read; if the dataset held several rows, the others would be
                // ignored.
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
            catch(Exception err)
            {
                throw err;
            }
        }
    }
}
