/*
 * Holds one stock bill of type 1213 as a header model, omodel, and a list of line models,
 * DetailColl. ShowBill reads the header from Kf_ICStockBillMain and then the lines from
 * Kf_ICStockBillSub, both by HInterID, and copies each column into the models. The constructor
 * stores those table names and the bill type codes in base-class fields. The result message goes
 * back through sReturn; a missing header returns false before any line is read.
 */
using System;
using Pub_Class;
using Model;
using System.Collections.Generic;
using System.Data;
using DBUtility;

//************受托加工出库*************************//
namespace DAL
{
	public class ClsKf_InceptEntOutBill:ClsXt_BaseBill
	{
		/// <summary>
		/// ShowBill reuses this instance and overwrites each field it reads rather than creating a
		/// new model.
		/// </summary>
		public ClsKf_InceptEntOutBillMain omodel= new ClsKf_InceptEntOutBillMain();
		/// <summary>
		/// Holds one entry for each line row of the bill last shown; ShowBill clears it before
		/// refilling.
		/// </summary>
		public List<ClsKf_InceptEntOutBillSub> DetailColl = new List<ClsKf_InceptEntOutBillSub>() ;
	

		public ClsKf_InceptEntOutBill()
		{
			// This bill uses only the first sub table; the other sub table keys are left empty.
			MvarItemKeySub="Kf_ICStockBillSub";
			MvarItemKeySub2="";
			MvarItemKeySub3="";
			MvarItemKeySub4="";
			MvarItemKey="Kf_ICStockBillMain";
			MvarReportTitle="受托加工出库单";
			// Bill type and subtype carry the same code.
			BillType="1213";
			HBillSubType="1213";
		}
		~ClsKf_InceptEntOutBill()
		{
			DetailColl=null;
		}

