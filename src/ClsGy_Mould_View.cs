/*
 * Reads mould records from the h_v_Gy_Mould view into omodel and adds life and stock figures from
 * two other views. GetInfoByID and GetInfoByNumber fetch rows and pass them to GetInfo, which
 * builds a new omodel from the first row. GetMouldLife and get_StockAndSPInfoByMould fill extra
 * fields on the current omodel without replacing it, so call them after GetInfo; a later GetInfo
 * discards what they set. The constructor sets the view name and the two query texts SQLName and
 * SQLList.
 */
using System;
using System.Data;
using Pub_Class;
using Model;

namespace DAL
{
		public class ClsGy_Mould_View : DBUtility.ClsGy_Base_View 
		{
			public ClsGy_Mould_Model omodel=new ClsGy_Mould_Model();
			private  SQLHelper.ClsCN oCn=new SQLHelper.ClsCN();
			public ClsGy_Mould_View()
			{
                MvarReportTitle = "模具设置";
                MvarItemKey = "h_v_Gy_Mould";
                // Lists id, number and name with display aliases, sorted by HNumber.
                SQLName =  "Select HItemID,HNumber 模具代码,HName 模具名称 from h_v_Gy_Mould  Order by HNumber "; 
				SQLList="Select * from "+MvarItemKey +" ";
			}
			
		 /// <summary>
		 /// Only suppresses finalization; it releases nothing.
		 /// </summary>
		 public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                // The id is placed in quotes, so the database compares HItemID against a string
                // literal.
                DataSet oDataSet = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDataSet.Tables[0].Rows.Count == 0) return false;
                // When several rows match, GetInfo uses only the first.
                return GetInfo(oDataSet);
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet oDataSet = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDataSet.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDataSet);
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
        /// <summary>
        /// Starts from a new model, so fields not copied here, such as the life or stock values, go
        /// back to their defaults. Throws when the first table has no rows, which is why both
        /// callers check the row count first.
        /// </summary>
        public  override bool GetInfo(DataSet DS)
        {			
			try
			{
                omodel = new ClsGy_Mould_Model();
                omodel.HItemID = ClsPub.isLong(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HNumber"]);
                omodel.HhgNumber = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HhgNumber"]);
                omodel.HName = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HName"]);
                omodel.HHelpCode = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HHelpCode"]);
                omodel.HPhaseFlag = ClsPub.isBool(DS.Tables[0].Rows[0]["HPhaseFlag"]);
                omodel.HRemark = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HRemark"]);
                omodel.HBarCode = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBarCode"]);
                omodel.HProcID = ClsPub.isLong(DS.Tables[0].Rows[0]["HProcID"]);
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
			   return true;
			}
			catch(Exception Err)
			{
				throw Err;
			}
		}
		/// <summary>
		/// Looks up the row whose HMaterID equals the mould id and copies its three life columns
		/// into the existing omodel. It returns false and changes nothing when no row matches.
		/// </summary>
		public bool GetMouldLife(Int64 HMouldID)
		{
			try
			{
                DataSet oDataSet = oCn.RunProcReturn("Select * from h_v_Sc_MouldProdCheckStockBillList  Where HMaterID=" + HMouldID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
				if (oDataSet.Tables[0].Rows.Count==0) return false;
				omodel.HDesignLife = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["设计寿命"]);
				omodel.HUseLife = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["使用寿命"]);
				omodel.HLeaveLife= ClsPub.isLong(oDataSet.Tables[0].Rows[0]["剩余寿命"]);   
				return true;
			}
			catch(Exception Err)
			{
				throw Err;
			}
		}	
        /// <summary>
        /// Succeeds only if a stock row for the mould shows a current quantity of at least HQty.
        /// E.g. with HQty 5, a row holding 3 is skipped. The first qualifying row's warehouse and
        /// HSPID ids are stored on omodel.
        /// </summary>
        public bool get_StockAndSPInfoByMould(Int64 sHMould,	double HQty)
		{
			try
			{	
                DataSet oDataSet = oCn.RunProcReturn("select * from h_v_KF_ICInventoryList_Mould where hmaterid=" + sHMould.ToString() + " and 即时库存>=" + HQty.ToString(), "xt_xtgnb", ref ClsPub.sExeReturnInfo);
				// A null DataSet is checked before its tables are read, so either case returns
				// false.
				if(oDataSet == null || oDataSet.Tables[0].Rows.Count==0)
				{
					return false;
				}
				omodel.HWHID=ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HWHID"]);
				omodel.HSPID=ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HSPID"]);
				return true;
			}
			catch(Exception Err)
			{	
				throw Err;
			}
		}
	}
}
