/*
 * Reads K3 sales-method extension records from the h_v_K3_SellStyle view into a model object.
 * Lookup by id or by number runs a query and passes the resulting DataSet to GetInfo. GetInfo
 * replaces omodel with a new model filled from the first row. SQLName holds the list query that
 * the base view class gets.
 */
using System;
using DBUtility;
using System.Data.SqlClient;
using System.Data;
using SQLHelper;
using Pub_Class;
using Model;


namespace DAL
{
    public class ClsK3_SellStyle_View:ClsGy_Base_View
    {
        public Model.ClsK3_SellStyle_Model omodel = new ClsK3_SellStyle_Model();  //基础资料模型
        private SQLHelper.ClsCN oCn = new ClsCN();

        public ClsK3_SellStyle_View()  //构造函数
        {
            MvarReportTitle = "K3销售方式扩展设置";
            MvarItemKey = "h_v_K3_SellStyle";
            // Lists only rows that are not stopped, ordered by number. HItemID keeps its name and
            // the other columns are renamed for display.
            SQLName = "Select HItemID,HNumber K3销售方式扩展代码,HName K3销售方式扩展 from h_v_K3_SellStyle where HStopflag=0 Order by HNumber ";

        }
        public void Dispose()
        {
            GC.SuppressFinalize(this);           //GC清除
        }
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The numeric id is placed inside quotes, so the database compares it as text
                // converted to the column's type.
                DataSet DS = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HItemID='" + sItemID + "'", this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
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
                // Doubles quotes in the number; a null number gives an empty literal ''.
                DataSet DS = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HNumber='" + (sNumber == null ? null : sNumber.Replace("'", "''")) + "'", this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

         public override Boolean GetInfo(DataSet DS)
        {
            try
            {
                // Starts from a fresh model so that no field from an earlier lookup carries over.
                // Only row 0 is read, and only these five columns are copied.
                omodel = new ClsK3_SellStyle_Model();
                omodel.HItemID = ClsPub.isLong(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HName"]);
                omodel.HRemark = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HRemark"]);
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);

                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
