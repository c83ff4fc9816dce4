/*
 * Writes and reads barcode-detail rows of Kf_ICStockBillSub_WMS through a connection owned by each
 * instance. Callers fill DetailColl and call AddNew, which inserts every entry in one transaction.
 * Show loads a single row for a material into omodel. DeleteByID, SetGridViewByBillNo and
 * HavParentCarCode run standalone statements without a transaction. Every call hands the shared
 * static Pub_Class.ClsPub.sExeReturnInfo to the helper by ref.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace DAL
{
    public class ClsGy_BarCodeEdit_Ctl
    {
        /// <summary>
        /// Private connection for this instance; AddNew's transaction runs on it.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public Model.ClsGy_BarCodeEdit_Model omodel = new Model.ClsGy_BarCodeEdit_Model();
        /// <summary>
        /// Rows queued for AddNew. AddNew reads them but does not clear the list, so calling AddNew
        /// again inserts the same rows again.
        /// </summary>
        public List<Model.ClsGy_BarCodeEdit_Model> DetailColl = new List<Model.ClsGy_BarCodeEdit_Model>();

        private static string SqlText(object sValue)
        {
            return sValue == null ? "" : sValue.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Inserts every queued row inside one transaction. A failing insert rolls back all rows
        /// already written and the exception propagates to the caller. An empty DetailColl still
        /// opens and commits a transaction and returns true. String columns pass through SqlText,
        /// while numeric fields are concatenated as their default text. HMaker comes from the
        /// current user name and HMakeDate from the server clock via getdate().
        /// </summary>
        public bool AddNew()
        {
            try
            {
                oCn.BeginTran();

                foreach (Model.ClsGy_BarCodeEdit_Model objModel in DetailColl)
                {
                    oCn.RunProc(" INSERT INTO [Kf_ICStockBillSub_WMS] ([HInterID],[HEntryID],[HBillType],[HMaterID],[HProcID] ,[HWhID],[HSCWhID],[HStockPlaceID],[HOutStockPlaceID],[HGroupID] ,[HQty],[HBarCode],[HAddr],[HBatchNo],[HMaker],[HMakeDate] ,[HSourceInterID],[HSourceEntryID],[HSourceBillType],[HSourceItemID],[HBarCodeType])  Values ('" + SqlText(objModel.HInterID) + "'," + objModel.HEntryID + ",'" + SqlText(objModel.HBillType) + "'," + objModel.HMaterID + "," + objModel.HProcID + "," + objModel.HWhID + "," + objModel.HSCWhID + "," + objModel.HStockPlaceID + "," + objModel.HOutStockPlaceID + "," + objModel.HGroupID + "," + objModel.HQty + ",'" + SqlText(objModel.HBarCode) + "','" + SqlText(objModel.HAddr) + "','" + SqlText(objModel.HBatchNo) + "','" + SqlText(Pub_Class.ClsPub.CurUserName) + "',getdate()," + objModel.HSourceInterID + "," + objModel.HSourceEntryID + ",'" + SqlText(objModel.HSourceBillType) + "'," + objModel.HSourceItemID + ",'"+SqlText(objModel.HBarCodeType)+"')", ref Pub_Class.ClsPub.sExeReturnInfo);
                }
                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                oCn.RollBack();
                throw Err;
            }
        }


        /// <summary>
        /// Deletes by HItemID, with the number written as a quoted literal. It runs outside any
        /// transaction and returns true whether or not a row matched; only an exception signals
        /// failure.
        /// </summary>
        public bool DeleteByID(long sItemID)
        {
            try
            {
              
                oCn.RunProc("Delete from Kf_ICStockBillSub_WMS where HItemID='" + sItemID + "'", ref Pub_Class.ClsPub.sExeReturnInfo);

                return true;
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        /// <summary>
        /// The parameter is matched against the view's HBillType column. The method returns null
        /// both when no rows match and when the query throws, so a null result covers both cases.
        /// </summary>
        public DataSet SetGridViewByBillNo(string sBillNo)
        {
            try
            {
                DataSet objDS = oCn.RunProcReturn("Select * from h_v_Kf_StockBarCodeList Where HBillType='" + SqlText(sBillNo) + "'", "h_v_Kf_StockBarCodeList", ref Pub_Class.ClsPub.sExeReturnInfo);
                if (objDS.Tables[0].Rows.Count == 0) return null;

                return objDS;
             }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns true when at least one Gy_BarCodeBill row carries this barcode. Errors are
        /// rethrown rather than reported as false.
        /// </summary>
        public bool HavParentCarCode(string sCode)
        {
            try
            {
                DataSet objDS = oCn.RunProcReturn("Select * from Gy_BarCodeBill Where hbarcode='" + SqlText(sCode) + "'", "Gy_BarCodeBill", ref Pub_Class.ClsPub.sExeReturnInfo);
                if (objDS.Tables[0].Rows.Count == 0) return false;

                return true;
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        /// <summary>
        /// Fills omodel from the first row matching the material ID and returns true. A false
        /// result leaves omodel untouched. Only seven fields are assigned, so the rest keep
        /// whatever they held before.
        /// </summary>
        public bool Show(long sMater)
        {
            try
            {
               DataSet objDS = oCn.RunProcReturn("Select * from Kf_ICStockBillSub_WMS Where HMaterID='" + sMater + "'", "Kf_ICStockBillSub_WMS", ref Pub_Class.ClsPub.sExeReturnInfo);
               if (objDS.Tables[0].Rows.Count == 0) return false;

               omodel.HMaterID = Pub_Class.ClsPub.isLong(objDS.Tables[0].Rows[0]["HMaterID"]);
               omodel.HQty = Pub_Class.ClsPub.isDoule(objDS.Tables[0].Rows[0]["HQty"]);
               omodel.HBarCode = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[0]["HBarCode"]);
               omodel.HBatchNo = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[0]["HBatchNo"]);
               omodel.HSourceInterID = Pub_Class.ClsPub.isLong(objDS.Tables[0].Rows[0]["HSourceInterID"]);
               omodel.HSourceEntryID = Pub_Class.ClsPub.isLong(objDS.Tables[0].Rows[0]["HSourceEntryID"]);
               omodel.HSourceBillType = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[0]["HSourceBillType"]);

               return true;
              
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
    }
}
