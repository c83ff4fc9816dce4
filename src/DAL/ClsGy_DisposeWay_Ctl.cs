/*
 * Writes and checks rows in the Gy_DisposeWay table through one SQLHelper.ClsCN connection, taking
 * every value from the public oModel, which callers fill before each call. AddNew and ModifyByID
 * each run their statements in one transaction. After writing a row, both set HEndflag to 0 on the
 * row whose HItemID equals oModel.HParentID. ModifyByID also needs HOldNumber set to the number
 * the row had before the edit. HavParentCode looks for another active row with a given number and
 * records that row's id in oModel.
 */
using System;
using System.Data;
using System.Data.SqlClient; 
using Pub_Class;
using Model ;
using DBUtility;

namespace DAL
{
	public class ClsGy_DisposeWay_Ctl:ClsGy_Base_Ctl 
    {
        /// <summary>
        /// The single connection for this object; each transaction in AddNew and ModifyByID begins,
        /// commits or rolls back on it.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public Model.ClsGy_DisposeWay_Model oModel = new ClsGy_DisposeWay_Model();
		/// <summary>
		/// The caller must set this before ModifyByID, which passes it to h_p_Gy_UpdateNumber; if
		/// it is null, an empty string is sent.
		/// </summary>
		public string HOldNumber;
		#region	构造函数
		public ClsGy_DisposeWay_Ctl()
		{
			// Used as the table name in every statement below.
			this.MvarItemKey = "Gy_DisposeWay";
            this.MvarReportTitle = "处理方案";
            oModel = new ClsGy_DisposeWay_Model();            
		}
		#endregion
		#region  AddNew方法  增加新数据
        public override bool AddNew()
        {
			
			try
			{
				oCn.BeginTran();
				// Text values have null turned into an empty string and single quotes doubled, so
				// O'Neil is written as 'O''Neil'. The two flags are written as 1 or 0.
				oCn.RunProc("Insert into " + this.MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" + (oModel.HNumber ?? "").Replace("'", "''") + "','" + (oModel.HName ?? "").Replace("'", "''") + "','" + (oModel.HHelpCode ?? "").Replace("'", "''") + "','" + (oModel.HShortNumber ?? "").Replace("'", "''") + "'," + oModel.HParentID + "," + oModel.HLevel +","+ System.Convert.ToString(oModel.HEndFlag ?1:0) + ","+ System.Convert.ToString(oModel.HStopflag ?1:0) +",'" + (oModel.HRemark ?? "").Replace("'", "''")  + "')", ref  ClsPub.sExeReturnInfo );
                // The parent row gets HEndflag 0 because it now has a child. No row changes when
                // no row has that HItemID.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);                
				oCn.Commit();
				return true;
			}
			catch(System.Exception errZ)
			{
				// A failure in either statement undoes both, and the exception still reaches the
				// caller.
				oCn.RollBack();
				throw(errZ);
			}
			finally
			{}			  
        }
		#endregion
		#region ModifyByID方法  通过ID修改记录
        public override bool ModifyByID(long sItemID)
        {
            
            try
            {
                oCn.BeginTran();
				oCn.RunProc("Update " + this.MvarItemKey + " set  HNumber='" + (oModel.HNumber ?? "").Replace("'", "''") + "',HName='" + (oModel.HName ?? "").Replace("'", "''") + "',HShortNumber='" + (oModel.HShortNumber ?? "").Replace("'", "''") + "',HHelpCode='" + (oModel.HHelpCode ?? "").Replace("'", "''") + "',HLevel=" + oModel.HLevel +",HParentID=" + oModel.HParentID +",HEndflag=" + System.Convert.ToString(oModel.HEndFlag ?1:0) + ",HStopflag=" + System.Convert.ToString(oModel.HStopflag ?1:0) + ",HRemark= '" + (oModel.HRemark ?? "").Replace("'", "''") + "' Where HItemID="+sItemID, ref  ClsPub.sExeReturnInfo );
                // Runs after the row update, in the same transaction, with a dot added to each
                // number: new "01.02" and old "01.03" are passed as '01.02.' and '01.03.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + (oModel.HNumber ?? "").Replace("'", "''") + ".','" + (HOldNumber ?? "").Replace("'", "''") + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);          
				oCn.Commit();
				return true;
			}
			catch(System.Exception errZ)
			{
				oCn.RollBack();
				throw(errZ);
			}
			finally
			{}
        }
		#endregion
				#region HavParentCode方法  判断代码是否存在
        public override bool HavParentCode(string sCode, long sItemID)
        {		
			System.Data.DataSet ds ;
			try
			{
				// Rows with HStopflag set are ignored, and sItemID is excluded so that a row being
				// edited does not match its own number.
				ds = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HStopflag=0 and HNumber='" + (sCode ?? "").Replace("'", "''") + "' and HItemID<>"+ sItemID,this.MvarItemKey,ref  ClsPub.sExeReturnInfo);
				if (ds.Tables[0].Rows.Count == 0)
				{
					return false;
				}
				else
				{
					// Only the first match's id is recorded; this overwrites oModel.HItemID as a
					// side effect.
					oModel.HItemID =Convert.ToInt64(ds.Tables[0].Rows[0]["HItemID"]);
					return true;
				}
			}
			catch(System.Exception errZ)
			{throw(errZ);}
			finally
			{}       
        }
		#endregion
	}
}
