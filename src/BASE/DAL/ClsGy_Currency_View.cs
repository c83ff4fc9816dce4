/*
 * Loads one currency record from the Gy_Currency table into omodel, either by internal ID or by
 * code, and sets the view name, title, key and list SQL that the inherited view class uses.
 * GetInfoByID and GetInfoByNumber each query through oCn. When a row comes back, they pass the
 * DataSet to GetInfo, which replaces omodel with a new model filled from the first row. A false
 * result leaves omodel exactly as it was before the call.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using SQLHelper;
using Model;

namespace DAL
{
    public class ClsGy_Currency_View : DBUtility.ClsGy_Base_View
    {
        public ClsGy_Currency_Model omodel = new ClsGy_Currency_Model();
        private ClsCN oCn = new ClsCN();//数据库连接对象

        public ClsGy_Currency_View()
        {
            ViewNameForWeb = "h_v_Gy_Currency_ForWeb";
            MvarReportTitle = "货币设置";
            MvarItemKey = "Gy_Currency";
            // The list query shows only rows whose HStopflag is 0, ordered by HItemID, with
            // Chinese captions for the code and name columns.
            SQLName = "Select HItemID,HNumber 货币代码,HName 货币 from Gy_Currency where HStopflag=0 Order by HItemID ";
        }

        /// <summary>
        /// Only suppresses finalization for this object; nothing else is released here.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet Ds;
                // sItemID is a long, so it is concatenated inside the quotes without escaping; the
                // table name comes from MvarItemKey.
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // No matching row returns false before GetInfo runs, so omodel keeps its previous
                // contents.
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
        #region 按编码定位

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet Ds;
                // Single quotes in sNumber are doubled so that a code like A'B stays one literal.
                // A null sNumber concatenates as empty text, giving HNumber=''.
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? null : sNumber.Replace("'", "''")) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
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

        #endregion
        #region 按数据集对模块变量赋值

        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A fresh model is created first so that no field from an earlier record survives.
                // Only row 0 is read, so if several rows match a code, the first one returned
                // wins.
                omodel = new ClsGy_Currency_Model();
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
                omodel.HScale = ClsPub.isLong(Ds.Tables[0].Rows[0]["HScale"]);
                omodel.HExchangeRate = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HExchangeRate"]);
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
