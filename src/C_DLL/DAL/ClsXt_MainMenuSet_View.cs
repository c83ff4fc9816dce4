/*
 * Loads one Xt_MainMenuSet menu record into omodel, found by HItemID or by HNumber. Each lookup
 * returns false when no row matches and otherwise hands the DataSet to GetInfo. GetInfo fills a
 * new model from the first row, including the tree fields and the HShowFlag and HSelFlag booleans.
 * The constructor's SQLName lists only menus with HStopflag=0, ordered by HItemID.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Model;
using DBUtility;
using SQLHelper;
namespace DAL
{
	public class ClsXt_MainMenuSet_View : ClsGy_Base_View
	{
		 /// <summary>
		 /// Holds the record loaded last. A failed lookup leaves it unchanged.
		 /// </summary>
		 public Model.ClsXt_MainMenuSet_Model omodel=new Model.ClsXt_MainMenuSet_Model();
		SQLHelper.ClsCN oCn=new SQLHelper.ClsCN();

     
		public ClsXt_MainMenuSet_View()
		{
			MvarReportTitle="主菜单设置";
			MvarItemKey="Xt_MainMenuSet";
            SQLName = "Select HItemID,HNumber 菜单代码,HName 菜单 from Xt_MainMenuSet where HStopflag=0 Order by HItemID ";
		}

		/// <summary>
		/// Escapes single quotes for the number lookup and turns null into an empty string.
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
		/// HItemID is matched against the id written as a quoted literal.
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
				// A new model is created so that earlier references to omodel keep their old
				// values.
				omodel=new ClsXt_MainMenuSet_Model();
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
                // The display and selection flags are converted with isBool, the same way as
                // HEndFlag and HStopflag.
                omodel.HShowFlag = Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HShowFlag"]);
                omodel.HSelFlag = Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HSelFlag"]);

				return true;
			}
			catch( Exception err)
			{
				throw err;
			}
		}
	}
}
