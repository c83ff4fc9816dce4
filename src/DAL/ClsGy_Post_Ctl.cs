/*
 * Writes rows of the Gy_Post table, which is kept as a tree through HParentID, HLevel and
 * HEndFlag. The public oModel supplies the values, and HOldNumber must hold the previous code
 * before ModifyByID. AddNew and ModifyByID each wrap their statements in a transaction on the
 * private oCn and roll back and rethrow on error. Both end by setting the parent's HEndflag to 0.
 * HavParentCode checks whether another active row already uses a code and records that row's ID in
 * oModel.HItemID.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{
	//基础控制类
	public class ClsGy_Post_Ctl:ClsGy_Base_Ctl
	{
		public string HOldNumber;
		//CN实例化
		private ClsCN oCn = new ClsCN();
		public Model.ClsGy_Post_Model oModel = new Model.ClsGy_Post_Model();
		public  ClsGy_Post_Ctl()
		{
			MvarItemKey="Gy_Post";
			MvarReportTitle="岗位设置";
		 
			oModel = new Model.ClsGy_Post_Model();
		}

		/// <summary>
		/// Doubles single quotes so text can sit in a quoted SQL literal; null stays null and
		/// concatenates as empty.
		/// </summary>
		private static string SqlText(string sValue)
		{
			return sValue == null ? null : sValue.Replace("'", "''");
		}
	
		#region 重写添加
		/// <summary>
		/// Adds oModel as a new row without supplying HItemID, then marks its parent as non-leaf;
		/// with HParentID 0 the update matches only a row whose HItemID is 0.
		/// </summary>
		public override bool AddNew()
		{
			try
			{
				oCn.BeginTran();
				// The flags become 1 or 0, and HParentID and HLevel are inserted as bare numbers.
				oCn.RunProc("Insert into " + MvarItemKey + " " +
				 "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark) " +
				 " Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "',"
				+oModel.HParentID + "," + oModel.HLevel + "," + Convert.ToString(oModel.HEndFlag?1:0) + "," + Convert.ToString(oModel.HStopflag?1:0) + ",'" + SqlText(oModel.HRemark) + "')",ref ClsPub.sExeReturnInfo);

				//更改所有父级节点状态
				oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID,ref ClsPub.sExeReturnInfo);

				 
				// Reached only after both statements succeed, so insert and parent update commit
				// together.
				oCn.Commit();
				return true;
			}
			catch(Exception err)
			{
				oCn.RollBack();
				throw err; 
			}
		}
		#endregion
	
		#region 重写修改
		/// <summary>
		/// Overwrites row sItemID from oModel, runs h_p_Gy_UpdateNumber with the table name and the
		/// new and old codes each suffixed by '.' (new 03 and old 02 become '03.' and '02.'), then
		/// sets the parent's HEndflag to 0; HOldNumber must be the code before the edit.
		/// </summary>
		public override bool  ModifyByID(long sItemID)
		{	
			try
			{
				oCn.BeginTran();
				// Every column is rewritten, so oModel must carry the complete record.
				oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',"
					+ "HName='" + SqlText(oModel.HName) + "',"
					+ "HShortNumber='" + SqlText(oModel.HShortNumber) + "',"
					+ "HHelpCode='" + SqlText(oModel.HHelpCode) + "',"
					+ "HLevel=" + oModel.HLevel.ToString() + ","
					+ "HParentID=" + oModel.HParentID.ToString() + ","
					+ "HEndflag=" + Convert.ToString(oModel.HEndFlag?1:0) + ","
					+ "HStopflag=" + Convert.ToString(oModel.HStopflag?1:0) + ","
					+ "HRemark= '" + SqlText(oModel.HRemark)
					+ "' Where HItemID=" + sItemID
					,ref ClsPub.sExeReturnInfo);
				 //更改下级所有节点
				oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','"  + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'" 
					,ref ClsPub.sExeReturnInfo);
				//更改所有父级节点状态
				oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID,ref ClsPub.sExeReturnInfo);
	 
				oCn.Commit();
				return true;
			}
			catch(Exception err)
			{
				oCn.RollBack();
				throw err; 
			}
		}
		#endregion

		#region 判断是否有父节点
		/// <summary>
		/// Returns true when an active row other than sItemID has code sCode, and copies that row's
		/// HItemID into oModel, replacing the model's own ID.
		/// </summary>
		public override	bool HavParentCode(string sCode,long sItemID)
		{
			try
			{
				DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID,MvarItemKey,ref ClsPub.sExeReturnInfo);
				// With duplicates, only the first row returned is used.
				if(Ds.Tables[0].Rows.Count==0) return false;
				oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
				return true;
			}
			catch(Exception err)
			{
				throw err;
			}
		}
		#endregion
	}

}
