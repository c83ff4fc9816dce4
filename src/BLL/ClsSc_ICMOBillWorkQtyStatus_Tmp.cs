/*
 * Keeps one row per bill in Sc_ICMOBillWorkQtyStatus_Tmp, holding quantities, a barcode, an
 * address, and source and relation references. AddBill inserts omodel as a new row under a newly
 * created ID, ModifyBill rewrites an existing row from omodel, and ShowBill loads a row back into
 * omodel. The same model instance therefore carries data between these calls. IsEnded decides
 * whether a bill is finished by asking a stored procedure instead of reading this table. Writes
 * run in a transaction on the base class's oCn and are rolled back and rethrown on failure.
 */
using SQLHelper;
using System;

using DBUtility;
using Model;
using Pub_Class;
using System.Data;
using System.Windows.Forms;

namespace DAL
{
    public class ClsSc_ICMOBillWorkQtyStatus_Tmp : ClsXt_BaseBill
    {
        public Model.ClsSc_ICMOBillWorkQtyStatus_Tmp omodel = new Model.ClsSc_ICMOBillWorkQtyStatus_Tmp();  //模型，需要的参考模型

        /// <summary>
        /// Only the main table key is set. All detail keys stay empty because this bill has no
        /// detail table.
        /// </summary>
        public ClsSc_ICMOBillWorkQtyStatus_Tmp()
            : base()
        {
            MvarItemKeySub = "";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_ICMOBillWorkQtyStatus_Tmp";
            MvarReportTitle = "生产产量状态临时表";
            BillType = "3724";

        }

        ~ClsSc_ICMOBillWorkQtyStatus_Tmp()
        {
        }

        /// <summary>
        /// Every string column written below passes through this quote doubling, while numeric
        /// fields are concatenated into the SQL as they are.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Rewrites the listed columns from omodel for the row whose HInterID equals lngBillKey,
        /// not omodel.HInterID. HBillType, HMaker and HMakeDate keep their stored values.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref String sReturn)
        {


            try
            {
                //--开始事务
                oCn.BeginTran();
                oCn.RunProc("UpDate Sc_ICMOBillWorkQtyStatus_Tmp set  " + @"HSourceID=" + omodel.HSourceID + @"," + @"HReportType=" + omodel.HReportType + @"," + @"HPieceQty=" + omodel.HPieceQty + @"," + @"HQty=" + omodel.HQty + @"," + @"HBarCode='" + SqlText(omodel.HBarCode) + @"'," + @"HAddr='" + SqlText(omodel.HAddr) + @"'," + @"HSourceInterID=" + omodel.HSourceInterID + @"," + @"HSourceEntryID=" + omodel.HSourceEntryID + @"," + @"HSourceBillNo='" + SqlText(omodel.HSourceBillNo) + @"'," + @"HSplitNO='" + SqlText(omodel.HSplitNO) + @"'," + @"HSourceBillType='" + SqlText(omodel.HSourceBillType) + @"'," + @"HRelationInterID=" + omodel.HRelationInterID + @"," + @"HRelationEntryID=" + omodel.HRelationEntryID + @"," + @"HRelationBillNo='" + SqlText(omodel.HRelationBillNo) + @"'," + @"HReportEntryID=" + omodel.HReportEntryID + @" where HInterID=" + lngBillKey + "");


                // DeleteRelation runs after the update inside the same transaction. Any text it
                // puts in sReturn is overwritten by the success message on the next line.
                DeleteRelation(ref sReturn, lngBillKey);
                sReturn = "修改单据成功！";
                //--提交事务
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                //--回滚事务
                oCn.RollBack();
                throw ex;
            }

        }

