/*
 * Loads rows of Crm_CounterWorkerBillMain for a base-data view. The constructor names the table
 * and the list query. GetInfoByID fetches one row by HInterID and hands it to GetInfo, which
 * copies it into omodel.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Model;
using Pub_Class;
using Pub_Control;

namespace DAL
{
    public class ClsCrm_CounterWorkerBill_View : DBUtility.ClsGy_Base_View
    {
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        public ClsCrm_CounterWorkerBillMain omodel = new ClsCrm_CounterWorkerBillMain();

        public ClsCrm_CounterWorkerBill_View()
        {

            this.MvarReportTitle = "竞争对手设置";
            this.MvarItemKey = "Crm_CounterWorkerBillMain";
            // SQLName is the list query for the view, and it returns rows ordered by HInterID.
            this.SQLName = "Select HInterID,HBillNo 竞争对手代码,HComName 竞争对手 from Crm_CounterWorkerBillMain Order by HInterID ";

        }
        //esc 释放资源
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(long sItemID)
        {
            //根据内码获得基础资料
            try
            {

                DataSet DSo = new DataSet();

                // The key is compared inside quotes against HInterID. MvarItemKey supplies both
                // the table name and the result-table name, so changing it in the constructor
                // redirects this lookup.
                DSo = this.oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HInterID='" + sItemID + "'", this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DSo.Tables[0].Rows.Count == 0) return false;

                return GetInfo(DSo);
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
                // A new model replaces the old one, so only HInterID and HComName are set here.
                // Rows[0] must exist, so any other caller must pass a first table with at least
                // one row.
                omodel = new ClsCrm_CounterWorkerBillMain();
                omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HComName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HComName"]);

                return true;
            }
            catch (Exception e)
            {
                throw e;
            }

        }
    }
}
