/*
 * Keeps cost-item allocation lines in Gy_CostItemAverageType and treats all rows that share one
 * HItemID as one bill, with the lines held in memory in DetailColl. ShowBill loads the rows for a
 * key into DetailColl. ModifyBill replaces them by deleting every row for the key and inserting
 * DetailColl again under that same key. AddBill inserts DetailColl without a key, and DeleteBill
 * removes the rows for a key. The writes each run in a transaction on the inherited oCn, and every
 * method puts a status message or the exception text in sReturn.
 */
using System;
using System.Data;
using Pub_Class;
using DBUtility;
using Model;
namespace DAL
{
	/// <summary>
	/// 分摊标准
	/// </summary>
	public class ClsGy_CostItemAverageType:ClsXt_BaseBill
	{		
		#region 构造函数		
		public ClsGy_CostItemAverageType()
		{
			this.MvarItemKeySub = "Gy_CostItemAverageType";
			this.MvarItemKeySub2 = "";
			this.MvarItemKeySub3 = "";
			this.MvarItemKeySub4 = "";
			this.MvarItemKey = "Gy_CostItemAverageType";
			this.MvarReportTitle = "成本项目分配标准";
			this.BillType ="0";
		}
		#endregion
		#region 析构函数
		~ClsGy_CostItemAverageType()
		{
			// The finalizer only drops the list reference.
			DetailColl=null;
		}
		#endregion
		#region 公共变量
		public DBUtility.ClsXt_BaseBillMain omodel = new DBUtility.ClsXt_BaseBillMain();
		/// <summary>
		/// Callers fill this before AddBill or ModifyBill; ShowBill clears it and fills it again.
		/// </summary>
		public  System.Collections.Generic.List<Model.ClsGy_CostItemAverageType_Model> DetailColl = new System.Collections.Generic.List<Model.ClsGy_CostItemAverageType_Model>();
		#endregion
		#region ModifyBill方法  修改
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {			
			try
			{
				oCn.BeginTran();
                // Deleting first means lines taken out of DetailColl do not remain after the save.
                oCn.RunProc("delete from  Gy_CostItemAverageType where Hitemid=" + lngBillKey );
				this.omodel.HInterID=lngBillKey;
				// HItemID is an identity column, so explicit values are only accepted while
				// identity_insert is on; it is turned off again after the loop.
				oCn.RunProc("set identity_insert Gy_CostItemAverageType on");
				foreach (Model.ClsGy_CostItemAverageType_Model obj in DetailColl) 
				{
                    // Every line gets the same HItemID, so a bill with three lines becomes three
                    // rows keyed by lngBillKey. An empty DetailColl leaves no rows for the key.
                    oCn.RunProc("Insert into Gy_CostItemAverageType  (HItemID,HCostItemID,HAverageTypeID,HWIPFlag,HProcName) values(" + lngBillKey + "," + obj.HCostItemID + "," + obj.HAverageTypeID + ",'" + (obj.HWIPFlag ?? "").Replace("'", "''") + "','" + (obj.HProcName ?? "").Replace("'", "''") + "') ");
				}
				oCn.RunProc("set identity_insert Gy_CostItemAverageType off");
				sReturn = "修改成功！";
				oCn.Commit();
				return true;
			}
			catch (System.Exception errZ)
			{
				sReturn=errZ.Message;
				oCn.RollBack();
				throw (errZ);
			}
			finally
			{}
        }
		#endregion
		#region AddBill方法  增加
        public override bool AddBill(ref string sReturn)
        {
			try
			{
				oCn.BeginTran();
                foreach (Model.ClsGy_CostItemAverageType_Model obj in DetailColl)
				{
                    // No HItemID is given, so the identity column gives each inserted row its own
                    // id.
                    oCn.RunProc("Insert into Gy_CostItemAverageType  (HCostItemID,HAverageTypeID,HWIPFlag,HProcName) values(" + obj.HCostItemID + "," + obj.HAverageTypeID + ",'" + (obj.HWIPFlag ?? "").Replace("'", "''") + "','" + (obj.HProcName ?? "").Replace("'", "''") + "') ");
				}
				sReturn = "新增成功！";
				oCn.Commit();
				return true;
			}
			catch (System.Exception errZ)
			{ 
				sReturn=errZ.Message;
				oCn.RollBack();
				throw (errZ);
			}
			finally
			{}
        }
		#endregion
		#region ShowBill方法  显示
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            System.Data.DataSet ds;
			try
			{
				omodel.HInterID=lngBillKey;
                ds = oCn.RunProcReturn("Select * from Gy_CostItemAverageType Where HItemID=" + lngBillKey, "Gy_CostItemAverageType");
                // Clearing first keeps lines from an earlier bill out of the list. When the key
                // has no rows, the list stays empty and the method still returns true.
                DetailColl.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ClsGy_CostItemAverageType_Model obj = new ClsGy_CostItemAverageType_Model();
                    obj.HCostItemID = ClsPub.isLong(ds.Tables[0].Rows[i]["HCostItemID"]);
                    obj.HAverageTypeID = ClsPub.isLong(ds.Tables[0].Rows[i]["HAverageTypeID"]);
                    obj.HWIPFlag = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HWIPFlag"]);
                    obj.HProcName = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HProcName"]);
                    DetailColl.Add(obj);
                }
                sReturn = "显示成功！";
				return true;
			}
			catch (System.Exception errZ)
			{
				sReturn=errZ.Message;
				// No transaction was started here, so there is nothing to roll back.
				throw (errZ);
			}
			finally
			{}
        }
		#endregion

		#region DeleteBill方法  删除
        public override bool DeleteBill(long lngBillKey, ref string sReturn)
        {			
			try
			{
				oCn.BeginTran();
                // Every row that shares the key is removed in one statement.
                oCn.RunProc("delete from  Gy_CostItemAverageType where Hitemid=" + lngBillKey);
                sReturn = "删除成功！";
                oCn.Commit();
                return true;
			}
			catch (System.Exception errZ)
			{
				sReturn=errZ.Message;
				oCn.RollBack();
				throw (errZ);
			}
			finally
			{}
        }
		#endregion
		
	}
}
