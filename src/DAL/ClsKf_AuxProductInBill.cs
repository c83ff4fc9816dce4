/*
 * Reads and writes a stock-in bill whose header lives in Kf_ICStockBillMain and whose lines live
 * in Kf_ICStockBillSub, holding the header in omodel and the lines in DetailColl between calls.
 * ShowBill fills both from the database, and AddBill and ModifyBill write them back inside one
 * transaction on the shared oCn connection, so callers set omodel and DetailColl before saving.
 * ModifyBill replaces lines rather than merging: it clears source relations, deletes the old
 * lines, then inserts every item in DetailColl. CheckStockQty is independent and asks the
 * inventory view whether positive stock exists for a material, warehouse and batch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Model;
using SQLHelper;
using System.Windows.Forms;

namespace DAL
{
	/// <summary>
	/// 联副产品入库单(Kf_AuxProductInBill)
	/// </summary>
    public class ClsKf_AuxProductInBill : DBUtility.ClsXt_BaseBill
	{	
		/// <summary>
		/// 构造函数
		/// </summary>
        public ClsKf_AuxProductInBill()
		{
			// The main and detail keys name the same two tables this class writes to; the other
			// three detail keys stay empty because this bill writes only one detail table.
			MvarItemKeySub = "Kf_ICStockBillSub"; // 明细数据访问的关键字
			MvarItemKeySub2 = "";// 第二个明细数据访问的关键字
			MvarItemKeySub3 = "";// 第三个明细数据访问的关键字
			MvarItemKeySub4 = "";// 第四个明细数据访问的关键字
            MvarItemKey = "Kf_ICStockBillMain"; // 主数据访问的关键字			
			// 报表抬头
            MvarReportTitle = "联副产品入库单";
			// 单据ID
            BillType = "1209";
            // BillType is the value AddBill stores in HBillType and passes to CreateBillID to get
            // a new HInterID; the subtype uses the same code.
            HBillSubType = "1209";
		}
		
		/// <summary>
		/// Header of the current bill: ShowBill overwrites its fields from the database, AddBill
		/// assigns its HInterID, and both save methods read every header column from it.
		/// </summary>
		public Model.ClsKf_AuxProductInBillMain omodel = new Model.ClsKf_AuxProductInBillMain(); // 托付的变量
        /// <summary>
        /// Lines of the current bill: ShowBill clears and refills it, and each save inserts one
        /// Kf_ICStockBillSub row per item in list order, so an empty list saves a header with no
        /// lines.
        /// </summary>
        public List<Model.ClsKf_AuxProductInBillSub> DetailColl = new List<Model.ClsKf_AuxProductInBillSub>();
		/// <summary>
		/// The finalizer only drops the reference to the detail list.
		/// </summary>
		~ClsKf_AuxProductInBill()
		{
			DetailColl= null;
		}

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlText(string sValue)
		{
			// Doubles each single quote so text can sit inside a quoted SQL literal, e.g. a'b
			// becomes a''b; null stays null, and concatenating null adds nothing, so it is written
			// as ''.
			return sValue == null ? null : sValue.Replace("'", "''");
		}
		
		/// <summary>
		/// 单据修改
		/// </summary>
		/// <param name="lngBillKey">订单ID</param>
		/// <returns>true/false</returns>
		public override bool  ModifyBill(long lngBillKey,ref string sReturn)
		{
			// Order inside the transaction is begin, update header, clear relations, delete lines,
			// reinsert lines, commit; the header update stamps HUpdater with the current user and
			// HUpdateDate with the server date and leaves HMaker alone. The method never returns
			// false: any failure rolls back and rethrows.
			try
			{
				((Pub_Class.ClsSqlHelper)oCn).BeginTran();
                ((Pub_Class.ClsSqlHelper)oCn).RunProc("UpDate Kf_ICStockBillMain set   HBillNo='" + SqlText(omodel.HBillNo) + "',HDeptID=" + omodel.HDeptID.ToString() + ",HSCWHID=" + omodel.HSCWHID.ToString()  + ",HKeeperID=" + omodel.HKeeperID.ToString() + ",HSupID=" + omodel.HSupID.ToString() + ",HManagerID=" + omodel.HManagerID.ToString()  + ",HEmpID=" + omodel.HEmpID.ToString()  + ",HWHID=" + omodel.HWHID.ToString() + ",HSecManagerID=" + omodel.HSecManagerID.ToString() + ",HRedBlueFlag=" + Pub_Class.ClsPub.BoolToString(omodel.HRedBlueFlag) + ",HDate='" + omodel.HDate.ToString() + "',HYear='" + omodel.HYear.ToString() + "',HPeriod='" + omodel.HPeriod.ToString() + "',HRemark='" + SqlText(omodel.HRemark) + "',HInnerBillNo='" + SqlText(omodel.HInnerBillNo) + "',HExplanation='" + SqlText(omodel.HExplanation) + "',HUpdater='" + Pub_Class.ClsPub.CurUserName + "',HUpdateDate='" + Pub_Class.ClsPub.GetServerDate(-1) + "'"  + " where HInterID=" + lngBillKey.ToString());

				// Relations to upstream detail lines are cleared while the old lines still exist,
				// and only then are the lines deleted.
				DeleteRelation(ref sReturn,lngBillKey);  //删除与上级明细单据的关系					
				base.DeleteBillSub(lngBillKey);// 先删明细				
				// Each line is reinserted with lngBillKey as HInterID, ignoring the item's own
				// HInterID, and HEntryID is taken from the item as given; HCloseType is written as
				// 1 or 0.
				foreach (Model.ClsKf_AuxProductInBillSub tempModel in DetailColl)
				{
                    ((Pub_Class.ClsSqlHelper)oCn).RunProc("Insert into Kf_ICStockBillSub  (HInterID,HEntryID,HMaterID,HUnitID,HQtyMust,HQty,HPrice,HMoney,HWHID,HSCWHID,HCloseMan,HCloseType,HRemark,HSourceInterID,HSourceEntryID,HSourceBillNo,HSourceBillType,HSeOrderInterID,HSeOrderEntryID,HSeOrderBillNo,HRelationQty,HPoOrderInterID,HPoOrderEntryID,HPoOrderBillNo) values(" + lngBillKey.ToString() + "," + tempModel.HEntryID.ToString() + "," + tempModel.HMaterID.ToString() + "," + tempModel.HUnitID.ToString()+ "," + tempModel.HQtyMust.ToString() + "," + tempModel.HQty.ToString() + "," + tempModel.HPrice.ToString() + "," + tempModel.HMoney.ToString() + "," + tempModel.HWHID.ToString() + "," + tempModel.HSCWHID.ToString()+ ",'" + SqlText(tempModel.HCloseMan) + "'," + Convert.ToString(tempModel.HCloseType?1:0)+ ",'" + SqlText(tempModel.HRemark) + "'," + tempModel.HSourceInterID.ToString() + "," + tempModel.HSourceEntryID.ToString()+ ",'" + SqlText(tempModel.HSourceBillNo) + "','" + SqlText(tempModel.HSourceBillType) + "'," + tempModel.HSeOrderInterID.ToString() + "," + tempModel.HSeOrderEntryID.ToString()+ ",'" + SqlText(tempModel.HSeOrderBillNo) + "'," + tempModel.HRelationQty.ToString() + "," + tempModel.HPOOrderInterID.ToString() + "," + tempModel.HPOOrderEntryID.ToString()+ ",'" + SqlText(tempModel.HPOOrderBillNo) + "') ");
				}
				// The success message is set only after every insert has run, just before commit.
				sReturn="修改单据成功！";
				((Pub_Class.ClsSqlHelper)oCn).Commit();
				return true;
			}
			catch (Exception e)
			{
				// The message is captured before rollback so the caller gets it through sReturn as
				// well as through the rethrown exception.
				sReturn=e.Message;
				((Pub_Class.ClsSqlHelper)oCn).RollBack();
				throw e;
			}
		}		
		/// <summary>
		/// 单据新增
		/// </summary>
		/// <returns>true/false</returns>
		public override bool AddBill(ref string sReturn)
		{
			// The new ID is obtained from CreateBillID before the transaction begins and stored on
			// omodel.HInterID, and the header and every detail row use that same value. HMaker and
			// HMakeDate come from the current user and the server date.
			try
			{
				//生成单据ID
				omodel.HInterID=Pub_Class.ClsPub.CreateBillID(BillType,ref Pub_Class.ClsPub.sExeReturnInfo);
				((Pub_Class.ClsSqlHelper)oCn).BeginTran();
                ((Pub_Class.ClsSqlHelper)oCn).RunProc("Insert Into Kf_ICStockBillMain   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HDeptID,HWHID,HSupID,HKeeperID,HSecManagerID,HManagerID,HSCWHID,HRedBlueFlag,HExplanation,HEmpID,HInnerBillNo)  values('" + BillType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToString() + "'," + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString()  + ",'" + SqlText(omodel.HRemark) + "','" + Pub_Class.ClsPub.CurUserName + "','" + Pub_Class.ClsPub.GetServerDate(-1) + "'," + omodel.HDeptID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HSupID.ToString() + "," + omodel.HKeeperID.ToString() + "," + omodel.HSecManagerID.ToString() + "," + omodel.HManagerID.ToString() + "," + omodel.HSCWHID.ToString() + "," + Pub_Class.ClsPub.BoolToString(omodel.HRedBlueFlag) +" ,'" + SqlText(omodel.HExplanation) + "'," + omodel.HEmpID.ToString() +" ,'" + SqlText(omodel.HInnerBillNo) +"') ");
				//写入数据				
				foreach (Model.ClsKf_AuxProductInBillSub tempModel in DetailColl)
				{
                    ((Pub_Class.ClsSqlHelper)oCn).RunProc("Insert into Kf_ICStockBillSub  (HInterID,HEntryID,HMaterID,HUnitID,HQtyMust,HQty,HPrice,HMoney,HWHID,HSCWHID,HCloseMan,HCloseType,HRemark,HSourceInterID,HSourceEntryID,HSourceBillNo,HSourceBillType,HSeOrderInterID,HSeOrderEntryID,HSeOrderBillNo,HRelationQty,HPoOrderInterID,HPoOrderEntryID,HPoOrderBillNo) values(" + omodel.HInterID.ToString() + "," + tempModel.HEntryID.ToString() + "," + tempModel.HMaterID.ToString() + "," + tempModel.HUnitID.ToString()+ "," + tempModel.HQtyMust.ToString() + "," + tempModel.HQty.ToString() + "," + tempModel.HPrice.ToString() + "," + tempModel.HMoney.ToString() + "," + tempModel.HWHID.ToString() + "," + tempModel.HSCWHID.ToString()+ ",'" + SqlText(tempModel.HCloseMan) + "'," + Convert.ToString(tempModel.HCloseType?1:0)+ ",'" + SqlText(tempModel.HRemark) + "'," + tempModel.HSourceInterID.ToString() + "," + tempModel.HSourceEntryID.ToString()+ ",'" + SqlText(tempModel.HSourceBillNo) + "','" + SqlText(tempModel.HSourceBillType) + "'," + tempModel.HSeOrderInterID.ToString() + "," + tempModel.HSeOrderEntryID.ToString()+ ",'" + SqlText(tempModel.HSeOrderBillNo) + "'," + tempModel.HRelationQty.ToString() + "," + tempModel.HPOOrderInterID.ToString() + "," + tempModel.HPOOrderEntryID.ToString()+ ",'" + SqlText(tempModel.HPOOrderBillNo) + "') ");
				}
				// Reached only after the header and all lines were inserted.
				sReturn="新增单据成功！";
				((Pub_Class.ClsSqlHelper)oCn).Commit();
				return true;
			}
			catch (Exception e)
			{
				// Same failure path as ModifyBill: record the message, roll back, rethrow.
				sReturn=e.Message;
				((Pub_Class.ClsSqlHelper)oCn).RollBack();
				throw e;
			}
		}		

		/// <summary>
		/// 显示单据
		/// </summary>
		/// <param name="lngBillKey">单据ID</param>
		/// <param name="sReturn">返回信息</param>
		/// <returns></returns>
		public override bool ShowBill(long lngBillKey,ref string sReturn)
		{
			// No transaction is opened because this method only reads; nothing is written back.
			try
			{
                DataSet od = ((Pub_Class.ClsSqlHelper)oCn).RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillMain");
				// When no header matches, the method returns false and leaves omodel and
				// DetailColl as they were.
				if (od.Tables[0].Rows.Count == 0)
				{
					sReturn="单据未找到！";
					return false;
				}
				//订单主表				
				omodel.HInterID=Pub_Class.ClsPub.isLong(od.Tables[0].Rows[0]["HInterID"].ToString());
				omodel.HBillNo=od.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
				// A NULL HDate becomes an empty string, and Convert.ToDateTime throws on it, which
				// the catch reports through sReturn.
				omodel.HDate=Convert.ToDateTime(od.Tables[0].Rows[0]["HDate"].ToString().Trim());
				omodel.HYear=Pub_Class.ClsPub.isLong(od.Tables[0].Rows[0]["HYear"].ToString());
				omodel.HPeriod=Pub_Class.ClsPub.isLong(od.Tables[0].Rows[0]["HPeriod"].ToString());
				omodel.HRemark=od.Tables[0].Rows[0]["HRemark"].ToString().Trim();
				omodel.HDeptID=Pub_Class.ClsPub.isLong(od.Tables[0].Rows[0]["HDeptID"].ToString());
				omodel.HEmpID=Pub_Class.ClsPub.isLong(od.Tables[0].Rows[0]["HEmpID"].ToString());
				omodel.HManagerID=Pub_Class.ClsPub.isLong(od.Tables[0].Rows[0]["HManagerID"].ToString());
				omodel.HSupID=Pub_Class.ClsPub.isLong(od.Tables[0].Rows[0]["HSupID"].ToString());
				omodel.HSecManagerID=Pub_Class.ClsPub.isLong(od.Tables[0].Rows[0]["HSecManagerID"].ToString());
				omodel.HWHID=Pub_Class.ClsPub.isLong(od.Tables[0].Rows[0]["HWHID"].ToString());
				omodel.HKeeperID=Pub_Class.ClsPub.isLong(od.Tables[0].Rows[0]["HKeeperID"].ToString());
                omodel.HExplanation = Pub_Class.ClsPub.isStrNull(od.Tables[0].Rows[0]["HExplanation"].ToString());
                // A direct cast: a NULL HRedBlueFlag is DBNull and the cast throws
                // InvalidCastException.
                omodel.HRedBlueFlag= (bool)od.Tables[0].Rows[0]["HRedBlueFlag"];
                omodel.HInnerBillNo = od.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();
                omodel.HSCWHID = Pub_Class.ClsPub.isLong(od.Tables[0].Rows[0]["HSCWHID"].ToString());
				//订单附加信息				
				omodel.HMaker=od.Tables[0].Rows[0]["HMaker"].ToString().Trim();
				// Audit dates are kept as trimmed text, so a NULL column gives an empty string
				// rather than an exception.
				omodel.HMakeDate=od.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
				omodel.HUpDateDate=od.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
				omodel.HUpDater=od.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
				omodel.HCheckDate=od.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
				omodel.HChecker=od.Tables[0].Rows[0]["HChecker"].ToString().Trim();
				omodel.HCloseDate=od.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
				omodel.HCloseMan=od.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
				omodel.HDeleteDate=od.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
				omodel.HDeleteMan=od.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
				//订单明细表
                DataSet odDetail = new DataSet();
                // Lines are fetched only after the header was found, matched on the same HInterID.
                odDetail = ((Pub_Class.ClsSqlHelper)oCn).RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillSub");
				// Cleared so that lines of a previously shown bill do not remain in the list.
				DetailColl.Clear();
				for (int i=0;i<odDetail.Tables[0].Rows.Count;i++)
				{
                    Model.ClsKf_AuxProductInBillSub osub = new Model.ClsKf_AuxProductInBillSub();
					osub.HInterID=Pub_Class.ClsPub.isLong(odDetail.Tables[0].Rows[i]["HInterID"].ToString());
					osub.HEntryID=Pub_Class.ClsPub.isLong(odDetail.Tables[0].Rows[i]["HEntryID"].ToString());
					osub.HMaterID=Pub_Class.ClsPub.isLong(odDetail.Tables[0].Rows[i]["HMaterID"].ToString());
					osub.HUnitID=Pub_Class.ClsPub.isLong(odDetail.Tables[0].Rows[i]["HUnitID"].ToString());
					osub.HWHID=Pub_Class.ClsPub.isLong(odDetail.Tables[0].Rows[i]["HWHID"].ToString());
					osub.HSCWHID=Pub_Class.ClsPub.isLong(odDetail.Tables[0].Rows[i]["HSCWHID"].ToString());
					osub.HRemark=odDetail.Tables[0].Rows[i]["HRemark"].ToString().Trim();
					osub.HQty=Pub_Class.ClsPub.isDoule(odDetail.Tables[0].Rows[i]["HQty"].ToString());
					osub.HQtyMust=Pub_Class.ClsPub.isDoule(odDetail.Tables[0].Rows[i]["HQtyMust"].ToString());
					osub.HPrice=Pub_Class.ClsPub.isDoule(odDetail.Tables[0].Rows[i]["HPrice"].ToString());
					osub.HMoney=Pub_Class.ClsPub.isDoule(odDetail.Tables[0].Rows[i]["HMoney"].ToString());
					osub.HCloseMan=odDetail.Tables[0].Rows[i]["HCloseMan"].ToString().Trim();
					// Same direct cast as HRedBlueFlag, so a NULL HCloseType throws.
					osub.HCloseType=(bool)odDetail.Tables[0].Rows[i]["HCloseType"];
					osub.HSourceInterID=Pub_Class.ClsPub.isLong(odDetail.Tables[0].Rows[i]["HSourceInterID"].ToString());
					osub.HSourceEntryID=Pub_Class.ClsPub.isLong(odDetail.Tables[0].Rows[i]["HSourceEntryID"].ToString());
					osub.HSourceBillType=odDetail.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
					osub.HSourceBillNo=odDetail.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
					osub.HSeOrderInterID=Pub_Class.ClsPub.isLong(odDetail.Tables[0].Rows[i]["HSeOrderInterID"].ToString());
					osub.HSeOrderEntryID=Pub_Class.ClsPub.isLong(odDetail.Tables[0].Rows[i]["HSeOrderEntryID"].ToString());
					osub.HSeOrderBillNo=odDetail.Tables[0].Rows[i]["HSeOrderBillNo"].ToString().Trim();
                    osub.HPOOrderBillNo = odDetail.Tables[0].Rows[i]["HPOOrderBillNo"].ToString().Trim();
                    osub.HPOOrderInterID = Pub_Class.ClsPub.isLong(odDetail.Tables[0].Rows[i]["HPOOrderInterID"].ToString());
                    osub.HPOOrderEntryID = Pub_Class.ClsPub.isLong(odDetail.Tables[0].Rows[i]["HPOOrderEntryID"].ToString());
					osub.HRelationQty=Pub_Class.ClsPub.isDoule(odDetail.Tables[0].Rows[i]["HRelationQty"].ToString());
					
					// Lines are added in the order the query returns them; the query has no ORDER
					// BY, so HEntryID order is not guaranteed.
					DetailColl.Add(osub);
				}
				
				sReturn="显示单据成功！";
				return true;
			}
			catch (Exception e)
			{
				sReturn=e.Message;
				// Nothing to roll back here; the message is stored and the exception rethrown.
				throw e;
			}
			
		}		

        /// <summary>
        /// Returns true only when the first matching inventory row shows a quantity above zero.
        /// </summary>
        public bool CheckStockQty(long HMaterID,long HWhID,string sBatchNo)
        {
            try
            {
     
                // Reads the 即时库存 column of h_v_KF_ICInventoryList for one material, warehouse and
                // batch; the batch number is quote-escaped because it is a text literal.
                string sSql = "Select 即时库存 from h_v_KF_ICInventoryList Where HMaterID=" + HMaterID.ToString() + " and HWHID=" + HWhID.ToString() + " and 批次='" + SqlText(sBatchNo) + "'";

                DataSet odsStock= ((Pub_Class.ClsSqlHelper)oCn).RunProcReturn(sSql, "h_v_KF_ICInventoryList");
                // No matching row counts as no stock.
                if (odsStock.Tables[0].Rows.Count==0)
                {
                    return false;
                }

                // Only the first column of the first row is tested: 0 or -2 gives false, 3.5 gives
                // true, and if several rows match the rest are ignored.
                if (Pub_Class.ClsPub.isDoule(odsStock.Tables[0].Rows[0][0])<=0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
                
            }
            catch (Exception err)
            {
                // Errors are passed to the caller unchanged.
                throw err;
            }
        }
    }
}
