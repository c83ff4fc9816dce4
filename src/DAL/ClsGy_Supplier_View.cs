/*
 * Reads one Gy_Supplier record, including contact, bank, tax and lookup-ID columns, into omodel.
 * GetInfoByID and GetInfoByNumber query by key, return false on an empty result, and otherwise
 * pass the DataSet to GetInfo, which fills a new model from the first row. The constructor also
 * sets a web view name and a drop-down query made of three parts.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using Pub_Control;
using SQLHelper;

namespace DAL
{
	public class ClsGy_Supplier_View:DBUtility.ClsGy_Base_View 
	{
		/// <summary>
		/// Replaced by GetInfo on each call, so a reference kept from an earlier lookup is not
		/// updated.
		/// </summary>
		public Model.ClsGy_Supplier_Model  omodel = new Model.ClsGy_Supplier_Model();
		SQLHelper.ClsCN oCn = new SQLHelper.ClsCN ();

         public ClsGy_Supplier_View()
         {
             // Names a database view for web use; nothing in this class reads it.
             ViewNameForWeb = "h_v_Gy_Supplier_ForWeb";
             MvarReportTitle="供应商设置";
             MvarItemKey="Gy_Supplier"; 
             // The full list shows only active rows (HStopflag=0) in HItemID order.
             SQLName = "Select HItemID,HNumber 供应商代码,HName 供应商 from Gy_Supplier where HStopflag=0 Order by HItemID ";
             // The drop-down query is kept as separate select, where and order pieces. The select
             // caps the result at 30 rows, the filter keeps rows with HStopflag=0, and the order
             // is by HNumber rather than HItemID.
             SQLNameForDown = "Select top 30 HItemID,HNumber 供应商代码,HName 供应商 from Gy_Supplier ";
             SQLOrderForDown = " Order by Hnumber ";
             SQLWhereForDown = "  where HStopflag=0  ";
         }

		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}


		public override bool  GetInfoByID (long sItemID )
		{			
			try 
			{  
				// The result table is named after MvarItemKey, and GetInfo reads it as Tables[0].
				DataSet Ds= oCn.RunProcReturn ("Select * from "+MvarItemKey +" Where HItemID='" +  sItemID  +"'",MvarItemKey, ref ClsPub.sExeReturnInfo);   
				if  (Ds.Tables[0].Rows.Count==0) return false;
				return (GetInfo (Ds));
			}
			catch (Exception erqq )
			{
				throw erqq;
			}
		}

		public override bool  GetInfoByNumber (string sNumber )
		{			
			try 
			{  
				// Null becomes an empty string, and single quotes are doubled, so A'B is matched
				// as 'A''B'.
				DataSet Ds= oCn.RunProcReturn ("Select * from "+MvarItemKey +" Where HNumber='" +  (sNumber ?? "").Replace("'", "''")  +"'",MvarItemKey, ref ClsPub.sExeReturnInfo);   
				if  (Ds.Tables[0].Rows.Count==0) return false;
				return (GetInfo (Ds));
			}
			catch (Exception erqq )
			{
				throw erqq;
			}
		}

		public override bool  GetInfo (DataSet Ds )
		{			
			try 
			{
                // Every field comes from row 0, and each column is converted with the ClsPub
                // helper that matches the model field type.
                omodel = new Model.ClsGy_Supplier_Model();
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                omodel.HShortName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortName"]);
                omodel.HAddress = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HAddress"]);
                omodel.HLinkMan = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HLinkMan"]);
                omodel.HLinkPhone = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HLinkPhone"]);
                omodel.HMobilePhone = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMobilePhone"]);
                omodel.HFax = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HFax"]);
                omodel.HPostalCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HPostalCode"]);
                omodel.HEmail = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEmail"]);
                omodel.HBank = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBank"]);
                omodel.HBankAccount = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBankAccount"]);
                omodel.HTaxNum = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HTaxNum"]);
                // The tax rate is read as a single-precision number, unlike the text and ID
                // columns around it.
                omodel.HTaxRate = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HTaxRate"]);
                omodel.HCountry = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HCountry"]);
                omodel.HCorMan = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HCorMan"]);
                omodel.HEnglishName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEnglishName"]);
                omodel.HEnglishAddress = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEnglishAddress"]);
                // The currency, HSSID and area columns hold IDs of other records and are stored as
                // longs, not as numbers or names.
                omodel.HCurID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCurID"]);
                omodel.HSSID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSSID"]);
                omodel.HAreaID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HAreaID"]);
				return true;
			}
			catch (Exception erqq )
			{
				throw erqq;
			}
		}
	}
}
