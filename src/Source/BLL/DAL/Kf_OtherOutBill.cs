/*
 * Loads an other-outbound stock bill of type 1206 into an in-memory header and detail list. The
 * constructor points the base bill class at the Kf_ICStockBillMain and Kf_ICStockBillSub tables
 * and their web views. ShowBill reads the header row by HInterID into omodel. It then reads every
 * detail row with the same HInterID into DetailColl, reporting the outcome through sReturn.
 * Callers read omodel and DetailColl after ShowBill returns true.
 */
using System;
using System.Data;
using DBUtility;//Please add references
using Model;
namespace DAL
{
	public class ClsKf_OtherOutBill:ClsXt_BaseBill
    {
        /// <summary>
        /// Reused across ShowBill calls rather than recreated, so properties that ShowBill does not
        /// set keep whatever value they had before.
        /// </summary>
        public ClsKf_OtherOutBillMain omodel = new ClsKf_OtherOutBillMain();
        /// <summary>
        /// Cleared and refilled by each ShowBill call; holds one entry per row in Kf_ICStockBillSub
        /// for the loaded bill.
        /// </summary>
        public System.Collections.Generic.List<ClsKf_OtherOutBillSub> DetailColl = new System.Collections.Generic.List<ClsKf_OtherOutBillSub>();

        public ClsKf_OtherOutBill()
        {
            //单据视图名
            MvarItemKeyForWeb = "h_v_Kf_OtherOutBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_Kf_OtherOutBillSub_ForWeb";
            MvarItemKeySub = "Kf_ICStockBillSub";
            // Left empty: this bill reads only the one detail table named above.
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Kf_ICStockBillMain";
            MvarReportTitle = "其他出库单";
            BillType = "1206";
            HBillSubType = "1206";
        }
        ~ClsKf_OtherOutBill()
        {
            // Drops the reference to the detail list when the object is finalized.
            DetailColl = null;
        }

