/*
 * Loads one Gy_ClassTimePrj row into omodel, found by HItemID or by HNumber, and sets the list
 * query and title used by the base view class. Each lookup returns false when no row matches and
 * otherwise fills the model through GetInfo from the first row only. Besides the common fields,
 * the model also gets the HDeptID and HGroupID columns.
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
    ///  数据访问控制基类
    /// </summary>
    public class ClsGy_ClassTimePrj_View : ClsGy_Base_View
    {
        /// <summary>
        /// 此控制类应用的基本数据模型
        /// </summary>
        public Model.ClsGy_ClassTimePrj_Model omodel = new Model.ClsGy_ClassTimePrj_Model();

        ClsCN oCn = new SQLHelper.ClsCN();

        public ClsGy_ClassTimePrj_View()
        {
            MvarReportTitle = "核算方式设置";
            MvarItemKey = "Gy_ClassTimePrj";
            SQLName = "Select HItemID,HNumber 核算方式代码,HName 核算方式 from Gy_ClassTimePrj where HStopflag=0 Order by HItemID ";
        }
        /// <summary>
        /// Only suppresses finalization; no connection or model is released.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Escapes quotes by doubling them; null is turned into an empty string rather than the
        /// text null.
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
                // A false result means no row has that id; omodel then keeps whatever the previous
                // successful lookup put there.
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
                // With duplicate numbers, the row the query returns first is the one copied.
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
                // The model is recreated before filling, so fields not read below keep the model's
                // defaults rather than old values.
                omodel = new ClsGy_ClassTimePrj_Model();
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]); ;

                /////核算方式通用字典
                omodel.HDeptID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HGroupID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HGroupID"]);

                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
