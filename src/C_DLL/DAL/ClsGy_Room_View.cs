/*
 * Loads one Gy_Room record into omodel, found either by HItemID through GetInfoByID or by HNumber
 * through GetInfoByNumber. Both methods return false when nothing matches and otherwise pass the
 * DataSet to GetInfo. GetInfo reads only the first row and converts each column with the ClsPub
 * helpers. The constructor sets the key, the title and the list query of active rooms that the
 * base view uses.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Model;
using DBUtility;
using SQLHelper;
namespace DAL
{
	public class ClsGy_Room_View : ClsGy_Base_View
	{
		 /// <summary>
		 /// Holds the record loaded last. GetInfo replaces it with a new instance on each
		 /// successful load.
		 /// </summary>
		 public Model.ClsGy_Room_Model omodel=new Model.ClsGy_Room_Model();
		SQLHelper.ClsCN oCn=new SQLHelper.ClsCN();

     
		public ClsGy_Room_View()
		{
			MvarReportTitle="业户设置";
			MvarItemKey="Gy_Room";
            SQLName = "Select HItemID,HNumber 业户代码,HName 业户 from Gy_Room where HStopflag=0 Order by HItemID ";
		}

		/// <summary>
		/// Doubles single quotes so a number typed with a quote stays inside the SQL literal. Null
		/// becomes an empty string.
		/// </summary>
		private static string SqlStr(string sValue)
		{
			return sValue==null ? "" : sValue.Replace("'","''");
		}

		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// The id is compared as a quoted literal against HItemID. When no row is found, omodel
		/// keeps its previous value.
		/// </summary>
		public override bool GetInfoByID(long sItemID)
		{
			try
			{
				DataSet vDs;
				vDs=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HItemID='"+sItemID+"'",MvarItemKey,ref Pub_Class.ClsPub.sExeReturnInfo);
				if (vDs.Tables[0].Rows.Count==0)
					return false;
				return GetInfo(vDs);
			}
			catch( Exception err)
			{
				throw err;
			}
		}

		/// <summary>
		/// 根据编号得到单据信息
		/// </summary>
		public override bool GetInfoByNumber(String sNumber)
		{
			try
			{
				DataSet vDs;
				vDs=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HNumber='"+SqlStr(sNumber)+"'",MvarItemKey,ref Pub_Class.ClsPub.sExeReturnInfo);
				if (vDs.Tables[0].Rows.Count==0)
					return false;
				return GetInfo(vDs);
			}
			catch( Exception err)
			{
				throw err;
			}
		}
		/// <summary>
		/// 根据dataset得到单据信息
		/// </summary>
		public override bool GetInfo(DataSet Ds)
		{
			try
			{
				// The boolean columns HEndFlag, HStopflag and HPublic go through isBool, and the
				// dates go through isDate.
				omodel=new ClsGy_Room_Model();
				omodel.HItemID=Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
				omodel.HNumber=Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
				omodel.HName=Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
				omodel.HShortNumber=Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
				omodel.HParentID=Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
				omodel.HLevel=Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
				omodel.HEndFlag=Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
				omodel.HStopflag=Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
				omodel.HRemark=Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
				omodel.HHelpCode=Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
				omodel.HPublic=Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HPublic"]);
					  
				// The building id, owner, contact and contract columns follow the basic tree
				// fields and are read from the same first row.
				omodel.HBuildingID=Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HBuildingID"]);
				omodel.HMasterName=Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMasterName"]);
				omodel.HMasterCard=Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMasterCard"]);
				omodel.HMasterBirthDay=Pub_Class.ClsPub.isDate(Ds.Tables[0].Rows[0]["HMasterBirthDay"]);
				omodel.HAge=Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HAge"]);
				omodel.HLinkPhone=Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HLinkPhone"]);
				omodel.HMobilePhone=Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMobilePhone"]);
				omodel.HEmail=Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEmail"]);
				omodel.HType=Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HType"]);
				omodel.HContractYear=Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HContractYear"]);
				omodel.HContractBDate=Pub_Class.ClsPub.isDate(Ds.Tables[0].Rows[0]["HContractBDate"]);
				omodel.HContractEDate=Pub_Class.ClsPub.isDate(Ds.Tables[0].Rows[0]["HContractEDate"]);

				// HPayType is read as text with isStrNull, like the other string columns.
				omodel.HPayType= Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HPayType"]);

				return true;
			}
			catch( Exception err)
			{
				throw err;
			}
		}
	}
}