        /// <summary>
        /// Returns true only after both header and details are loaded; sReturn carries a Chinese
        /// status text on either normal outcome, or the exception message on failure.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey,ref string sReturn)
        {
            try
            {
                // The key is a long, so the query text holds only digits and an optional minus
                // sign.
                DataSet MyData = oCn.RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillMain");
                if (MyData.Tables[0].Rows.Count == 0)
                {
                    // A missing header is reported as a false return with a message, not as an
                    // exception; DetailColl is left unchanged in that case.
                    sReturn = "单据未找到！";
                    return false;
                }
                // Typed columns go through the ClsPub conversion helpers, while the audit dates
                // and user names below are copied as trimmed text. For example, HCheckDate stays a
                // string, and a DBNull value becomes an empty string.
                omodel.HYear = Pub_Class.ClsPub.isLong(MyData.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(MyData.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(MyData.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(MyData.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = Pub_Class.ClsPub.isLong(MyData.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = Pub_Class.ClsPub.isDate(MyData.Tables[0].Rows[0]["HDate"]);
                // ToString on DBNull gives an empty string, so a null bill number loads as empty
                // rather than failing.
                omodel.HBillNo = MyData.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(MyData.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(MyData.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(MyData.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(MyData.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = MyData.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = MyData.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = MyData.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = MyData.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = MyData.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = MyData.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = MyData.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = MyData.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = MyData.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = MyData.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = MyData.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = Pub_Class.ClsPub.isBool(MyData.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = MyData.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = MyData.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
               
                omodel.HSupID = Pub_Class.ClsPub.isLong(MyData.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = Pub_Class.ClsPub.isLong(MyData.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = Pub_Class.ClsPub.isLong(MyData.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = Pub_Class.ClsPub.isLong(MyData.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = Pub_Class.ClsPub.isLong(MyData.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = Pub_Class.ClsPub.isLong(MyData.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = Pub_Class.ClsPub.isLong(MyData.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = Pub_Class.ClsPub.isLong(MyData.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = Pub_Class.ClsPub.isStrNull(MyData.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = Pub_Class.ClsPub.isStrNull(MyData.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = Pub_Class.ClsPub.isBool(MyData.Tables[0].Rows[0]["HRedBlueFlag"]);



                // Detail rows are fetched without an ORDER BY, so DetailColl follows whatever
                // order the database returns, not necessarily HEntryID order.
                DataSet DSub = oCn.RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillSub");
                // Cleared before the loop, so calling ShowBill twice does not append the first
                // bill's lines to the second.
                DetailColl.Clear();
                // A header with no detail rows still ends with an empty list and a true return.
                for (int i = 0; i < DSub.Tables[0].Rows.Count; i++)
                {
                    ClsKf_OtherOutBillSub oSub = new ClsKf_OtherOutBillSub();

                    oSub.HInterID = Pub_Class.ClsPub.isLong(DSub.Tables[0].Rows[i]["HInterID"]);
                    oSub.HEntryID = Pub_Class.ClsPub.isLong(DSub.Tables[0].Rows[i]["HEntryID"]);

                    oSub.HSourceInterID = Pub_Class.ClsPub.isLong(DSub.Tables[0].Rows[i]["HSourceInterID"]);
                    oSub.HSourceEntryID = Pub_Class.ClsPub.isLong(DSub.Tables[0].Rows[i]["HSourceEntryID"]);
                    oSub.HSourceBillType = DSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oSub.HSourceBillNo = DSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oSub.HRelationQty = Pub_Class.ClsPub.isDoule(DSub.Tables[0].Rows[i]["HRelationQty"]);
                    oSub.HRelationMoney = Pub_Class.ClsPub.isDoule(DSub.Tables[0].Rows[i]["HRelationMoney"]);
                    oSub.HCloseMan = Pub_Class.ClsPub.isStrNull(DSub.Tables[0].Rows[i]["HCloseMan"]);
                    oSub.HCloseType = Pub_Class.ClsPub.isBool(DSub.Tables[0].Rows[i]["HCloseType"]);
                    oSub.HEntryCloseDate = Pub_Class.ClsPub.isDate(DSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oSub.HRemark = DSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    oSub.HMaterID = Pub_Class.ClsPub.isLong(DSub.Tables[0].Rows[i]["HMaterID"]);
                    oSub.HPropertyID = Pub_Class.ClsPub.isLong(DSub.Tables[0].Rows[i]["HPropertyID"]);
                    oSub.HSecUnitID = Pub_Class.ClsPub.isLong(DSub.Tables[0].Rows[i]["HSecUnitID"]);
                    // The secondary unit rate is read as a single-precision value, unlike the
                    // quantity and money columns, which use isDoule.
                    oSub.HSecUnitRate = Pub_Class.ClsPub.isSingle(DSub.Tables[0].Rows[i]["HSecUnitRate"]);
                    oSub.HUnitID = Pub_Class.ClsPub.isLong(DSub.Tables[0].Rows[i]["HUnitID"]);

                    oSub.HQtyMust = Pub_Class.ClsPub.isDoule(DSub.Tables[0].Rows[i]["HQtyMust"]);
                    oSub.HQty = Pub_Class.ClsPub.isDoule(DSub.Tables[0].Rows[i]["HQty"]);
                    oSub.HPrice = Pub_Class.ClsPub.isDoule(DSub.Tables[0].Rows[i]["HPrice"]);
                    oSub.HMoney = Pub_Class.ClsPub.isDoule(DSub.Tables[0].Rows[i]["HMoney"]);

                    oSub.HWHID = Pub_Class.ClsPub.isLong(DSub.Tables[0].Rows[i]["HWHID"]);
                    oSub.HSCWHID = Pub_Class.ClsPub.isLong(DSub.Tables[0].Rows[i]["HSCWHID"]);
                    oSub.HSPID = Pub_Class.ClsPub.isLong(DSub.Tables[0].Rows[i]["HSPID"]);
                    oSub.HSCSPID = Pub_Class.ClsPub.isLong(DSub.Tables[0].Rows[i]["HSCSPID"]);
                    oSub.HSPGroupID = Pub_Class.ClsPub.isLong(DSub.Tables[0].Rows[i]["HSPGroupID"]);
                    oSub.HBatchNo = Pub_Class.ClsPub.isStrNull(DSub.Tables[0].Rows[i]["HBatchNo"]);

                    oSub.HPOOrderInterID = Pub_Class.ClsPub.isLong(DSub.Tables[0].Rows[i]["HPOOrderInterID"]);
                    oSub.HPOOrderEntryID = Pub_Class.ClsPub.isLong(DSub.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    oSub.HPOOrderBillNo = Pub_Class.ClsPub.isStrNull(DSub.Tables[0].Rows[i]["HPOOrderBillNo"]);

                    oSub.HSeOrderInterID = Pub_Class.ClsPub.isLong(DSub.Tables[0].Rows[i]["HSeOrderInterID"]); ;
                    oSub.HSeOrderEntryID = Pub_Class.ClsPub.isLong(DSub.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    oSub.HSeOrderBillNo = Pub_Class.ClsPub.isStrNull(DSub.Tables[0].Rows[i]["HSeOrderBillNo"]);

                    DetailColl.Add(oSub);
                }

                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception ex)
            {
                // The message is stored in sReturn before rethrowing, so a caller that catches the
                // exception can still read it through its ref variable.
                sReturn = ex.Message;
                throw ex;
                
            }
        }


	}
}
