/*
 * Loads work-center records from the h_v_K3_WorkCenter view into omodel by HItemID or HNumber. A
 * lookup with no matching row returns false; otherwise GetInfo copies the first row's ID, number,
 * name, stop flag, remark and bar code. SQLName is the list query over active rows, sorted by
 * HNumber.
 */
using DBUtility;
using Model;
using Pub_Class;
using SQLHelper;
using System;
using System.Data;

namespace DAL
{
    public class ClsK3_WorkCenter_View : ClsGy_Base_View
    {
        private ClsCN oCn = new ClsCN();
        public ClsK3_WorkCenter_Model omodel = new ClsK3_WorkCenter_Model();

        public ClsK3_WorkCenter_View()
        {
            this.MvarReportTitle = "K3工作中心设置";
            this.MvarItemKey = "h_v_K3_WorkCenter";
            this.SQLName = "Select HItemID,HNumber K3生产资源代码,HName K3生产资源,HBarCode 条形码 from h_v_K3_WorkCenter where HStopflag=0 Order by HNumber ";
        }

        public void Dispose()
        {
            // Only suppresses finalization; nothing else is released.
            GC.SuppressFinalize(this);
        }

        public override bool GetInfo(DataSet DS)
        {
            try
            {
                // The model is rebuilt on every call, so fields from an earlier record never carry
                // over. A throwing read leaves the new model partly filled.
                this.omodel = new ClsK3_WorkCenter_Model();
                // A DBNull HItemID makes Convert.ToInt64 throw. DBNull text columns turn into
                // empty strings before Trim.
                this.omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                this.omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                this.omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                this.omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                this.omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                this.omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
                return true;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // When zero rows match, the method returns false and omodel keeps the last record
                // loaded.
                DataSet set = this.oCn.RunProcReturn("Select * from " + base.MvarItemKey + " Where HItemID='" + sItemID + "'", base.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (set.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                return this.GetInfo(set);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Quotes in the number are doubled before it is embedded. Stopped work centers are
                // also matched here.
                DataSet set = this.oCn.RunProcReturn("Select * from " + base.MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", base.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (set.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                return this.GetInfo(set);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }
    }
}