        /// <summary>
        /// Inserts omodel as a new row and stores the new key in omodel.HInterID, so the caller can
        /// read it afterwards.
        /// </summary>
        public override Boolean AddBill(ref String sReturn)
        {


            try
            {
                // The ID is created before BeginTran, so this call is outside the transaction that
                // the catch rolls back.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                //--开始事务
                oCn.BeginTran();
                // HMaker and HMakeDate come from the current user and ClsPub.GetServerDate, not
                // from omodel.
                oCn.RunProc("Insert Into Sc_ICMOBillWorkQtyStatus_Tmp   (HInterID,HBillType,HSourceID,HReportType,HPieceQty,HQty,HBarCode,HAddr,HMaker,HMakeDate,HSourceInterID,HSourceEntryID,HSourceBillNo,HSplitNO,HSourceBillType,HRelationInterID,HRelationEntryID,HRelationBillNo,HReportEntryID)  values(" + omodel.HInterID + @",'" + SqlText(BillType) + @"'," + omodel.HSourceID + @"," + omodel.HReportType + @"," + omodel.HPieceQty + @"," + omodel.HQty + @",'" + SqlText(omodel.HBarCode) + @"','" + SqlText(omodel.HAddr) + @"','" + SqlText(ClsPub.CurUserName) + @"','" + SqlText(ClsPub.GetServerDate(-1)) + @"'," + omodel.HSourceInterID + @"," + omodel.HSourceEntryID + @",'" + SqlText(omodel.HSourceBillNo) + @"','" + SqlText(omodel.HSplitNO) + @"','" + SqlText(omodel.HSourceBillType) + @"'," + omodel.HRelationInterID + @"," + omodel.HRelationEntryID + @",'" + SqlText(omodel.HRelationBillNo) + @"'," + omodel.HReportEntryID + @") ");




                sReturn = "新增单据成功！";
                //--提交事务
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                //--回滚事务
                oCn.RollBack();
                throw ex;

            }

        }

        /// <summary>
        /// Loads the single row into omodel, or returns false with a not-found message when no row
        /// matches. No transaction is used, so the catch only reports and rethrows.
        /// </summary>
        public override Boolean ShowBill(long lngBillKey, ref String sReturn)
        {


            try
            {
               DataSet ods;
               //--取单据头信息
               ods = oCn.RunProcReturn("Select * from Sc_ICMOBillWorkQtyStatus_Tmp Where HInterID=" + lngBillKey + "", "Sc_ICMOBillWorkQtyStatus_Tmp");
               if (ods.Tables[0].Rows.Count == 0)
               {
                   sReturn = "单据未找到！";
                   return false;
               }

               omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
               omodel.HBillType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
               omodel.HSourceID = ClsPub.isLong(ods.Tables[0].Rows[0]["HSourceID"]);
               omodel.HReportType = ClsPub.isLong(ods.Tables[0].Rows[0]["HReportType"]);
               omodel.HPieceQty = ClsPub.isLong(ods.Tables[0].Rows[0]["HPieceQty"]);
               omodel.HQty = ClsPub.isDoule(ods.Tables[0].Rows[0]["HQty"]);
               omodel.HBarCode = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBarCode"]);
               omodel.HAddr = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HAddr"]);
               omodel.HMaker = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HMaker"]);
               omodel.HMakeDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HMakeDate"]);
               omodel.HSourceInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HSourceInterID"]);
               omodel.HSourceEntryID = ClsPub.isLong(ods.Tables[0].Rows[0]["HSourceEntryID"]);
               omodel.HSourceBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HSourceBillNo"]);
               omodel.HSplitNO = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HSplitNO"]);
               omodel.HSourceBillType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HSourceBillType"]);
               omodel.HRelationInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HRelationInterID"]);
               omodel.HRelationEntryID = ClsPub.isLong(ods.Tables[0].Rows[0]["HRelationEntryID"]);
               omodel.HRelationBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HRelationBillNo"]);
               omodel.HReportEntryID = ClsPub.isLong(ods.Tables[0].Rows[0]["HReportEntryID"]);
            
               sReturn = "显示单据成功！";
               return true;
           }
           catch (Exception ex)
           {
               sReturn = ex.Message;

               throw ex;
           }

       }

       /// <summary>
       /// Reports whether the bill with this HInterID is finished, based on the first row that the
       /// h_p_Sc_ICMOReportBill_WMSQty procedure returns.
       /// </summary>
       public Boolean IsEnded(Int64 HInterID,ref string sReturn)
       {

           try
           {
               DataSet oDs;

               oDs = oCn.RunProcReturn("exec h_p_Sc_ICMOReportBill_WMSQty " + HInterID.ToString(), "Sc_ICMOReportBillSub_WMS");

               // An empty result returns false and leaves sReturn unchanged.
               if (oDs.Tables[0].Rows.Count == 0)
               {
                   return false;
               }

               // Only the first row's HBool is checked, and any non-empty text counts as finished.
               // A value of 0 would still give true with the finished message, while empty text
               // gives false with the not-finished message.
               if (ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HBool"]) != "")
               {
                   sReturn = "已完工！";
                   return true;
               }
               else
               {
                   sReturn = "未完工！";
                   return false;
               }


           }
           catch (Exception er)
           {
               sReturn = er.Message;
               throw er;
           }
       }
    }
}