		public override bool ShowBill(long lngBillKey,ref string sReturn)
		{
		
			DataSet DsInfo;
			try
			{	
				// HInterID is the bill's internal key shared by header and line rows, so the same
				// value selects both.
				DsInfo=oCn.RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID="+lngBillKey+"","Kf_ICStockBillMain");
				if (DsInfo.Tables[0].Rows.Count==0)
				{
					// Returning here leaves omodel and DetailColl as they were from any earlier
					// load.
					sReturn="单据未找到！";
					return false;
				}
				// Only row 0 is read; numeric and flag columns go through the ClsPub converters.
				omodel.HYear=ClsPub.isLong(DsInfo.Tables[0].Rows[0]["HYear"]);
				omodel.HPeriod=ClsPub.isLong(DsInfo.Tables[0].Rows[0]["HPeriod"]);
				omodel.HBillType=ClsPub.isStrNull(DsInfo.Tables[0].Rows[0]["HBillType"]);
				omodel.HBillSubType=ClsPub.isStrNull(DsInfo.Tables[0].Rows[0]["HBillSubType"]);
				
				omodel.HInterID=ClsPub.isLong(DsInfo.Tables[0].Rows[0]["HInterID"]);
				// HDate is converted to a date, while the other date columns below are kept as
				// trimmed text.
				omodel.HDate=ClsPub.isDate(DsInfo.Tables[0].Rows[0]["HDate"]);
				// ToString on a database null gives an empty string, so these text fields become
				// "" rather than throwing.
				omodel.HBillNo=DsInfo.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
				omodel.HBillStatus=ClsPub.isInt(DsInfo.Tables[0].Rows[0]["HBillStatus"]);
				omodel.HCheckItemNowID=ClsPub.isLong(DsInfo.Tables[0].Rows[0]["HCheckItemNowID"]);
				omodel.HCheckItemNextID=ClsPub.isLong(DsInfo.Tables[0].Rows[0]["HCheckItemNextID"]);
				omodel.HCheckFlowID=ClsPub.isLong(DsInfo.Tables[0].Rows[0]["HCheckFlowID"]);
				omodel.HRemark=DsInfo.Tables[0].Rows[0]["HRemark"].ToString().Trim();
				omodel.HBackDate=DsInfo.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
				omodel.HBacker=DsInfo.Tables[0].Rows[0]["HBacker"].ToString().Trim();
				omodel.HCheckDate=DsInfo.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
				omodel.HChecker=DsInfo.Tables[0].Rows[0]["HChecker"].ToString().Trim();
				omodel.HMaker=DsInfo.Tables[0].Rows[0]["HMaker"].ToString().Trim();
				omodel.HMakeDate=DsInfo.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
				omodel.HUpDateDate=DsInfo.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
				omodel.HUpDater=DsInfo.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
				omodel.HCloseDate=DsInfo.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
				omodel.HCloseMan=DsInfo.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
				omodel.HCloseType=ClsPub.isBool(DsInfo.Tables[0].Rows[0]["HCloseType"]);
				omodel.HDeleteDate=DsInfo.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
				omodel.HDeleteMan=DsInfo.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
				omodel.HSupID=ClsPub.isLong(DsInfo.Tables[0].Rows[0]["HSupID"]);
				omodel.HWHID=ClsPub.isLong(DsInfo.Tables[0].Rows[0]["HWHID"]);
				omodel.HSCWHID=ClsPub.isLong(DsInfo.Tables[0].Rows[0]["HSCWHID"]);
				omodel.HEmpID=ClsPub.isLong(DsInfo.Tables[0].Rows[0]["HEmpID"]);
				omodel.HManagerID=ClsPub.isLong(DsInfo.Tables[0].Rows[0]["HManagerID"]);
				omodel.HSecManagerID=ClsPub.isLong(DsInfo.Tables[0].Rows[0]["HSecManagerID"]);
				omodel.HKeeperID=ClsPub.isLong(DsInfo.Tables[0].Rows[0]["HKeeperID"]);
				omodel.HDeptID=ClsPub.isLong(DsInfo.Tables[0].Rows[0]["HDeptID"]);
				omodel.HExplanation=ClsPub.isStrNull(DsInfo.Tables[0].Rows[0]["HExplanation"]);
				omodel.HInnerBillNo=ClsPub.isStrNull(DsInfo.Tables[0].Rows[0]["HInnerBillNo"]);
				omodel.HRedBlueFlag=ClsPub.isBool(DsInfo.Tables[0].Rows[0]["HRedBlueFlag"]);

				DataSet DsInfo2;
				// The lines are fetched only after the header was found.
				DsInfo2=oCn.RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID="+lngBillKey+"","Kf_ICStockBillSub");

				// Clearing first keeps lines of a previously shown bill from mixing in; with no
				// line rows the list ends empty and the call still succeeds.
				DetailColl.Clear();
				for(int i=0;i<DsInfo2.Tables[0].Rows.Count;i++)
				{
					// Each row of the sub table becomes one entry, added in the order the query
					// returns them, e.g. three rows give DetailColl[0] to DetailColl[2].
					ClsKf_InceptEntOutBillSub oModelEntry = new ClsKf_InceptEntOutBillSub();
					oModelEntry.HInterID=ClsPub.isLong(DsInfo2.Tables[0].Rows[i]["HInterID"]);
					oModelEntry.HEntryID=ClsPub.isLong(DsInfo2.Tables[0].Rows[i]["HEntryID"]);
					oModelEntry.HSourceInterID=ClsPub.isLong(DsInfo2.Tables[0].Rows[i]["HSourceInterID"]);
					oModelEntry.HSourceEntryID=ClsPub.isLong(DsInfo2.Tables[0].Rows[i]["HSourceEntryID"]);
					oModelEntry.HSourceBillType=DsInfo2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
					oModelEntry.HSourceBillNo=DsInfo2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
					oModelEntry.HRelationQty=ClsPub.isDoule(DsInfo2.Tables[0].Rows[i]["HRelationQty"]);
					oModelEntry.HRelationMoney=ClsPub.isDoule(DsInfo2.Tables[0].Rows[i]["HRelationMoney"]);
					oModelEntry.HCloseMan=ClsPub.isStrNull(DsInfo2.Tables[0].Rows[i]["HCloseMan"]);
					oModelEntry.HCloseType=ClsPub.isBool(DsInfo2.Tables[0].Rows[i]["HCloseType"]);
					oModelEntry.HEntryCloseDate=ClsPub.isDate(DsInfo2.Tables[0].Rows[i]["HEntryCloseDate"]);
					oModelEntry.HRemark=DsInfo2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oModelEntry.HMaterID = ClsPub.isLong(DsInfo2.Tables[0].Rows[i]["HMaterID"]);
                    oModelEntry.HPropertyID = ClsPub.isLong(DsInfo2.Tables[0].Rows[i]["HPropertyID"]);
					oModelEntry.HSecUnitID=ClsPub.isLong(DsInfo2.Tables[0].Rows[i]["HSecUnitID"]);
					// The secondary unit rate is read as a single, while quantities, prices and
					// amounts are read as doubles.
					oModelEntry.HSecUnitRate=ClsPub.isSingle(DsInfo2.Tables[0].Rows[i]["HSecUnitRate"]);
					oModelEntry.HUnitID=ClsPub.isLong(DsInfo2.Tables[0].Rows[i]["HUnitID"]);
					oModelEntry.HQtyMust=ClsPub.isDoule(DsInfo2.Tables[0].Rows[i]["HQtyMust"]);
					oModelEntry.HQty=ClsPub.isDoule(DsInfo2.Tables[0].Rows[i]["HQty"]);
					oModelEntry.HPrice=ClsPub.isDoule(DsInfo2.Tables[0].Rows[i]["HPrice"]);
					oModelEntry.HMoney=ClsPub.isDoule(DsInfo2.Tables[0].Rows[i]["HMoney"]);
					oModelEntry.HWHID=ClsPub.isLong(DsInfo2.Tables[0].Rows[i]["HWHID"]);
					oModelEntry.HSCWHID=ClsPub.isLong(DsInfo2.Tables[0].Rows[i]["HSCWHID"]);
					oModelEntry.HSPID=ClsPub.isLong(DsInfo2.Tables[0].Rows[i]["HSPID"]);
					oModelEntry.HSCSPID=ClsPub.isLong(DsInfo2.Tables[0].Rows[i]["HSCSPID"]);
					oModelEntry.HSPGroupID=ClsPub.isLong(DsInfo2.Tables[0].Rows[i]["HSPGroupID"]);
					oModelEntry.HBatchNo=ClsPub.isStrNull(DsInfo2.Tables[0].Rows[i]["HBatchNo"]);
					oModelEntry.HPOOrderInterID=ClsPub.isLong(DsInfo2.Tables[0].Rows[i]["HPOOrderInterID"]);
					oModelEntry.HPOOrderEntryID=ClsPub.isLong(DsInfo2.Tables[0].Rows[i]["HPOOrderEntryID"]);
					oModelEntry.HPOOrderBillNo=ClsPub.isStrNull(DsInfo2.Tables[0].Rows[i]["HPOOrderBillNo"]);
					oModelEntry.HSeOrderInterID=ClsPub.isLong(DsInfo2.Tables[0].Rows[i]["HSeOrderInterID"]);
					oModelEntry.HSeOrderEntryID=ClsPub.isLong(DsInfo2.Tables[0].Rows[i]["HSeOrderEntryID"]);
					oModelEntry.HSeOrderBillNo=ClsPub.isStrNull(DsInfo2.Tables[0].Rows[i]["HSeOrderBillNo"]);

					DetailColl.Add(oModelEntry);
				}
				sReturn="显示单据成功！";
				return true;
			}
			catch (Exception ex)
			{
				// The message is stored in sReturn before the rethrow, so a caller that catches
				// the exception can still read it there.
				sReturn=ex.Message;
				throw ex;
			}

		}




	}
}
