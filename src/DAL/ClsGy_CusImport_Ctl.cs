/*
 * Writes customer-importance rows to the Gy_CusImport table, whose rows form a tree through
 * HParentID, HLevel and HEndFlag. Callers fill oModel, and also HOldNumber before a modify. AddNew
 * and ModifyByID then concatenate these values into SQL and run the statements on oCn in one
 * transaction. The transaction commits at the end; if a statement throws, it is rolled back and
 * the exception rethrown. HavParentCode checks whether another active row already has a given
 * code.
 */
using System;
using DBUtility;
using Model;
using SQLHelper;
using System.Data;
using Pub_Class;
namespace DAL
{
	public class ClsGy_CusImport_Ctl : ClsGy_Base_Ctl
	{
		ClsCN oCn=new ClsCN();
		/// <summary>
		/// Holds the values that AddNew and ModifyByID write; HavParentCode also stores a found ID
		/// in it.
		/// </summary>
		public Model.ClsGy_CusImport_Model oModel=new ClsGy_CusImport_Model();
		///<summary>
		///构造
		///</summary>
		public ClsGy_CusImport_Ctl()
		{
			MvarItemKey="Gy_CusImport";
			MvarReportTitle="客户重要性设置";
			oModel=new Model.ClsGy_CusImport_Model();
		}
		/// <summary>
		/// Code before editing. Set it before ModifyByID, which passes it with a trailing dot as
		/// the old prefix to h_p_Gy_UpdateNumber.
		/// </summary>
		public string HOldNumber;
		/// <summary>
		/// A null value becomes an empty string; each single quote is doubled so the value cannot
		/// end its SQL literal early.
		/// </summary>
		private static string SqlStr(string sValue)
		{
			return sValue==null?"":sValue.Replace("'","''");
		}
		//Function：增加新数据
		//Input：
		//Return：True
		public override bool AddNew()
		{
			try
			{
				oCn.BeginTran();
				// Unlike the insert it matches, this one sets no HMakeTime. Booleans become 1 or
				// 0.
				oCn.RunProc("Insert into "+MvarItemKey +"  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('"+SqlStr(oModel.HNumber)+"','"+SqlStr(oModel.HName)+
"','"+SqlStr(oModel.HHelpCode)+"','"+SqlStr(oModel.HShortNumber)+"',"+oModel.HParentID.ToString()+","+oModel.HLevel.ToString()+","+Convert.ToString((oModel.HEndFlag)?1:0)+","+Convert.ToString((oModel.HStopflag)?1:0)+",'"+SqlStr(oModel.HRemark)+
"')",ref ClsPub.sExeReturnInfo);
				//修改父节点标记,有子节点的项不能为终端项
				oCn.RunProc("Update "+ this.MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID,ref ClsPub.sExeReturnInfo);

				oCn.Commit();
				return true;
			}
			catch (Exception h)
			{
				oCn.RollBack();
				throw h;
			}
		}
		//Function：更改数据
		//Input：客户重要性ID
		//Return：True
		public override bool ModifyByID(Int64 sItemID)
		{
			try
			{
				//新数据
				oCn.BeginTran();
				// The row update, the child-code procedure and the parent HEndflag reset all run
				// in one transaction, so they commit or roll back together.
				oCn.RunProc("Update "+MvarItemKey+" set  HNumber='"+SqlStr(oModel.HNumber)+"',HName='"+SqlStr(oModel.HName)+"',HShortNumber='"+
					SqlStr(oModel.HShortNumber)+"',HHelpCode='"+SqlStr(oModel.HHelpCode)+"',HLevel="+oModel.HLevel.ToString()+",HParentID="+oModel.HParentID.ToString()+",HEndflag="+Convert.ToString((oModel.HEndFlag)?1:0)+",HStopflag="+Convert.ToString((oModel.HStopflag)?1:0)+",HRemark= '"+SqlStr(oModel.HRemark)+"' Where HItemID="+sItemID,ref ClsPub.sExeReturnInfo);
				//更新所有子项的代码
				oCn.RunProc("exec h_p_Gy_UpdateNumber '"+MvarItemKey+"','"+SqlStr(oModel.HNumber)+".','"+SqlStr(HOldNumber)+".'",ref ClsPub.sExeReturnInfo);

				//修改父节点标记,有子节点的项不能为终端项
				oCn.RunProc("Update "+ this.MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID,ref ClsPub.sExeReturnInfo);

				oCn.Commit();
				return true;
			}
			catch (Exception h)
			{
				oCn.RollBack();
				throw h;
			}
		}
		public override bool HavParentCode(string sCode,Int64 sItemID)
		{
			try
			{
				// Stopped rows and the row sItemID are left out, so editing a row while keeping
				// its code finds no clash.
				DataSet DS=oCn.RunProcReturn("Select * from "+ MvarItemKey +" Where HStopflag=0 and HNumber='"+SqlStr(sCode)+"'"+" and HItemID<>"+sItemID,MvarItemKey,ref ClsPub.sExeReturnInfo);
				if (DS.Tables[0].Rows.Count==0)return false;
				// Returns true and records the clashing row's HItemID in oModel.
				oModel.HItemID=Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
				return true;
			}
			catch(Exception h)
			{
				throw h;
			}	
		}
	}
}
