/*
 * Loads a product stock-in bill (bill type 1202) from Kf_ICStockBillMain and Kf_ICStockBillSub.
 * ShowBill takes one bill ID, fills omodel from the header row, then rebuilds DetailColl from that
 * bill's detail rows. The same instance is reused between calls, so these two members always
 * describe the last bill shown. CheckStockQty answers separately whether the
 * h_v_KF_ICInventoryList view reports positive stock for a material, warehouse and batch.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using Pub_Class;
using DBUtility;
using Model;
using SQLHelper;

namespace DAL
{
   public class ClsKf_ProductInBill : ClsXt_BaseBill
    {
       /// <summary>
       /// Header of the bill. ShowBill overwrites its fields in place and does not create a new
       /// object.
       /// </summary>
       public ClsKf_ProductInBillMain omodel = new ClsKf_ProductInBillMain();
       /// <summary>
       /// Detail lines of the bill. ShowBill clears this list and refills it with one entry per
       /// Kf_ICStockBillSub row of the bill.
       /// </summary>
       public List<ClsKf_ProductInBillSub> DetailColl= new List<ClsKf_ProductInBillSub>();

       public ClsKf_ProductInBill()
        {
            // Web-facing views for the header and lines. MvarItemKey and MvarItemKeySub below name
            // the stored tables.
            MvarItemKeyForWeb = "h_v_Kf_ProductInBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_Kf_ProductInBillSub_ForWeb";
            MvarItemKeySub = "Kf_ICStockBillSub";
            // No secondary detail tables are used, so these keys are empty.
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Kf_ICStockBillMain";
            MvarReportTitle = "产品入库单";
            // BillType and HBillSubType carry the same code.
            BillType = "1202";
            HBillSubType = "1202";
        }
       /// <summary>
       /// Runs on finalization and only drops the reference to the detail list.
       /// </summary>
       ~ClsKf_ProductInBill()
        {
            DetailColl = null;
        }

       public override bool ShowBill(long lngBillKey,ref String sReturn)
       {
           DataSet DS;
           DataSet dsSub = new DataSet();
           try
           {
               //代入主体
               DS = oCn.RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillMain");
               // When the bill is missing, only sReturn changes; omodel and DetailColl keep
               // whatever the previous bill left in them.
               if (DS.Tables[0].Rows.Count == 0)
               {
                   sReturn = "单据未找到！";
                   return false;
               }
               // Numeric, date and flag columns go through the ClsPub converters, while most text
               // columns use ToString().Trim(), which turns DBNull into an empty string.
               omodel.HYear = ClsPub.isLong(DS.Tables[0].Rows[0]["HYear"]);
               omodel.HPeriod = ClsPub.isLong(DS.Tables[0].Rows[0]["HPeriod"]);
               omodel.HBillType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillType"]);
               omodel.HBillSubType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillSubType"]);
               omodel.HInterID = ClsPub.isLong(DS.Tables[0].Rows[0]["HInterID"]);
               omodel.HDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HDate"]);
               omodel.HBillNo =DS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
               omodel.HBillStatus = ClsPub.isInt(DS.Tables[0].Rows[0]["HBillStatus"]);

               omodel.HCheckItemNowID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckItemNowID"]);
               omodel.HCheckItemNextID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckItemNextID"]);
               omodel.HCheckFlowID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckFlowID"]);
               omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();

               // The audit dates are kept as trimmed strings and are not converted to dates,
               // unlike HDate.
               omodel.HBackDate = DS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
               omodel.HBacker = DS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
               omodel.HCheckDate = DS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
               omodel.HChecker = DS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
               omodel.HMaker = DS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
               omodel.HMakeDate = DS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();

               omodel.HUpDateDate = DS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
               omodel.HUpDater = DS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
               omodel.HCloseDate = DS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
               omodel.HCloseMan = DS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
               omodel.HCloseType = ClsPub.isBool(DS.Tables[0].Rows[0]["HCloseType"]);
               omodel.HDeleteDate = DS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();

               omodel.HDeleteMan = DS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
               omodel.HSupID = ClsPub.isLong(DS.Tables[0].Rows[0]["HSupID"]);
               omodel.HWHID = ClsPub.isLong(DS.Tables[0].Rows[0]["HWHID"]);
               omodel.HSCWHID = ClsPub.isLong(DS.Tables[0].Rows[0]["HSCWHID"]);
               omodel.HEmpID = ClsPub.isLong(DS.Tables[0].Rows[0]["HEmpID"]);
               omodel.HManagerID = ClsPub.isLong(DS.Tables[0].Rows[0]["HManagerID"]);
               omodel.HSecManagerID = ClsPub.isLong(DS.Tables[0].Rows[0]["HSecManagerID"]);
               omodel.HKeeperID = ClsPub.isLong(DS.Tables[0].Rows[0]["HKeeperID"]);
               omodel.HDeptID = ClsPub.isLong(DS.Tables[0].Rows[0]["HDeptID"]);
               omodel.HExplanation = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HExplanation"]);
               omodel.HInnerBillNo = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HInnerBillNo"]);
               omodel.HRedBlueFlag = ClsPub.isBool(DS.Tables[0].Rows[0]["HRedBlueFlag"]);
              
               //代入明细
               dsSub = oCn.RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillSub");
               // Clearing first stops a repeated ShowBill from appending this bill's lines after
               // those of the previous bill.
               DetailColl.Clear();
               for (int i = 0; i < dsSub.Tables[0].Rows.Count; i++)
               {
                   // Each row gets its own object, so entries in DetailColl never share state.
                   ClsKf_ProductInBillSub omodelSubNew = new ClsKf_ProductInBillSub();
                   omodelSubNew.HInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HInterID"]);
                   omodelSubNew.HEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HEntryID"]);
                   omodelSubNew.HSourceInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSourceInterID"]);
                   omodelSubNew.HSourceEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSourceEntryID"]);
                   omodelSubNew.HSourceBillType = dsSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                   omodelSubNew.HSourceBillNo = dsSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                   omodelSubNew.HRelationQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HRelationQty"]);
                   omodelSubNew.HRelationMoney = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HRelationMoney"]);
                   omodelSubNew.HCloseMan = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HCloseMan"]);
                   omodelSubNew.HCloseType = ClsPub.isBool(dsSub.Tables[0].Rows[i]["HCloseType"]);
                   omodelSubNew.HEntryCloseDate = ClsPub.isDate(dsSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                   omodelSubNew.HRemark = dsSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                   omodelSubNew.HMaterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HMaterID"]);
                   omodelSubNew.HPropertyID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HPropertyID"]);
                   omodelSubNew.HSecUnitID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSecUnitID"]);
                   // The secondary unit rate is read as a single, while quantities, prices and
                   // amounts are read as doubles.
                   omodelSubNew.HSecUnitRate = ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HSecUnitRate"]);
                   omodelSubNew.HUnitID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HUnitID"]);
                   omodelSubNew.HQtyMust = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HQtyMust"]);
                   omodelSubNew.HQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HQty"]);
                   omodelSubNew.HPrice = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HPrice"]);
                   omodelSubNew.HMoney = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HMoney"]);
                   omodelSubNew.HWHID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HWHID"]);
                   omodelSubNew.HSCWHID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSCWHID"]);
                   omodelSubNew.HSPID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSPID"]);
                   omodelSubNew.HSCSPID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSCSPID"]);
                   omodelSubNew.HSPGroupID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSPGroupID"]);
                   omodelSubNew.HBatchNo = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HBatchNo"]);
                   omodelSubNew.HEngineNum=ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HEngineNum"]);
                   omodelSubNew.HUnderPanNum=ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HUnderPanNum"]);
                   omodelSubNew.HLeaveFactCard=ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HLeaveFactCard"]);
                   // The links to purchase orders and sales orders are copied as ID, entry and
                   // bill number, the same way as the HSource fields.
                   omodelSubNew.HPOOrderInterID=ClsPub.isLong(dsSub.Tables[0].Rows[i]["HPOOrderInterID"]);
                   omodelSubNew.HPOOrderEntryID=ClsPub.isLong(dsSub.Tables[0].Rows[i]["HPOOrderEntryID"]);
                   omodelSubNew.HPOOrderBillNo=ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HPOOrderBillNo"]);
                   omodelSubNew.HSeOrderInterID=ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSeOrderInterID"]);
                   omodelSubNew.HSeOrderEntryID=ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSeOrderEntryID"]);
                   omodelSubNew.HSeOrderBillNo=ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HSeOrderBillNo"]);
                   DetailColl.Add(omodelSubNew);
               }
               // Set only after the header and all lines are loaded.
               sReturn = "显示单据成功！";
               return true;
           }
           catch (Exception e)
           {
               // sReturn is a ref parameter, so the caller still sees the error text even though
               // the exception is thrown again.
               sReturn = e.Message;
               throw e;
           }
       }

       //查看物料是否有库存
       public bool CheckStockQty(long HMaterID,long HWhID,String sBatchNo)
       {
           DataSet DS;
           try
           {
               // A null batch is matched as an empty batch, and quotes are doubled. For example,
               // material 10 in warehouse 3 with batch B1 filters HMaterID=10 and HWHID=3 and
               // 批次='B1'.
               DS = oCn.RunProcReturn("Select 即时库存 from h_v_KF_ICInventoryList Where HMaterID=" + HMaterID.ToString() + " and HWHID=" + HWhID.ToString() + " and 批次='" + (sBatchNo == null ? "" : sBatchNo.Replace("'", "''")) + "'", "h_v_KF_ICInventoryList");
               if (DS.Tables[0].Rows.Count == 0)
               {
                   return false;
               }
               // Only the first column of the first row is checked; for example, 5 gives true,
               // while 0 or -2 gives false. If more rows match, the rest are ignored.
               if (ClsPub.isDoule(DS.Tables[0].Rows[0][0]) <= 0)
               {
                   return false;
               }
               return true;
           }
           catch (Exception e)
           {
               throw e;
           }
       }
    }
}
