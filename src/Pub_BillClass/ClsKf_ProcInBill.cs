/*
 * Loads an in-process stock-in bill, bill type 1230, kept in the shared Kf_ICStockBillMain and
 * Kf_ICStockBillSub tables. ShowBill first reads the header row with the given HInterID into
 * omodel. It then reads every detail row with the same HInterID into DetailColl, using the oCn
 * connection from ClsXt_BaseBill. A missing header returns false with a message. Any other error
 * sets sReturn and is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Pub_Class;
using SQLHelper;
using DBUtility;
using Pub_Control;
using Model;

namespace DAL
{
	/// <summary>
	/// 在制品入库单
	/// </summary>
	public class ClsKf_ProcInBill : ClsXt_BaseBill
	{
		/// <summary>
		/// Bill header; ShowBill overwrites its fields one by one and does not create a new
		/// instance.
		/// </summary>
		public ClsKf_ProcInBillMain omodel = new ClsKf_ProcInBillMain();
		/// <summary>
		/// Detail lines of the bill, rebuilt by ShowBill on each call.
		/// </summary>
		public List<ClsKf_ProcInBillSub> DetailColl = new List<ClsKf_ProcInBillSub>();

		/// <summary>
		/// Names one main and one detail table, leaves the other three detail keys empty, and sets
		/// both BillType and HBillSubType to 1230.
		/// </summary>
		public ClsKf_ProcInBill()
		{
			MvarItemKeySub = "Kf_ICStockBillSub";
			MvarItemKeySub2 = "";
			MvarItemKeySub3 = "";
			MvarItemKeySub4 = "";
			MvarItemKey  = "Kf_ICStockBillMain";
			MvarReportTitle = "在制品入库单";
			BillType = "1230";
			HBillSubType = "1230";
		}
		/// <summary>
		/// Finalizer that only drops the reference to the detail list.
		/// </summary>
		~ClsKf_ProcInBill()
		{
			DetailColl = null;
		}

        /// <summary>
        /// Reads the header first and stops if it is missing, so the detail list is never touched
        /// for an unknown key.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet MyDataSet = new DataSet();
                MyDataSet = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillMain");

                // This case returns false without throwing, unlike the other errors, which are
                // rethrown.
                if (MyDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Numeric, date and boolean columns go through ClsPub converters. Many text and
                // date-stamp columns use ToString().Trim(), which gives an empty string for a
                // database null.
                omodel.HYear = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(MyDataSet.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = MyDataSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(MyDataSet.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = MyDataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = MyDataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = MyDataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = MyDataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = MyDataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = MyDataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = MyDataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = MyDataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = MyDataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = MyDataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = MyDataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(MyDataSet.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = MyDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = MyDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HProcID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HProcID"]);
                omodel.HSupID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(MyDataSet.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(MyDataSet.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(MyDataSet.Tables[0].Rows[0]["HRedBlueFlag"]);

                // The same DataSet variable is reused for the detail query; the header values are
                // already copied into omodel.
                MyDataSet = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillSub");

                // Clearing first means a second call for another bill does not leave lines from
                // the earlier one.
                DetailColl.Clear();
                for (int i = 0; i < MyDataSet.Tables[0].Rows.Count; i++)
                {
                    ClsKf_ProcInBillSub oResult = new ClsKf_ProcInBillSub();
                    oResult.HInterID = ClsPub.isLong(MyDataSet.Tables[0].Rows[i]["HInterID"]);
                    oResult.HEntryID = ClsPub.isLong(MyDataSet.Tables[0].Rows[i]["HEntryID"]);
                    oResult.HSourceInterID = ClsPub.isLong(MyDataSet.Tables[0].Rows[i]["HSourceInterID"]);
                    oResult.HSourceEntryID = ClsPub.isLong(MyDataSet.Tables[0].Rows[i]["HSourceEntryID"]);
                    oResult.HSourceBillType = MyDataSet.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oResult.HSourceBillNo = MyDataSet.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oResult.HRelationQty = ClsPub.isDoule(MyDataSet.Tables[0].Rows[i]["HRelationQty"]);
                    oResult.HRelationMoney = ClsPub.isDoule(MyDataSet.Tables[0].Rows[i]["HRelationMoney"]);
                    oResult.HCloseMan = ClsPub.isStrNull(MyDataSet.Tables[0].Rows[i]["HCloseMan"]);
                    oResult.HCloseType = ClsPub.isBool(MyDataSet.Tables[0].Rows[i]["HCloseType"]);
                    oResult.HEntryCloseDate = ClsPub.isDate(MyDataSet.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oResult.HRemark = MyDataSet.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oResult.HMaterID = ClsPub.isLong(MyDataSet.Tables[0].Rows[i]["HMaterID"]);
                    oResult.HPropertyID = ClsPub.isLong(MyDataSet.Tables[0].Rows[i]["HPropertyID"]);
                    oResult.HSecUnitID = ClsPub.isLong(MyDataSet.Tables[0].Rows[i]["HSecUnitID"]);
                    oResult.HSecUnitRate = ClsPub.isSingle(MyDataSet.Tables[0].Rows[i]["HSecUnitRate"]);
                    oResult.HUnitID = ClsPub.isLong(MyDataSet.Tables[0].Rows[i]["HUnitID"]);
                    oResult.HQtyMust = ClsPub.isDoule(MyDataSet.Tables[0].Rows[i]["HQtyMust"]);
                    oResult.HQty = ClsPub.isDoule(MyDataSet.Tables[0].Rows[i]["HQty"]);
                    oResult.HPrice = ClsPub.isDoule(MyDataSet.Tables[0].Rows[i]["HPrice"]);
                    oResult.HMoney = ClsPub.isDoule(MyDataSet.Tables[0].Rows[i]["HMoney"]);
                    oResult.HWHID = ClsPub.isLong(MyDataSet.Tables[0].Rows[i]["HWHID"]);
                    oResult.HSCWHID = ClsPub.isLong(MyDataSet.Tables[0].Rows[i]["HSCWHID"]);
                    oResult.HSPID = ClsPub.isLong(MyDataSet.Tables[0].Rows[i]["HSPID"]);
                    oResult.HSCSPID = ClsPub.isLong(MyDataSet.Tables[0].Rows[i]["HSCSPID"]);
                    oResult.HSPGroupID = ClsPub.isLong(MyDataSet.Tables[0].Rows[i]["HSPGroupID"]);
                    oResult.HBatchNo = ClsPub.isStrNull(MyDataSet.Tables[0].Rows[i]["HBatchNo"]);
                    oResult.HPOOrderInterID = ClsPub.isLong(MyDataSet.Tables[0].Rows[i]["HPOOrderInterID"]);
                    oResult.HPOOrderEntryID = ClsPub.isLong(MyDataSet.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    oResult.HPOOrderBillNo = ClsPub.isStrNull(MyDataSet.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    oResult.HSeOrderInterID = ClsPub.isLong(MyDataSet.Tables[0].Rows[i]["HSeOrderInterID"]);
                    oResult.HSeOrderEntryID = ClsPub.isLong(MyDataSet.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    oResult.HSeOrderBillNo = ClsPub.isStrNull(MyDataSet.Tables[0].Rows[i]["HSeOrderBillNo"]);

                    DetailColl.Add(oResult);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // sReturn is filled before the rethrow, so a caller that catches the exception can
                // still read the message.
                throw ex;
            }
        }
	}
}
