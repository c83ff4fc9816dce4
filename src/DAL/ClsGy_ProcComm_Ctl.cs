/*
 * Writes records of the tree-shaped Gy_ProcComm table from the fields of oModel, which callers
 * fill before they call. AddNew inserts a row and ModifyByID rewrites one. Each runs its
 * statements in a transaction on oCn, commits when they succeed, and rolls back before rethrowing
 * when they fail. After writing, both set HEndflag to 0 on the row named by HParentID, so that row
 * is marked as having a child. HavParentCode looks for an active row with a given number and a
 * different ID.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using SQLHelper;


namespace DAL
{
    public class ClsGy_ProcComm_Ctl : DBUtility.ClsGy_Base_Ctl
	{
		/// <summary>
		/// Must hold the record's number as it was before the edit, because ModifyByID sends it to
		/// h_p_Gy_UpdateNumber as the old number.
		/// </summary>
		public string HOldNumber;
		SQLHelper.ClsCN oCn = new SQLHelper.ClsCN ();
		public Model.ClsGy_ProcComm_Model  oModel = new Model.ClsGy_ProcComm_Model();

		public ClsGy_ProcComm_Ctl()
		{
            MvarItemKey = "Gy_ProcComm";
            MvarReportTitle = "委外工序设置";
            this.oModel = new Model.ClsGy_ProcComm_Model();
		}

		public override bool  AddNew ()
		{
			try 
			{
			  oCn.BeginTran ();
			  // HItemID is not in the column list, so the database supplies it. Flags are written
			  // as 1 or 0, numbers go in unquoted, and text fields map null to empty with quotes
			  // doubled.
			  oCn.RunProc ("Insert into "+MvarItemKey+"  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HSNo)  Values('" + (oModel.HNumber ?? "").Replace("'", "''") +"','" + (oModel.HName ?? "").Replace("'", "''") +"','"+ (oModel.HHelpCode ?? "").Replace("'", "''") + "','"+ (oModel.HShortNumber ?? "").Replace("'", "''") + "',"+ oModel.HParentID.ToString()  +"," + oModel.HLevel.ToString()  +"," + Convert.ToString(oModel.HEndFlag ?1:0 ) +","+ Convert.ToString(oModel.HStopflag ?1:0)+",'" +(oModel.HRemark ?? "").Replace("'", "''") + "',"+ oModel.HSNo.ToString () +")",ref ClsPub.sExeReturnInfo);          
			  // This runs inside the same transaction as the insert, so if it fails the new row is
			  // rolled back too. When HParentID is 0, it touches only a row whose HItemID is 0, if
			  // one exists.
			  oCn.RunProc ("Update " +MvarItemKey +" set HEndflag=0 where HItemID="+  oModel.HParentID ,ref ClsPub.sExeReturnInfo);
			  oCn.Commit (); 
              return true;
			}
			catch (Exception ers)
			{
				oCn.RollBack ();
                throw ers;
			}
		}
	
	
		public override bool  ModifyByID (long sItemID )
		{
			try 
			{
			  oCn.BeginTran ();
			  oCn.RunProc ("Update " + MvarItemKey + " set " + 
				    " HNumber='" +  (oModel.HNumber ?? "").Replace("'", "''") +"',HName='"+  (oModel.HName ?? "").Replace("'", "''")+"',HShortNumber='"+ (oModel.HShortNumber ?? "").Replace("'", "''") + "',HHelpCode='"+ (oModel.HHelpCode ?? "").Replace("'", "''") + "',HLevel="+  oModel.HLevel.ToString () +",HParentID="+ oModel.HParentID.ToString()+",HSNo="+ oModel.HSNo.ToString ()+",HEndflag="+ Convert.ToString(oModel.HEndFlag?1:0 ) +",HStopflag="+ Convert.ToString(oModel.HStopflag?1:0)+",HRemark= '"+  (oModel.HRemark ?? "").Replace("'", "''") + "' Where HItemID=" +sItemID ,ref ClsPub.sExeReturnInfo);  
			  // A period is appended to both numbers, so a new number 01 and an old number 02 are
			  // sent as '01.' and '02.'.
			  oCn.RunProc ("exec h_p_Gy_UpdateNumber '"+MvarItemKey +"','"+  (oModel.HNumber ?? "").Replace("'", "''") +".','"+ (HOldNumber ?? "").Replace("'", "''") + "."+"'",ref ClsPub.sExeReturnInfo); 
			  oCn.RunProc ("Update " +MvarItemKey +" set HEndflag=0 where HItemID="+  oModel.HParentID,ref ClsPub.sExeReturnInfo);
			  oCn.Commit (); 
              return true;
			}
			catch (Exception ers)
			{
				oCn.RollBack ();
                throw ers;
			}
		}

		/// <summary>
		/// Returns true on a match and writes the matching row's ID into oModel.HItemID. A caller
		/// must reload that field before saving through oModel.
		/// </summary>
		public override bool HavParentCode (string sCode,long sItemID){			
			try 
			{
				// Excluding sItemID keeps the record being edited from matching its own number.
				DataSet Ds= oCn.RunProcReturn ("Select * from "+MvarItemKey +" Where HStopflag=0 and HNumber='" +  (sCode ?? "").Replace("'", "''") 
					+"' and HItemID<>" + sItemID  ,MvarItemKey, ref ClsPub.sExeReturnInfo);   
				if  (Ds.Tables[0].Rows.Count==0) return false;
				oModel.HItemID  =Convert.ToInt64 (Ds.Tables[0].Rows [0]["HItemID"]);
				return true;
			}
			catch (Exception erqq )
			{
				throw erqq;
			}
		}

	}
}
