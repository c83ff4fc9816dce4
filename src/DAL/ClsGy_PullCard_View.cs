/*
 * Reads pull-card rows from the Gy_PullCard table into omodel. GetInfoByID and GetInfoByNumber
 * each run a Select through oCn and return false when no row comes back. Otherwise they pass the
 * DataSet to GetInfo, which builds a new model from the first row and returns true. SQLName holds
 * the list query of active cards, with display aliases for code and name.
 */
using System;
using DBUtility;
using Model;
using SQLHelper;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
namespace DAL
{
	///<summary>
	///视图
	///</summary>
	public class ClsGy_PullCard_View : ClsGy_Base_View
	{
		/// <summary>
		/// Result of the last successful read. Each GetInfo call replaces it with a new instance,
		/// so read it after a call returns true.
		/// </summary>
		public ClsGy_PullCard_Model omodel=new ClsGy_PullCard_Model();
		ClsCN oCn=new ClsCN();
		public ClsGy_PullCard_View()
		{
			MvarReportTitle="拉动卡设置";
			MvarItemKey="Gy_PullCard";
			// Lists only cards with HStopflag=0, ordered by HItemID, showing HItemID plus the
			// aliased code and name columns.
			SQLName="Select HItemID,HNumber 拉动卡代码,HName 拉动卡 from Gy_PullCard where HStopflag=0 Order by HItemID ";      
		}   
		//Function：释放资源
		public void Dispose()
		{
			// Releases nothing itself; it only stops the runtime from running a finalizer for this
			// object.
			GC.SuppressFinalize(this);
		}       
		/// <summary>
		/// Null becomes an empty string, and single quotes are doubled for use inside a quoted SQL
		/// literal.
		/// </summary>
		private static string SqlStr(string sValue)
		{
			return sValue==null?"":sValue.Replace("'","''");
		}
		//Function：根据ID取得信息
		//Input：拉动卡ID
		//Return：true：成功   false：失败
		public override bool GetInfoByID(Int64 sItemID)
		{
			try				
			{
				// The ID is placed in quotes, e.g. HItemID='15'. No HStopflag filter applies, so
				// stopped cards are found too.
				DataSet DS=oCn.RunProcReturn("Select * from "+ MvarItemKey +" Where HItemID='"+sItemID+"'",MvarItemKey,ref ClsPub.sExeReturnInfo);
				if (DS.Tables[0].Rows.Count==0)return false;
				return GetInfo(DS);
			}
			catch(Exception h)
			{
				throw h;
			}	
		}
		//Function：根据代号取得信息
		//Input：拉动卡代号
		//Return：true：成功   false：失败
		public override bool GetInfoByNumber(string sNumber)
		{
			try
			{
				// Matches the code exactly, after quote doubling, on active and stopped cards
				// alike.
				DataSet DS=oCn.RunProcReturn("Select * from "+ MvarItemKey +" Where HNumber='"+SqlStr(sNumber)+"'",MvarItemKey,ref ClsPub.sExeReturnInfo);
				if (DS.Tables[0].Rows.Count==0)return false;
				return GetInfo(DS);
			}
			catch(Exception h)
			{
				throw h;
			}	
		}
		//Function:从数据集中取得数据
		//Input:DataSet
		//Return：True
		public override bool GetInfo(System.Data.DataSet DS)
		{
			try
			{
				// A fresh model is built first, so no field keeps a value from an earlier read;
				// only Rows[0] is read.
				omodel=new ClsGy_PullCard_Model();
				omodel.HItemID=Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
				omodel.HNumber=DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
				omodel.HName=DS.Tables[0].Rows[0]["HName"].ToString().Trim();
				omodel.HHelpCode=DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
				omodel.HShortNumber=DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();
				omodel.HParentID=Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]);
				omodel.HLevel=Convert.ToInt64(DS.Tables[0].Rows[0]["HLevel"]);
				// These casts and the Convert calls throw on a DBNull column, and GetInfo rethrows
				// the exception; ToString on DBNull gives an empty string instead.
				omodel.HEndFlag=(bool)DS.Tables[0].Rows[0]["HEndFlag"];
				omodel.HStopflag=(bool)DS.Tables[0].Rows[0]["HStopflag"];
				omodel.HRemark=DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
				omodel.HUseFlag=DS.Tables[0].Rows[0]["HUseFlag"].ToString().Trim();

				// The material and area IDs are read as Int64, and the quantities and HMaterType
				// as Int32.
				omodel.HMaterID=Convert.ToInt64(DS.Tables[0].Rows[0]["HMaterID"]);
				omodel.HMaterNumber=DS.Tables[0].Rows[0]["HMaterNumber"].ToString().Trim();
				omodel.HMaterDesc=DS.Tables[0].Rows[0]["HMaterDesc"].ToString().Trim();
				omodel.HMinQty=Convert.ToInt32(DS.Tables[0].Rows[0]["HMinQty"]);
				omodel.HPullQty=Convert.ToInt32(DS.Tables[0].Rows[0]["HPullQty"]);
				omodel.HMaterType=Convert.ToInt32(DS.Tables[0].Rows[0]["HMaterType"]);
				omodel.HAreaID=Convert.ToInt64(DS.Tables[0].Rows[0]["HAreaID"]);

				return true;
			}
			catch(Exception h)
			{
				throw h;
			}
		}
	}
}
