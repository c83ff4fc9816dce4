/*
 * Loads equipment records, including the HMadeMoney and HStdPay amounts, from the Gy_EquipMent
 * table into omodel. Lookups by HItemID or HNumber run through oCn; an empty result returns false,
 * any other result goes to GetInfo, which builds a new model from the first row only. The
 * constructor's SQLName lists active equipment by ID, and callers read omodel after a true return.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Control;
using DBUtility;
using Pub_Class;
namespace DAL
{
    public class ClsGy_EquipMent_View : DBUtility.ClsGy_Base_View
    {
        public Model.ClsGy_EquipMent_Model omodel = new Model.ClsGy_EquipMent_Model();
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        public ClsGy_EquipMent_View()
        {
            this.MvarReportTitle = "设备设置";
            this.MvarItemKey = "Gy_EquipMent";
            this.SQLName = "Select HItemID,HNumber 设备代码,HName 设备 from Gy_EquipMent where HStopflag=0 Order by HItemID ";

        }

        private static string SqlStr(string s)
        {
            // Doubles each single quote so the number stays inside its quoted literal, e.g. a'b
            // becomes a''b; null gives an empty string.
            return s == null ? "" : s.Replace("'", "''");
        }

        #region IDisposable 成员

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        #endregion
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                // The ID goes in as a quoted literal, e.g. 7 gives HItemID='7'; stopped equipment
                // is not filtered out.
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(ds);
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
                // When more than one row has this number, only the first one returned is loaded.
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                    return false;

                return GetInfo(ds);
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
                // Replaces omodel with a new instance, so values from an earlier lookup never
                // carry over into this one.
                this.omodel = new Model.ClsGy_EquipMent_Model();
                //基础属性
                this.omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                this.omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                this.omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                this.omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                this.omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                this.omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                this.omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                this.omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                this.omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                this.omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                //扩展属性
                this.omodel.HMadeMoney = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HMadeMoney"]);
                this.omodel.HStdPay = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HStdPay"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
