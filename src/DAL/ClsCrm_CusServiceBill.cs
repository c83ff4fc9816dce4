/*
 * Saves and loads the header of a customer service record bill, using SQL text run through oCn.
 * AddBill gets a new HInterID from ClsPub.CreateBillID and inserts one Crm_CusServiceBillMain row
 * built from omodel. ModifyBill rewrites that row by HInterID and then calls DeleteRelation.
 * ShowBill reads the row back into omodel. Callers share state through omodel: fill it before
 * AddBill or ModifyBill, and read it after ShowBill. Both writing methods run inside a
 * transaction; on error they roll it back and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Pub_Class;
using SQLHelper;
namespace DAL
{	
	public class ClsCrm_CusServiceBill : DBUtility.ClsXt_BaseBill
	{
		/// <summary>
		/// Header values shared by the three methods: AddBill and ModifyBill write them to the
		/// table, and ShowBill overwrites them from it.
		/// </summary>
		public Model.ClsCrm_CusServiceBillMain omodel=new Model.ClsCrm_CusServiceBillMain();
		public List<Model.ClsCrm_CusServiceBillSub> DetailColl =new List<Model.ClsCrm_CusServiceBillSub>();

		/// <summary>
		/// MvarItemKey matches the main table used in every statement below. BillType is stored in
		/// HBillType and is also the argument passed to ClsPub.CreateBillID when a new ID is
		/// created.
		/// </summary>
		public ClsCrm_CusServiceBill()
		{
			MvarItemKeySub =	"Crm_CusServiceBillSub";
			MvarItemKeySub2 =  "";
			MvarItemKeySub3 =  "";
			MvarItemKeySub4 =  "";
			MvarItemKey =		"Crm_CusServiceBillMain";
			MvarReportTitle =	"服务记录单";
			BillType="3031";
		}

		~ClsCrm_CusServiceBill() 
		{
			DetailColl =null;
		}

		/// <summary>
		/// Prepares text for a single-quoted SQL literal by doubling each apostrophe, so O'Neil
		/// becomes O''Neil. A null value becomes an empty string, so null model fields are stored
		/// as '' rather than NULL.
		/// </summary>
		private static string SqlText(string sValue)
		{
			return sValue == null ? "" : sValue.Replace("'", "''");
		}

		/// <summary>
		/// Returns true on success. On any error the message goes to sReturn, the transaction is
		/// rolled back and the exception is rethrown, so this method never returns false.
		/// </summary>
		public override bool ModifyBill(long lngBillKey, ref string sReturn)
		{
			try
			{
				oCn.BeginTran();
				// HBillNo, HExplanation and HInnerBillNo are not in this SET list, so they keep
				// the values AddBill wrote. HDate is sent as a short date string, while HBeginDate
				// and HEndDate use ToString() and keep their time part. HUpDateDate comes from the
				// database's getdate().
				oCn.RunProc( 
					"UpDate Crm_CusServiceBillMain set " +
					 "   HDate = '"+ omodel.HDate.ToShortDateString() +"',"+
					 "HContext = '"+ SqlText(omodel.HConText) +"'"+
					 ",HManager ="+ omodel.HManager.ToString() +""+
					 ",HManagerNumber ='"+ SqlText(omodel.HManagerNumber) +"'"+
					 ",HCusID ="+ omodel.HCusID.ToString() +""+
					 ",HCusNumber ='"+ SqlText(omodel.HCusNumber) +"'"+
					 ",HLinkManID ="+ omodel.HLinkManID.ToString() +""+
					 ",HServiceType ='"+ SqlText(omodel.HServiceType) +"'"+
					 ",HServiceWay ='"+ SqlText(omodel.HServiceWay) +"'"+
					 ",HBeginDate ='"+ omodel.HBeginDate.ToString() +"'"+
					 ",HEndDate ='"+ omodel.HEndDate.ToString() +"'"+
					 ",HUseTime ="+ omodel.HUseTime.ToString() +""+
					 ",HServiceStatus ='"+ SqlText(omodel.HServiceStatus) +"'"+
					 ",HServiceContent ='"+ SqlText(omodel.HServiceContent) +"'"+
					 ",HCusFeedback ='"+ SqlText(omodel.HCusFeedback) +"'"+
					 ",HYear="+ this.omodel.HYear.ToString() +
					 ",HPeriod="+ this.omodel.HPeriod.ToString()+
					 ",HRemark='"+ SqlText(this.omodel.HRemark) +"'"+
					 ",HUpDater='" + ClsPub.CurUserName + "'"+
					 ",HUpDateDate=getdate()"+
					" where HInterID="+ lngBillKey.ToString()+""
				); 

				// Runs after the UPDATE and before Commit, so a failure here rolls back the header
				// change as well.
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

		/// <summary>
		/// Inserts a new header row from omodel. Like ModifyBill, it returns true on success and
		/// otherwise rolls back and rethrows.
		/// </summary>
		public override bool AddBill(ref string sReturn)
		{
			try
			{
				// The ID is created before BeginTran and kept in omodel.HInterID, so the caller
				// can read it after AddBill returns. The inserted HMaker is ClsPub.CurUserName and
				// HMakeDate is the database's getdate().
				omodel.HInterID =ClsPub.CreateBillID(BillType ,ref ClsPub.sExeReturnInfo);
				oCn.BeginTran();

					oCn.RunProc( 
						"Insert Into Crm_CusServiceBillMain	"+ 
						" (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HContext,HManager,HManagerNumber,HCusID,HCusNumber,HLinkManID,HServiceType,HServiceWay,HBeginDate,HEndDate,HUseTime,HServiceStatus,HServiceContent,HCusFeedback,HExplanation,HInnerBillNo,HRemark) "+
						" values("+
						"'"+BillType+"',"+this.omodel.HInterID.ToString()+",'"+SqlText(this.omodel.HBillNo)+"','"+this.omodel.HDate.ToShortDateString()+"',"+this.omodel.HYear.ToString()+","+this.omodel.HPeriod.ToString()+",'"+ClsPub.CurUserName+"',getdate(),'"+SqlText(this.omodel.HConText)+"'"+
						","+this.omodel.HManager.ToString()+",'"+SqlText(this.omodel.HManagerNumber)+"',"+this.omodel.HCusID.ToString()+",'"+SqlText(this.omodel.HCusNumber)+"',"+this.omodel.HLinkManID.ToString()+",'"+SqlText(this.omodel.HServiceType)+"'"+
						",'"+SqlText(this.omodel.HServiceWay)+"','"+this.omodel.HBeginDate.ToString()+"','"+this.omodel.HEndDate.ToString()+"',"+this.omodel.HUseTime.ToString()+",'"+SqlText(this.omodel.HServiceStatus)+"'"+
						",'"+SqlText(this.omodel.HServiceContent)+"','"+SqlText(this.omodel.HCusFeedback)+"','"+SqlText(this.omodel.HExplanation)+"','"+SqlText(this.omodel.HInnerBillNo)+"','"+SqlText(this.omodel.HRemark)+"') "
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
				DataSet odsMain =oCn.RunProcReturn("Select * from Crm_CusServiceBillMain Where HInterID=" + lngBillKey.ToString() ,"Crm_CusServiceBillMain");
				if (odsMain.Tables[0].Rows.Count==0)
				{
					sReturn="单据未找到！";
					return false;
				}
				else
				{
					// Business fields pass through ClsPub converters. The HContext column feeds
					// the HConText property.
					this.omodel.HInterID =ClsPub.isLong(odsMain.Tables[0].Rows[0]["HInterID"]); 
					this.omodel.HBillNo =ClsPub.isStrNull(odsMain.Tables[0].Rows[0]["HBillNo"]); 
					this.omodel.HDate =ClsPub.isDate(odsMain.Tables[0].Rows[0]["HDate"]); 
					this.omodel.HYear =ClsPub.isLong(odsMain.Tables[0].Rows[0]["HYear"]); 
					this.omodel.HPeriod =ClsPub.isLong(odsMain.Tables[0].Rows[0]["HPeriod"]); 
					this.omodel.HConText =ClsPub.isStrNull(odsMain.Tables[0].Rows[0]["HContext"]); 
					this.omodel.HManager =ClsPub.isLong(odsMain.Tables[0].Rows[0]["HManager"]); 
					this.omodel.HManagerNumber =ClsPub.isStrNull(odsMain.Tables[0].Rows[0]["HManagerNumber"]); 
					this.omodel.HCusID =ClsPub.isLong(odsMain.Tables[0].Rows[0]["HCusID"]); 
					this.omodel.HCusNumber =ClsPub.isStrNull(odsMain.Tables[0].Rows[0]["HCusNumber"]); 
					this.omodel.HLinkManID =ClsPub.isLong(odsMain.Tables[0].Rows[0]["HLinkManID"]); 
					this.omodel.HServiceType =ClsPub.isStrNull(odsMain.Tables[0].Rows[0]["HServiceType"]); 
					this.omodel.HServiceWay =ClsPub.isStrNull(odsMain.Tables[0].Rows[0]["HServiceWay"]); 
					this.omodel.HBeginDate =ClsPub.isDate(odsMain.Tables[0].Rows[0]["HBeginDate"]); 
					this.omodel.HEndDate =ClsPub.isDate(odsMain.Tables[0].Rows[0]["HEndDate"]); 
					this.omodel.HUseTime =ClsPub.isDoule(odsMain.Tables[0].Rows[0]["HUseTime"]); 
					this.omodel.HServiceStatus =ClsPub.isStrNull(odsMain.Tables[0].Rows[0]["HServiceStatus"]); 
					this.omodel.HServiceContent =ClsPub.isStrNull(odsMain.Tables[0].Rows[0]["HServiceContent"]); 
					this.omodel.HCusFeedback =ClsPub.isStrNull(odsMain.Tables[0].Rows[0]["HCusFeedback"]); 
					this.omodel.HRemark =ClsPub.isStrNull(odsMain.Tables[0].Rows[0]["HRemark"]); 
					// Audit columns are kept as trimmed strings. A NULL column becomes an empty
					// string, because DBNull.ToString() returns "".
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

		
	}
}
