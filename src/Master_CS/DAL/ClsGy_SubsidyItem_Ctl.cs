/*
 * Writes Gy_SubsidyItem records from oModel to the database and checks numbers for duplicates.
 * AddNew inserts a row and ModifyByID updates one by id; both run inside a transaction on oCn and
 * then clear the end flag of the row named by oModel.HParentID, because that row now has a child.
 * ModifyByID also needs HOldNumber set to the number before the edit and passes both numbers to
 * h_p_Gy_UpdateNumber. HavParentCode looks for another active row with a given number. Every text
 * value passes through SqlStr before it goes into SQL.
 */
using System;
using System.Data;
using Pub_Class;
using Model;

namespace DAL
{
	public class ClsGy_SubsidyItem_Ctl:DBUtility.ClsGy_Base_Ctl
	{
		public ClsGy_SubsidyItem_Model oModel=new ClsGy_SubsidyItem_Model();
		private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
		/// <summary>
		/// Must hold the record's number from before the edit; ModifyByID passes it to the stored
		/// procedure, and if left null only the trailing dot is sent.
		/// </summary>
		public string HOldNumber=null;
		public ClsGy_SubsidyItem_Ctl()
		{
			MvarItemKey="Gy_SubsidyItem";
			MvarReportTitle="补贴设置";

			oModel=new ClsGy_SubsidyItem_Model();			
		}
		/// <summary>
		/// Doubles each single quote so a value stays within its quoted literal, e.g. A'B becomes
		/// A''B; null is returned as null and concatenates as empty.
		/// </summary>
		private static string SqlStr(string sValue)
		{
			return sValue==null?null:sValue.Replace("'","''");
		}
		public override bool AddNew()
		{			
			try
			{
				oCn.BeginTran();
				// Booleans are written as 1 or 0; HItemID is not in the column list, so this
				// insert does not set it.
				oCn.RunProc("Insert into "+MvarItemKey+"  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)"+
				" "+" Values('"+SqlStr(oModel.HNumber)+"',"+
				"'"+SqlStr(oModel.HName)+"','"+SqlStr(oModel.HHelpCode)+"','"+SqlStr(oModel.HShortNumber)+"',"+
				""+oModel.HParentID+","+oModel.HLevel+","+Convert.ToInt32(oModel.HEndFlag?1:0)+","+Convert.ToInt32(oModel.HStopflag?1:0)+",'"+SqlStr(oModel.HRemark)+"')",ref ClsPub.sExeReturnInfo);

				// The new row's parent stops being an end node; with HParentID 0 the update
				// touches only a row whose HItemID is 0, if one exists.
				oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID+"",ref ClsPub.sExeReturnInfo );
				oCn.Commit();
				return true;
			}
			catch (Exception ErrorExpr)
			{
				// Rolling back undoes the insert and the parent update together before the
				// exception is passed on.
				oCn.RollBack();
				throw ErrorExpr;
			}

		}
		public override bool ModifyByID(long sItemID)
		{
			try
			{
				oCn.BeginTran();
				oCn.RunProc("Update "+MvarItemKey+" set "+
					" HNumber='"+SqlStr(oModel.HNumber)+"',HName='"+SqlStr(oModel.HName)+
					"',HShortNumber='"+SqlStr(oModel.HShortNumber)+"',HHelpCode='"+SqlStr(oModel.HHelpCode)+
					"',HLevel="+oModel.HLevel+",HParentID="+oModel.HParentID+",HEndflag="+Convert.ToInt32(oModel.HEndFlag?1:0)+",HStopflag="+Convert.ToInt32(oModel.HStopflag?1:0)+",HRemark= '"+SqlStr(oModel.HRemark)+"'"+
					" Where HItemID="+sItemID+"",ref ClsPub.sExeReturnInfo);
				// A dot is appended to both numbers, e.g. new 01 and old 02 are sent as '01.' and
				// '02.'.
				oCn.RunProc("exec h_p_Gy_UpdateNumber '"+MvarItemKey+"','"+SqlStr(oModel.HNumber)+".','"+SqlStr(HOldNumber)+".'" ,ref  ClsPub.sExeReturnInfo);
				
				oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID+"",ref ClsPub.sExeReturnInfo );
				oCn.Commit();
				return true;
			}
			catch (Exception ErrorExpr)
			{
				oCn.RollBack();
				throw ErrorExpr;
			}
	
		}
		public override bool HavParentCode(string sCode,long sItemID)
		{
		
			try
			{
				DataSet DsInfo ;
				// Only active rows count, and the row with sItemID is excluded so a record never
				// matches its own number.
				DsInfo=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HStopflag=0 and HNumber='"+SqlStr(sCode)+"' and HItemID<>"+sItemID+"",MvarItemKey ,ref ClsPub.sExeReturnInfo);
				if (DsInfo.Tables[0].Rows.Count==0) return false;
				// On a match the found row's id replaces oModel.HItemID, which the caller can read
				// after a true result.
				oModel.HItemID=Convert.ToInt64(DsInfo.Tables[0].Rows[0]["HItemID"]);
				return true;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
	}
}
