/*
 * Writes bank records to a tree-shaped table, taking every value from the public oModel that
 * callers fill beforehand. AddNew and ModifyByID run their statements in one transaction on oCn
 * and then mark the parent row as non-leaf. HavParentCode checks whether another row with
 * HStopflag=0 already uses the same number.
 */
using System;
using System.Data;
using System.Windows.Forms;
namespace DAL
{
	public class ClsGy_Bank_Ctl:DBUtility.ClsGy_Base_Ctl
	{
		private SQLHelper.ClsCN oCn= new SQLHelper.ClsCN();
		public Model.ClsGy_Bank_Model oModel=new Model.ClsGy_Bank_Model();
		/// <summary>
		/// This holds the number before editing, and ModifyByID passes it to h_p_Gy_UpdateNumber,
		/// so set it before that call.
		/// </summary>
		public string HOldNumber;
		public ClsGy_Bank_Ctl()
		{
			MvarItemKey="Gy_Bank";
			MvarReportTitle="银行设置";
			oModel=new Model.ClsGy_Bank_Model();
		}
		/// <summary>
		/// Doubles single quotes so a value stays inside its SQL literal, e.g. O'Brien becomes
		/// O''Brien; null is returned as is and concatenates as empty text.
		/// </summary>
		private static string SqlText(string sValue)
		{
			return sValue==null?sValue:sValue.Replace("'","''");
		}
		/// <summary>
		/// 新增
		/// </summary>
		public override bool AddNew()
		{
			try
			{
				oCn.BeginTran();
				oCn.RunProc("Insert into "+MvarItemKey+"  (HNumber,HName,HHelpCode,HShortNumber,HParentID,"+
					"HLevel,HEndFlag,HStopflag,HRemark,HBankNo,HBankNoName)  Values('"+SqlText(oModel.HNumber)+"',"+
					"'"+SqlText(oModel.HName)+"','"+SqlText(oModel.HHelpCode)+"','"+SqlText(oModel.HShortNumber)+"',"+oModel.HParentID+","+
					+oModel.HLevel+","+Convert.ToString((oModel.HEndFlag)?1:0)+","+Convert.ToString((oModel.HStopflag)?1:0)+",'"+SqlText(oModel.HRemark)+"','"+SqlText(oModel.HBankNo)+"','"+SqlText(oModel.HBankNoName)+"')",ref Pub_Class.ClsPub.sExeReturnInfo);
				// Clears the parent's HEndflag in the same transaction, so if this fails the
				// insert is undone too.
				oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID,ref Pub_Class.ClsPub.sExeReturnInfo);
				oCn.Commit();
				return true;
			}
			catch(Exception e)
			{
				// Failures roll back and rethrow, so this method never returns false.
				oCn.RollBack();
				throw(e);
			}
		}
		/// <summary>
		/// 根据ID修改
		/// </summary>
		/// <param name="sItemID">项目ID</param>
		public override bool ModifyByID(long sItemID)
		{
			try
			{
				oCn.BeginTran();
				oCn.RunProc("Update "+MvarItemKey+" set  HNumber='"+SqlText(oModel.HNumber)+"',HName='"+SqlText(oModel.HName)+"',"+
					"HShortNumber='"+SqlText(oModel.HShortNumber)+"',HHelpCode='"+SqlText(oModel.HHelpCode)+"',HLevel="+oModel.HLevel+","+
					"HParentID="+oModel.HParentID+",HEndflag="+Convert.ToString((oModel.HEndFlag)?1:0)+","+
					"HStopflag="+Convert.ToString((oModel.HStopflag)?1:0)+",HBankNo='"+SqlText(oModel.HBankNo)+"',HBankNoName='"+SqlText(oModel.HBankNoName)+"',HRemark= '"+SqlText(oModel.HRemark)+"' Where HItemID="+sItemID,ref Pub_Class.ClsPub.sExeReturnInfo);
				// Passes the table name plus the new and old numbers, each with a dot appended.
				oCn.RunProc("exec h_p_Gy_UpdateNumber '"+MvarItemKey+"','"+SqlText(oModel.HNumber)+".','"+SqlText(HOldNumber)+".'",ref Pub_Class.ClsPub.sExeReturnInfo);
				oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID,ref Pub_Class.ClsPub.sExeReturnInfo);
				oCn.Commit();
				return true;
			}
			catch(Exception e)
			{
				oCn.RollBack();
				throw(e);
			}
		}
		/// <summary>
		/// 判断编码是否重复
		/// </summary>
		/// <param name="sCode">编码</param>
		/// <param name="sItemID">ID</param>
		public override bool HavParentCode(string sCode,long sItemID)
		{
			try
			{
				// Only rows with HStopflag=0 count, and the row with sItemID itself is excluded.
				DataSet dSet=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HStopflag=0 and HNumber='"+SqlText(sCode)+"' and HItemID<>"+sItemID ,MvarItemKey,ref Pub_Class.ClsPub.sExeReturnInfo);
				if(dSet.Tables[0].Rows.Count==0)
					return false;
				else
				{
					// As a side effect, oModel.HItemID is overwritten with the first duplicate's
					// ID.
					oModel.HItemID=Convert.ToInt64(dSet.Tables[0].Rows[0]["HItemID"]);
					return true;
				}
			}
			catch(Exception e)
			{
				throw(e);
			}
		}
	}
}
