/*
 * Loads a mould inspection record: the header from Sc_MouldDotCheckBillMain goes into omodel and
 * its lines from Sc_MouldDotCheckBillSub go into DetailColl, both matched on HInterID. ShowBill is
 * the only operation defined here, so callers read omodel and DetailColl after it returns true.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Model;
using SQLHelper;

namespace DAL
{
	/// <summary>
	/// 模具点检记录表(Sc_MouldDotCheckBill)
	/// </summary>
	public class ClsSc_MouldDotCheckBill : DBUtility.ClsXt_BaseBill
	{	
		/// <summary>
		/// 构造函数
		/// </summary>
		public ClsSc_MouldDotCheckBill()
		{
			// Both keys name the tables ShowBill reads; the three extra detail keys stay empty
			// because this record has one detail table.
			MvarItemKeySub = "Sc_MouldDotCheckBillSub"; // 明细数据访问的关键字
			MvarItemKeySub2 = "";// 第二个明细数据访问的关键字
			MvarItemKeySub3 = "";// 第三个明细数据访问的关键字
			MvarItemKeySub4 = "";// 第四个明细数据访问的关键字
			MvarItemKey = "Sc_MouldDotCheckBillMain"; // 主数据访问的关键字			
			// 报表抬头
			MvarReportTitle = "模具点检记录表表";
			// 单据ID
			BillType = "3821";
			// The subtype reuses the bill type code.
			HBillSubType = "3821";
		}
		
		/// <summary>
		/// Header of the current record, overwritten field by field on each successful ShowBill.
		/// </summary>
		public Model.ClsSc_MouldDotCheckBillMain omodel = new Model.ClsSc_MouldDotCheckBillMain(); // 托付的变量
		/// <summary>
		/// Lines of the current record, rebuilt by ShowBill.
		/// </summary>
		public System.Collections.Generic.List<Model.ClsSc_MouldDotCheckBillSub> DetailColl = new System.Collections.Generic.List<Model.ClsSc_MouldDotCheckBillSub>();
		/// <summary>
		/// The finalizer only drops the reference to the detail list.
		/// </summary>
		~ClsSc_MouldDotCheckBill()
		{
			DetailColl= null;
		}
		
		/// <summary>
		/// 显示单据
		/// </summary>
		/// <param name="lngBillKey">单据ID</param>
		/// <param name="sReturn">返回信息</param>
		/// <returns></returns>
		public override bool ShowBill(long lngBillKey,ref string sReturn)
		{
			// Reads only, so no transaction is opened.
			try
			{	//模具点检记录表
				DataSet od = ((Pub_Class.ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_MouldDotCheckBillMain Where HInterID=" + lngBillKey.ToString(),"Sc_MouldDotCheckBillMain");
				// When no header matches, the method returns false and omodel and DetailColl keep
				// their previous contents.
				if (od.Tables[0].Rows.Count == 0)
				{
					sReturn="单据未找到！";
					return false;
				}
				// The ClsPub converters receive the raw cell object rather than its string form.
				omodel.HInterID=Pub_Class.ClsPub.isLong(od.Tables[0].Rows[0]["HInterID"]);
				omodel.HBillNo=od.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
				omodel.HDate=Pub_Class.ClsPub.isDate(od.Tables[0].Rows[0]["HDate"]);
				omodel.HYear=Pub_Class.ClsPub.isLong(od.Tables[0].Rows[0]["HYear"]);
				omodel.HPeriod=Pub_Class.ClsPub.isLong(od.Tables[0].Rows[0]["HPeriod"]);
				omodel.HCheckItemNowID=Pub_Class.ClsPub.isLong(od.Tables[0].Rows[0]["HCheckItemNowID"]);
				omodel.HCheckItemNextID=Pub_Class.ClsPub.isLong(od.Tables[0].Rows[0]["HCheckItemNextID"]);
				omodel.HCheckFlowID=Pub_Class.ClsPub.isLong(od.Tables[0].Rows[0]["HCheckFlowID"]);
				omodel.HRemark=od.Tables[0].Rows[0]["HRemark"].ToString().Trim();
				omodel.HBillStatus=Pub_Class.ClsPub.isInt(od.Tables[0].Rows[0]["HBillStatus"]);
				omodel.HBillType=Pub_Class.ClsPub.isStrNull(od.Tables[0].Rows[0]["HBillType"]);
				omodel.HBillSubType=Pub_Class.ClsPub.isStrNull(od.Tables[0].Rows[0]["HBillSubType"]);
				omodel.HMaker=od.Tables[0].Rows[0]["HMaker"].ToString().Trim();
				// Audit dates are kept as trimmed text, so NULL gives an empty string.
				omodel.HMakeDate=od.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
				omodel.HUpDateDate=od.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
				omodel.HUpDater=od.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
				omodel.HBackDate=od.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
				omodel.HBacker=od.Tables[0].Rows[0]["HBacker"].ToString().Trim();
				omodel.HCheckDate=od.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
				omodel.HChecker=od.Tables[0].Rows[0]["HChecker"].ToString().Trim();
				omodel.HCloseDate=od.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
				omodel.HCloseMan=od.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
				omodel.HDeleteDate=od.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
				omodel.HDeleteMan=od.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
				omodel.HPlanNo=od.Tables[0].Rows[0]["HPlanNo"].ToString().Trim();
				omodel.HPlanInterID=Pub_Class.ClsPub.isLong(od.Tables[0].Rows[0]["HPlanInterID"]);
				omodel.HMouldID=Pub_Class.ClsPub.isLong(od.Tables[0].Rows[0]["HMouldID"]);
				// Begin and end dates stay as text, while HDate goes through isDate.
				omodel.HBeginDate=od.Tables[0].Rows[0]["HBeginDate"].ToString().Trim();
				omodel.HEndDate=od.Tables[0].Rows[0]["HEndDate"].ToString().Trim();
				omodel.HInnerBillNo=Pub_Class.ClsPub.isStrNull(od.Tables[0].Rows[0]["HInnerBillNo"]);
				omodel.HExplanation=Pub_Class.ClsPub.isStrNull(od.Tables[0].Rows[0]["HExplanation"]);
				
				//模具点检记录表明细
				DataSet odDetail=((Pub_Class.ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_MouldDotCheckBillSub Where HInterID=" + lngBillKey.ToString(),"Sc_MouldDotCheckBillSub");
				// Cleared so lines of a previous record do not remain.
				DetailColl.Clear();
				for (int i=0;i<odDetail.Tables[0].Rows.Count;i++)
				{
					Model.ClsSc_MouldDotCheckBillSub osub=new Model.ClsSc_MouldDotCheckBillSub();
					osub.HInterID=Pub_Class.ClsPub.isLong(odDetail.Tables[0].Rows[i]["HInterID"]);
					osub.HEntryID=Pub_Class.ClsPub.isLong(odDetail.Tables[0].Rows[i]["HEntryID"]);
					osub.HSourceInterID=Pub_Class.ClsPub.isLong(odDetail.Tables[0].Rows[i]["HSourceInterID"]);
					osub.HSourceEntryID=Pub_Class.ClsPub.isLong(odDetail.Tables[0].Rows[i]["HSourceEntryID"]);
					osub.HSourceBillType=odDetail.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
					osub.HSourceBillNo=odDetail.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
					osub.HRelationQty=Pub_Class.ClsPub.isDoule(odDetail.Tables[0].Rows[i]["HRelationQty"]);
					osub.HRelationMoney=Pub_Class.ClsPub.isDoule(odDetail.Tables[0].Rows[i]["HRelationMoney"]);
					osub.HCloseMan=Pub_Class.ClsPub.isStrNull(odDetail.Tables[0].Rows[i]["HCloseMan"]);
					// The close flag and the line close date go through the isBool and isDate
					// converters, not direct casts.
					osub.HCloseType=Pub_Class.ClsPub.isBool(odDetail.Tables[0].Rows[i]["HCloseType"]);
					osub.HEntryCloseDate=Pub_Class.ClsPub.isDate(odDetail.Tables[0].Rows[i]["HEntryCloseDate"]);
					osub.HRemark=odDetail.Tables[0].Rows[i]["HRemark"].ToString().Trim();
					osub.HDotCheckItem=odDetail.Tables[0].Rows[i]["HDotCheckItem"].ToString().Trim();
					osub.HDotCheckPart=odDetail.Tables[0].Rows[i]["HDotCheckPart"].ToString().Trim();
					osub.HClaim=odDetail.Tables[0].Rows[i]["HClaim"].ToString().Trim();
					osub.HManagerID=Pub_Class.ClsPub.isLong(odDetail.Tables[0].Rows[i]["HManagerID"]);					
					
					// Lines are added in the order the query returns them, which has no ORDER BY.
					DetailColl.Add(osub);
				}
				
				sReturn="显示单据成功！";
				return true;
			}
			catch (Exception ex)
			{
				// The message is stored for the caller and the exception is rethrown.
				sReturn=ex.Message;
				throw ex;
			}
			
		}		
	}
}
