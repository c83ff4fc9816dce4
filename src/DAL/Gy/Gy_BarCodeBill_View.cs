/*
 * Looks up one barcode record and copies the first matching row into a model object for the
 * interface. GetInfoByID and GetInfoByNumber query the base table named by MvarItemKey. When a row
 * exists, they pass the DataSet to GetInfo, which replaces omodel. GetInfoByNumber_View queries
 * the h_v_Gy_BarCodeBill view and passes its row to GetInfo_View, which replaces omodel_View. The
 * two models are filled independently, so a caller reads the one that matches the lookup it made.
 * Every lookup runs through the single oCn instance and rethrows any exception to the caller.
 */
using System;
using System.Windows.Forms;
using Model;
using SQLHelper;
using Pub_Class;
using System.Data;
using Pub_Control;

namespace DAL 
{ 
    //通造字段供界面使用
    public class ClsGy_BarCodeBill_View : DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// Holds the row loaded by the last successful GetInfo. It is swapped for a new instance on
        /// each lookup, so an older reference does not see later results.
        /// </summary>
        public ClsGy_BarCodeBill_WMS_Model omodel = new ClsGy_BarCodeBill_WMS_Model();
        /// <summary>
        /// Holds the row loaded by the last successful GetInfo_View. It also carries the number and
        /// name columns that only the view supplies.
        /// </summary>
        public ClsGy_BarCodeBill_WMS_Model_View omodel_View = new ClsGy_BarCodeBill_WMS_Model_View();
        ClsCN oCn = new ClsCN();//数据连接

        public ClsGy_BarCodeBill_View()
        {
            MvarReportTitle="条码档案设置" ;
            // MvarItemKey also serves as the table name in GetInfoByID and GetInfoByNumber, so
            // changing it changes which table they query.
            MvarItemKey="Gy_BarCodeBill"; 
            // SQLName lists only records with HStopflag = 0, ordered by HItemID. The single-record
            // lookups below do not apply that stop-flag filter.
            SQLName="Select HItemID,HNumber 条码档案代码,HName 条码档案 from Gy_BarCodeBill where HStopflag=0 Order by HItemID ";
         }

        //释放资源
        public void Dispose()
        {
            // Only tells the runtime to skip finalization of this object; no connection or other
            // resource is released here.
            GC.SuppressFinalize(this);//从不调用终结器
        }

        //SQL文本转义
        private static string SqlText(string sValue)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
            // becomes a''b; null becomes an empty string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        //按ID获取单条记录,返回结果为获取到的对象实体，返回false 
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The long id is written inside quotes and compared with HItemID. The execution
                // message is written back into ClsPub.sExeReturnInfo by reference.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // With no match, the method returns false and leaves omodel holding whatever it
                // held before.
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        //按编码获取单条记录，返回结果为获取到的对象实体，　
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Despite the method name, the match is made on HBarCode, with the value escaped
                // by SqlText.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HBarCode='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;

                return GetInfo(Ds);
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        //返回查询到的记录实体　
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // Precondition: Tables[0] has at least one row, which both callers check first.
                // Only row 0 is read, so further matching rows are ignored. A new model is created
                // first so no field from an earlier lookup survives.
                omodel = new ClsGy_BarCodeBill_WMS_Model();
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HBarCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBarCode"]);
                omodel.HBarCodeType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBarCodeType"]);
                omodel.HBatchNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBatchNo"]);
                omodel.HMaterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HMaterID"]);
                omodel.HUnitID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HUnitID"]);
                omodel.HQty = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HQty"]);
                omodel.HSupID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSupID"]);
                omodel.HGroupID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HGroupID"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HSourceBillNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSourceBillNo"]);
                omodel.HSourceBillType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSourceBillType"]);
                omodel.HSourceInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSourceInterID"]);
                omodel.HSourceEntryID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSourceEntryID"]);   

                return true;
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        //按编码获取单条记录，返回结果为获取到的对象实体， 
        public bool GetInfoByNumber_View(string sNumber)
        {
            try
            {
                // Reads the view rather than MvarItemKey, so the row also carries material, unit,
                // supplier and group numbers and names alongside their ids.
                DataSet Ds = oCn.RunProcReturn("Select * from h_v_Gy_BarCodeBill Where HBarCode='" + SqlText(sNumber) + "'", "h_v_Gy_BarCodeBill", ref ClsPub.sExeReturnInfo);
                // With no match, the method returns false and leaves omodel_View unchanged; this
                // path never touches omodel.
                if (Ds.Tables[0].Rows.Count == 0) return false;

                return GetInfo_View(Ds);
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        public bool GetInfo_View(DataSet Ds)
        {
            try
            {
                // The same row-0 precondition as GetInfo applies. The new instance keeps fields
                // from earlier view lookups out.
                omodel_View = new ClsGy_BarCodeBill_WMS_Model_View();
                omodel_View.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel_View.HBarCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBarCode"]);
                omodel_View.HBarCodeType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBarCodeType"]);
                omodel_View.HBatchNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBatchNo"]);
                omodel_View.HMaterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HMaterID"]);
                omodel_View.HMaterNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMaterNumber"]);
                omodel_View.HMaterName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMaterName"]);
                omodel_View.HMaterModel = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMaterModel"]);
                omodel_View.HUnitID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HUnitID"]);
                omodel_View.HUnitName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HUnitName"]);
                omodel_View.HQty = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HQty"]);
                omodel_View.HSupID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSupID"]);
                omodel_View.HSupName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSupName"]);
                omodel_View.HGroupID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HGroupID"]);
                omodel_View.HGroupName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HGroupName"]);
                omodel_View.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel_View.HSourceBillNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSourceBillNo"]);
                omodel_View.HSourceBillType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSourceBillType"]);
                omodel_View.HSourceInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSourceInterID"]);
                omodel_View.HSourceEntryID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSourceEntryID"]);   

                return true;
            }
            catch (Exception error)
            {
                throw error;
            }
        }

     //结束        
    }
}
