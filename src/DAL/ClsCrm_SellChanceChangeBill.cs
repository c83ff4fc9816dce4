/*
 * Stores and reads the header of a sales-chance change bill in Crm_SellChanceChangeBillMain, using
 * SQL text built by hand and run through the inherited oCn connection. AddBill and ModifyBill
 * write from omodel, so callers must fill omodel first. ShowBill loads one row into omodel.
 * CheckBill_UpDate runs a status procedure and then reads customer fields from omodel, so omodel
 * must be loaded before it runs. On failure each method puts the message in sReturn and rethrows
 * the exception, rolling back first where it opened a transaction.
 */
using System;
using System.Data;
using Pub_Class;

using System.Collections.Generic;
using DBUtility;
using SQLHelper;
using Model;

namespace DAL
{ 
	public class ClsCrm_SellChanceChangeBill:ClsXt_BaseBill
	{
		/// <summary>
		/// Shared header state: ShowBill fills it, and AddBill, ModifyBill and CheckBill_UpDate
		/// read from it.
		/// </summary>
		public Model.ClsCrm_SellChanceChangeBillMain omodel= new Model.ClsCrm_SellChanceChangeBillMain();	
        public List<Model.ClsCrm_SellChanceChangeBillSub> DetailColl = new List<Model.ClsCrm_SellChanceChangeBillSub>();

		/// <summary>
		/// Sets the base-class keys: the main and detail table names, the report title, and
		/// BillType "4011", which AddBill passes to CreateBillID and writes as HBillType.
		/// </summary>
		public ClsCrm_SellChanceChangeBill()
		{
			MvarItemKeySub="Crm_SellChanceChangeBillSub";
			MvarItemKeySub2="";
			MvarItemKeySub3="";
			MvarItemKeySub4="";
			
			MvarItemKey="Crm_SellChanceChangeBillMain";
			MvarReportTitle="销售机会变更";
			BillType="4011";
		}	
		
		~ClsCrm_SellChanceChangeBill()
		{
			DetailColl=null;
		}

		/// <summary>
		/// Doubles single quotes so a value can sit inside a '...' SQL literal, for example O'Brien
		/// becomes O''Brien. A null is returned as null, and concatenation then writes it as an
		/// empty string.
		/// </summary>
		private static string SqlText(string sValue)
		{
			return sValue==null ? sValue : sValue.Replace("'","''");
		}
		
