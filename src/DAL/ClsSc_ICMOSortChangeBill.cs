/*
 * Saves and loads the header of a production plan change request in Sc_ICMOSortChangeBillMain,
 * using SQL text run on oCn and the shared omodel. AddBill obtains a new HInterID and inserts the
 * row. ModifyBill rewrites it by HInterID and calls DeleteRelation, and ShowBill reads it back.
 * GetICMOSortInfoByID fills the source, material, split and quantity fields of omodel from a
 * Sc_ICMOBillStatus_Tmp row. UpDateICMOSortBillByID passes an ID to a stored procedure. The
 * writing methods roll back their transaction on error and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Pub_Class;
using SQLHelper;
namespace DAL
{	
	public class ClsSc_ICMOSortChangeBill : DBUtility.ClsXt_BaseBill
	{
		/// <summary>
		/// Header values shared by the methods: AddBill and ModifyBill read them, while ShowBill
		/// and GetICMOSortInfoByID overwrite parts of them.
		/// </summary>
		public Model.ClsSc_ICMOSortChangeBillMain omodel=new Model.ClsSc_ICMOSortChangeBillMain();
		public List<Model.ClsSc_ICMOSortChangeBillSub> DetailColl =new List<Model.ClsSc_ICMOSortChangeBillSub>();

		/// <summary>
		/// MvarItemKey matches the main table used in each statement below. BillType is stored in
		/// HBillType and is also passed to ClsPub.CreateBillID.
		/// </summary>
		public ClsSc_ICMOSortChangeBill()
		{
			MvarItemKeySub =	"Sc_ICMOSortChangeBillSub";
			MvarItemKeySub2 =  "";
			MvarItemKeySub3 =  "";
			MvarItemKeySub4 =  "";
			MvarItemKey =		"Sc_ICMOSortChangeBillMain";
			MvarReportTitle =	"生产计划变更申请单";
			BillType="3731";
		}

		~ClsSc_ICMOSortChangeBill() 
		{
			DetailColl =null;
		}

		/// <summary>
		/// Doubles each apostrophe for use inside a quoted SQL literal, so a'b becomes a''b. A null
		/// value becomes an empty string.
		/// </summary>
		private static string SqlText(string sValue)
		{
			return sValue == null ? "" : sValue.Replace("'", "''");
		}

		/// <summary>
		/// Updates the source, material, split, change type, quantity, date and remark fields plus
		/// the updater stamp. HYear, HPeriod, HSortDate and the three check IDs are written only by
		/// AddBill. This method returns true or throws; it never returns false.
		/// </summary>
		public override bool ModifyBill(long lngBillKey, ref string sReturn)
		{
			try
			{
				oCn.BeginTran();
				// HDate is concatenated with DateTime's default ToString, not ToShortDateString as
				// in AddBill, so it carries a time part. HUpDateDate comes from
				// ClsPub.GetServerDate(-1) rather than SQL getdate().
				oCn.RunProc( 
					"UpDate Sc_ICMOSortChangeBillMain set " +
					 " HSourceID="+ this.omodel.HSourceID.ToString() +
					 ",HMaterID="+ this.omodel.HMaterID.ToString() +
					 ",HSourceInterID="+ this.omodel.HSourceInterID.ToString() +
					 ",HSourceEntryID="+ this.omodel.HSourceEntryID.ToString()+
					 ",HSourceBillNo='"+ SqlText(this.omodel.HSourceBillNo)+"'"+
					 ",HSplitNO='"+ SqlText(this.omodel.HSplitNO)+"'"+
					 ",HChangeType='"+ SqlText(this.omodel.HChangeType)+"'"+
					 ",HOldQty="+ this.omodel.HOldQty.ToString() +
					 ",HChangeQty="+ this.omodel.HChangeQty.ToString() +
					 ",HDate='"+ this.omodel.HDate+"'"+
					 ",HRemark='"+ SqlText(this.omodel.HRemark)+"'"+
					 ",HUpDater='" + ClsPub.CurUserName + "'" +
					 ",HUpDateDate='" + ClsPub.GetServerDate(-1) + "'"+
					" where HInterID="+ lngBillKey.ToString()+""
				); 

				// Called inside the open transaction, so if it fails the UPDATE is rolled back
				// too.
				this.DeleteRelation( ref sReturn ,lngBillKey); 

				sReturn="修改单据成功！";
				oCn.Commit();
				return true;
			}
			catch(Exception er)
			{
				sReturn=er.Message;
				oCn.RollBack();
				throw er;
			}
		}

		public override bool AddBill(ref string sReturn)
		{
			try
			{
				// The ID is created before the transaction starts and kept in omodel.HInterID for
				// the caller. HBillSubType is always inserted as an empty string, and HMakeDate
				// uses ClsPub.GetServerDate(-1).
				omodel.HInterID =ClsPub.CreateBillID(BillType ,ref ClsPub.sExeReturnInfo);
				oCn.BeginTran();

					oCn.RunProc( 
						"Insert Into Sc_ICMOSortChangeBillMain	"+ 
						" (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HRemark,HSortDate,HCheckItemNowID,HCheckItemNextID,HCheckFlowID,HSourceID,HSourceInterID,HSourceEntryID,HSourceBillNo,HMaterID,HSplitNO,HChangeType,HOldQty,HChangeQty) "+
						" values("+
						"'"+BillType+"','',"+this.omodel.HInterID.ToString()+",'"+SqlText(this.omodel.HBillNo)+"','"+this.omodel.HDate.ToShortDateString()+"',"+this.omodel.HYear.ToString()+","+this.omodel.HPeriod.ToString()+",'"+ClsPub.CurUserName+"','"+ ClsPub.GetServerDate(-1) +"','"+SqlText(this.omodel.HRemark)+"'"+
						",'"+this.omodel.HSortDate.ToShortDateString()+"',"+this.omodel.HCheckItemNowID.ToString()+","+this.omodel.HCheckItemNextID.ToString()+","+this.omodel.HCheckFlowID.ToString()+""+
						","+this.omodel.HSourceID.ToString()+","+this.omodel.HSourceInterID.ToString()+","+this.omodel.HSourceEntryID.ToString()+",'"+SqlText(this.omodel.HSourceBillNo)+"',"+this.omodel.HMaterID.ToString()+",'"+SqlText(this.omodel.HSplitNO)+"'"+
						",'"+SqlText(this.omodel.HChangeType)+"',"+this.omodel.HOldQty.ToString()+","+this.omodel.HChangeQty.ToString()+") "
						); 

				sReturn="新增单据成功！";
				oCn.Commit();
				return true;
			}
			catch(Exception er)
			{
				sReturn=er.Message;
				oCn.RollBack();
				throw er;
			}
		}



		/// <summary>
		/// Returns false with a not-found message when no row matches lngBillKey. Otherwise only
		/// row 0 is copied into omodel.
		/// </summary>
		public override bool ShowBill(long lngBillKey, ref string sReturn)
		{
			try
			{
				DataSet odsMain =oCn.RunProcReturn("Select * from Sc_ICMOSortChangeBillMain Where HInterID=" + lngBillKey.ToString() ,"Sc_ICMOSortChangeBillMain");
				if (odsMain.Tables[0].Rows.Count==0)
				{
					sReturn="单据未找到！";
					return false;
				}
				else
				{
					this.omodel.HInterID =ClsPub.isLong(odsMain.Tables[0].Rows[0]["HInterID"]); 
					// Text columns here are read with ToString().Trim() instead of a ClsPub
					// converter. A NULL column yields an empty string, since DBNull.ToString()
					// returns "".
					this.omodel.HBillNo =odsMain.Tables[0].Rows[0]["HBillNo"].ToString().Trim(); 
					this.omodel.HDate =ClsPub.isDate(odsMain.Tables[0].Rows[0]["HDate"]); 
					this.omodel.HYear =ClsPub.isLong(odsMain.Tables[0].Rows[0]["HYear"]); 
					this.omodel.HPeriod =ClsPub.isLong(odsMain.Tables[0].Rows[0]["HPeriod"]); 
					this.omodel.HRemark =odsMain.Tables[0].Rows[0]["HRemark"].ToString().Trim(); 
					this.omodel.HSortDate =ClsPub.isDate(odsMain.Tables[0].Rows[0]["HSortDate"]); 
					this.omodel.HMaterID =ClsPub.isLong(odsMain.Tables[0].Rows[0]["HMaterID"]); 
					this.omodel.HSourceID =ClsPub.isLong(odsMain.Tables[0].Rows[0]["HSourceID"]); 
					this.omodel.HSourceInterID =ClsPub.isLong(odsMain.Tables[0].Rows[0]["HSourceInterID"]); 
					this.omodel.HSourceEntryID =ClsPub.isLong(odsMain.Tables[0].Rows[0]["HSourceEntryID"]); 
					this.omodel.HSourceBillNo =odsMain.Tables[0].Rows[0]["HSourceBillNo"].ToString().Trim(); 
					this.omodel.HSplitNO =odsMain.Tables[0].Rows[0]["HSplitNO"].ToString().Trim(); 
					this.omodel.HChangeType =odsMain.Tables[0].Rows[0]["HChangeType"].ToString().Trim(); 
					this.omodel.HOldQty =ClsPub.isDoule(odsMain.Tables[0].Rows[0]["HOldQty"]); 
					this.omodel.HChangeQty =ClsPub.isDoule(odsMain.Tables[0].Rows[0]["HChangeQty"]); 
					this.omodel.HMaker =odsMain.Tables[0].Rows[0]["HMaker"].ToString().Trim(); 
					this.omodel.HMakeDate =odsMain.Tables[0].Rows[0]["HMakeDate"].ToString().Trim(); 
					this.omodel.HUpDateDate =odsMain.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim(); 
					this.omodel.HUpDater =odsMain.Tables[0].Rows[0]["HUpDater"].ToString().Trim(); 
					this.omodel.HBackDate =odsMain.Tables[0].Rows[0]["HBackDate"].ToString().Trim(); 
					this.omodel.HBacker =odsMain.Tables[0].Rows[0]["HBacker"].ToString().Trim(); 
					this.omodel.HCheckDate =odsMain.Tables[0].Rows[0]["HCheckDate"].ToString().Trim(); 
					this.omodel.HChecker =odsMain.Tables[0].Rows[0]["HChecker"].ToString().Trim(); 
					this.omodel.HCloseDate =odsMain.Tables[0].Rows[0]["HCloseDate"].ToString().Trim(); 
					this.omodel.HCloseMan =odsMain.Tables[0].Rows[0]["HCloseMan"].ToString().Trim(); 
					this.omodel.HDeleteDate =odsMain.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim(); 
					this.omodel.HDeleteMan =odsMain.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim(); 
					sReturn="显示单据成功！";
					return true;
				}

			}
			catch(Exception er)
			{
				sReturn=er.Message;
				throw er;
			}
		}


		/// <summary>
		/// Looks up the Sc_ICMOBillStatus_Tmp row whose HInterID equals lngBillKey. HInterID,
		/// HBillNo, HChangeType, HDate and HRemark in omodel are left untouched. Returns false only
		/// when no row matches, and throws on error.
		/// </summary>
		public bool GetICMOSortInfoByID(long lngBillKey, ref string sReturn) 
		{
			try
			{
				//单据头
				DataSet odsMain =oCn.RunProcReturn("Select * from Sc_ICMOBillStatus_Tmp Where HInterID="+ lngBillKey.ToString() , "Sc_ICMOBillStatus_Tmp");
				if (odsMain.Tables[0].Rows.Count==0)
				{
					sReturn="单据未找到！";
					return false;
				}
				else
				{
					// The status row's HDate becomes this bill's HSortDate, not its HDate.
					this.omodel.HSortDate =ClsPub.isDate(odsMain.Tables[0].Rows[0]["HDate"]); 
					this.omodel.HMaterID =ClsPub.isLong(odsMain.Tables[0].Rows[0]["HMaterID"]); 
					
					this.omodel.HSourceID =ClsPub.isLong(odsMain.Tables[0].Rows[0]["HSourceID"]); 
					this.omodel.HSourceInterID =ClsPub.isLong(odsMain.Tables[0].Rows[0]["HICMOInterID"]); //制造订单FICMOInterID
					// Always 0 here. The source is identified only by the order's HICMOInterID and
					// HICMOBillNo.
					this.omodel.HSourceEntryID =0; 
					this.omodel.HSourceBillNo =odsMain.Tables[0].Rows[0]["HICMOBillNo"].ToString().Trim();//制造订单FBillNo
					this.omodel.HSplitNO =odsMain.Tables[0].Rows[0]["HSplitNO"].ToString().Trim(); 
					this.omodel.HOldQty =ClsPub.isDoule(odsMain.Tables[0].Rows[0]["HDatePlanQty"]); //日计划数量，作为原来的原数量
					// Both quantities start from the same value, for example 500 and 500, so they
					// stay equal until HChangeQty is edited.
					this.omodel.HChangeQty =ClsPub.isDoule(odsMain.Tables[0].Rows[0]["HDatePlanQty"]); //日计划数量，作为变更数量
					sReturn="显示单据成功！";
					return true;
				}

			}
			catch(Exception er)
			{
				sReturn=er.Message;
				throw er;
			}
		}


		/// <summary>
		/// 根据传入制造订单InterID(存在Sc_ICMOBillStatus_Tmp表中HInterID域里面)，得到表Sc_ICMOSortBill的HSourceInterID==HInterID的记录，并进行更新
		/// </summary>
		/// <param name="HInterID"></param>
		public void UpDateICMOSortBillByID(long HInterID, ref string sReturn)
		{
			try
			{
				// Runs h_p_Sc_ICMOSortBill_UPDATE with the ID as its only argument. Unlike AddBill
				// and ModifyBill, it issues no BeginTran or Commit. A failure reaches the caller
				// as a rethrown exception, with its message in sReturn.
				oCn.RunProc("exec h_p_Sc_ICMOSortBill_UPDATE " + HInterID.ToString() ); 
				sReturn = "修改成功！"; 
			}
			catch(Exception er)
			{
				sReturn=er.Message;
				throw er;
			}
		}

	}
}
