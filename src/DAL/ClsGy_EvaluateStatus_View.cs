/* ***************************************************************************************
 *
 * 评价情况设置视图类
 *
 * ***********************************************************************************/

using System;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using Model;
using DBUtility;
using Pub_Class;

namespace DAL
{

        /// <summary>
        /// 评价情况设置视图类
        /// </summary>
	public class ClsGy_EvaluateStatus_View : DBUtility.ClsGy_Base_View
	{
          /// <summary>
          /// omodel is recreated on each GetInfo call, so it holds only the latest loaded record.
          /// </summary>
          public Model.ClsGy_EvaluateStatus_Model omodel=new Model.ClsGy_EvaluateStatus_Model();
          /// <summary>
          /// Both lookups go through this one connection helper.
          /// </summary>
          SQLHelper.ClsCN oCn=new SQLHelper.ClsCN();
		public ClsGy_EvaluateStatus_View()
		{
                MvarReportTitle="评价情况设置";
				MvarItemKey="Gy_EvaluateStatus";
                // The display query lists only rows with HStopflag=0 and captions the code and
                // name columns in Chinese.
                SQLName="Select HItemID,HNumber 评价情况代码,HName 评价情况 from Gy_EvaluateStatus where HStopflag=0 Order by HItemID ";
		}

		public void Dispose()
		{	
			// This only suppresses finalization.
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// The id is compared as a quoted literal against the table named by MvarItemKey. When
		/// nothing matches, the method returns false and leaves omodel unchanged.
		/// </summary>
		public  override bool GetInfoByID( long sItemID)
		{
			DataSet oDsByID;
			try
			{
				oDsByID=oCn.RunProcReturn("Select * from "+ MvarItemKey +" Where HItemID='" + sItemID+ "'",MvarItemKey,ref ClsPub.sExeReturnInfo);
			    if (oDsByID.Tables[0].Rows.Count==0) return false;   
				return GetInfo(oDsByID);  
			}
			catch(Exception err)
			{
				throw err;
			}
		}

		public override  bool GetInfoByNumber(string sNumber)
		{
            DataSet oDsByID;
            try
            {
                // Null becomes an empty string and quotes are doubled. Stopped rows are included,
                // and only the first match is mapped.
                oDsByID = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDsByID.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDsByID);
            }
            catch (Exception err)
            {
                throw err;
            }
		}

		/// <summary>
		/// GetInfo reads row 0 of table 0, so the DataSet needs at least one row. This mapping has
		/// no department or group fields.
		/// </summary>
		public   override bool GetInfo(DataSet Ds)
		{
            try
            {
            omodel=new Model.ClsGy_EvaluateStatus_Model();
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
			// Any missing column throws before this point, and the exception is rethrown to the
			// caller.
			return true;

            }
            catch (Exception err)
            {
                throw err;
            }
		}
	}
}