		/// <summary>
		/// 修改单据对象；传人单据内码；返回操作信息；
		/// </summary>
		public override bool ModifyBill(long lngBillKey,ref string sReturn)
		{
			try
			{
				// The update and DeleteRelation run in one transaction, so they commit or roll
				// back together.
				oCn.BeginTran();
		
				// Numbers go into the SQL unquoted. HDate is written with ToShortDateString, so
				// its text format follows the current culture. HUpDater comes from the current
				// user and HUpDateDate from the server's getdate().
				oCn.RunProc("UpDate Crm_SellChanceChangeBillMain set   HDate = '" +omodel.HDate.ToShortDateString()+ "',HChanceName = '" +SqlText(omodel.HChanceName)+ "',HCusID = " +omodel.HCusID.ToString()+ ",HSellStatus = '" +SqlText(omodel.HSellStatus)+ "',HChangeNote = '" +SqlText(omodel.HChangeNote)+ "',HYear=" +omodel.HYear.ToString()+ ",HPeriod=" +omodel.HPeriod.ToString()+ ",HRemark='"+SqlText(omodel.HRemark)+"',HUpDater='"+SqlText(ClsPub.CurUserName)+"',HCusName='"+SqlText(omodel.HCusName)+"',HCusNumber='"+SqlText(omodel.HCusNumber)+"',HUpDateDate=getdate() where HInterID=" +lngBillKey.ToString());
				// DeleteRelation is inherited and writes sReturn, but the next line overwrites it.
				DeleteRelation(ref sReturn,lngBillKey);
				
				sReturn="修改单据成功！";
		
				oCn.Commit();
				return true;
			}
			catch(Exception f)
			{
				sReturn=f.Message;
				oCn.RollBack();	
				// After the rollback the exception still propagates, so callers get both sReturn
				// and the exception.
				throw f;
			}
		}
		/// <summary>
		/// 添加单据对象；返回操作信息；
		/// </summary>
        public override bool AddBill(ref string sReturn)
		{
			
			try
			{
				// The new HInterID is created before BeginTran, so it is not part of the insert's
				// transaction.
				omodel.HInterID=ClsPub.CreateBillID(this.BillType,ref ClsPub.sExeReturnInfo);			
				// A blank maker falls back to the current user's name.
				if (omodel.HMaker.Trim()=="")
				{
					omodel.HMaker=ClsPub.CurUserName;
				}
			
				oCn.BeginTran();
		
				// HMakeDate comes from the server clock. HSourceInterID and HSourceEntryID are
				// written inside quotes, while HCusID is written unquoted.
				oCn.RunProc("Insert Into Crm_SellChanceChangeBillMain   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HChanceName,HCusID,HChangeNote,HSellStatus,HCusName,HCusNumber,HInnerBillNo,HRemark,HSourceInterID,HSourceEntryID)  values('" +this.BillType+ "'," +omodel.HInterID.ToString()+ ",'" +SqlText(omodel.HBillNo)+ "','" +omodel.HDate.ToShortDateString()+ "'," +omodel.HYear.ToString()+ "," +omodel.HPeriod.ToString()+ ",'" +SqlText(omodel.HMaker)+ "',getdate(),'" +SqlText(omodel.HChanceName)+ "'," +omodel.HCusID.ToString()+ ",'" +SqlText(omodel.HChangeNote)+ "','" +SqlText(omodel.HSellStatus)+ "','" +SqlText(omodel.HCusName)+ "','" +SqlText(omodel.HCusNumber)+ "','" +SqlText(omodel.HInnerBillNo)+ "','" +SqlText(omodel.HRemark)+ "','" +omodel.HSourceInterID+ "','" +omodel.HSourceEntryID+ "') ");
    			
				sReturn="新增单据成功！";

				oCn.Commit();
				return true;
			}
			catch(Exception f)
			{
				sReturn=f.Message;
				oCn.RollBack();	
				throw f;
			}
		}
		
		
		/// <summary>
		/// 显示作废和过账单据对象；单据内码；返回操作信息
		/// </summary>
		public override bool ShowBill(long lngBillKey,ref string sReturn)
		{
			try
			{
				System.Data.DataSet fDataSet= oCn.RunProcReturn("Select * from Crm_SellChanceChangeBillMain Where HInterID=" + lngBillKey.ToString() , "Crm_SellChanceChangeBillMain");
				// A missing row returns false with a message and does not throw.
				if (fDataSet.Tables[0].Rows.Count<=0)
				{
					sReturn="单据未找到！";
					return false;
				}

				omodel.HInterID=ClsPub.isLong(fDataSet.Tables[0].Rows[0]["HInterID"]);
				omodel.HBillNo=ClsPub.isStrNull(fDataSet.Tables[0].Rows[0]["HBillNo"]);
				omodel.HDate=ClsPub.isDate(fDataSet.Tables[0].Rows[0]["HDate"]);
				omodel.HYear=ClsPub.isLong(fDataSet.Tables[0].Rows[0]["HYear"]);
				omodel.HPeriod=ClsPub.isLong(fDataSet.Tables[0].Rows[0]["HPeriod"]);
				omodel.HRemark=ClsPub.isStrNull(fDataSet.Tables[0].Rows[0]["HRemark"]);
				omodel.HChangeNote=ClsPub.isStrNull(fDataSet.Tables[0].Rows[0]["HChangeNote"]);
				omodel.HCusID=ClsPub.isLong(fDataSet.Tables[0].Rows[0]["HCusID"]);
				omodel.HChanceName=ClsPub.isStrNull(fDataSet.Tables[0].Rows[0]["HChanceName"]);
				omodel.HSellStatus=ClsPub.isStrNull(fDataSet.Tables[0].Rows[0]["HSellStatus"]);
				omodel.HSourceInterID=ClsPub.isLong(fDataSet.Tables[0].Rows[0]["HSourceInterID"]);
				omodel.HSourceEntryID=ClsPub.isLong(fDataSet.Tables[0].Rows[0]["HSourceEntryID"]);
                omodel.HCusName=ClsPub.isStrNull(fDataSet.Tables[0].Rows[0]["HCusName"]);
				omodel.HCusNumber=ClsPub.isStrNull(fDataSet.Tables[0].Rows[0]["HCusNumber"]);

				// These audit fields are copied as trimmed text; a DBNull value becomes an empty
				// string.
				omodel.HMaker=fDataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
				omodel.HMakeDate=fDataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
				omodel.HUpDateDate=fDataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
				omodel.HUpDater=fDataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
				omodel.HBackDate=fDataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
				omodel.HBacker=fDataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
				omodel.HCheckDate=fDataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
				omodel.HChecker=fDataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
				omodel.HCloseDate=fDataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
				omodel.HCloseMan=fDataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
				omodel.HDeleteDate=fDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
				omodel.HDeleteMan=fDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

				sReturn="显示单据成功！";
				return true;
				
			}
			catch(Exception f)
			{
				sReturn=f.Message;
				throw f;
			}
		}
		/// <summary>
		/// Opens no transaction, so a failure after the procedure call does not undo the status
		/// change.
		/// </summary>
		public  bool CheckBill_UpDate(long lngBillKey,string HStatus,ref string sReturn)
		{
			try
			{
                System.Data.DataSet rDataSet;

                // Calls the stored procedure with the bill key and the status text.
                oCn.RunProc(" exec h_p_Crm_SellChanceChangeBill_UPDATE "+lngBillKey.ToString()+",'"+SqlText(HStatus)+"'" );
				//更新单据状态
				#region
				
				if (HStatus=="谈成结束")
				{
					// The new bill ID and bill code are generated before the duplicate check, so
					// they are taken even when the method returns early.
					long lngBillKey_NewSell = ClsPub.CreateBillID("4021",ref ClsPub.sExeReturnInfo);
					string sBillCode=ClsPub.CreateBillCode("4021",ref ClsPub.sExeReturnInfo,true) ;

                    string CusName;
                    // Takes the customer name from omodel, so ShowBill or the caller must have
                    // filled omodel first.
                    CusName = omodel.HCusName;

                    rDataSet = oCn.RunProcReturn("Select * from Crm_CustomerFileMain Where HCusName='" + SqlText(CusName) + "'", "Crm_CustomerFileMain");
                    // Only exactly one matching name stops the insert; zero or two or more matches
                    // go on to insert.
                    if (rDataSet.Tables[0].Rows.Count == 1)
                    {
                        sReturn = "以生成！";
                        // Returns false after the status procedure has already run.
                        return false;
                    }


                    // HDate and DateTime.Today go into the SQL through default ToString
                    // formatting. HRemark, HHelpCode and HShortName get a single space. HNumber is
                    // taken from HCusNumber.
                    oCn.RunProc("Insert Into Crm_CustomerFileMain   (HBillType,HInterID,HBillSubType,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HNumber,HName,HHelpCode,HShortName,HCusID,HCusName)  values('4021'," + lngBillKey_NewSell.ToString() + ",'0','" + SqlText(sBillCode) + "','" + omodel.HDate + "'," + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",' ','" + SqlText(ClsPub.CurUserName) + "','" + DateTime.Today + "','" + SqlText(omodel.HCusNumber) + "','" + SqlText(omodel.HCusName) + "',' ',' '," + omodel.HCusID.ToString() + ",'" + SqlText(omodel.HCusName) + "') ");        

								
				}

				
				
				#endregion

				// The success path leaves sReturn unchanged.
				return true;

			}
			catch(Exception f)
			{
				sReturn=f.Message;	
				throw f;
			}
		}

	}
}
