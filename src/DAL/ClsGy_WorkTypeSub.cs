/*
 * Stores and reads the Gy_WorkTypeSub links, where one HItemID key groups many pairs of
 * HWorkTypeID and HWorkCenterID held in DetailColl. AddBill and ModifyBill write DetailColl inside
 * a transaction on the inherited oCn. ShowBill refills DetailColl from the table, and DeleteBill
 * removes every row for a key. GetNextProcessPlan reads h_v_Sc_ProcessPlanList instead, putting
 * the next step's process ID into omodel and its work type and center into DetailColl. Callers
 * fill DetailColl before saving and read it after loading.
 */
using System;
using System.Data;
using Model;
using DBUtility;//Please add references
using SQLHelper;
using Pub_Class;
using System.Collections.Generic;
using System.Xml.Serialization;
namespace DAL
{
	/// <summary>
	/// 数据访问类:Gy_WorkTypeSub
	/// </summary>
	public class ClsGy_WorkTypeSub:ClsXt_BaseBill
	{
        /// <summary>
        /// Receives the bill key in HInterID and, from GetNextProcessPlan, the process ID in
        /// HInProcID.
        /// </summary>
        public ClsSc_ProcProdMoveBillMain omodel = new ClsSc_ProcProdMoveBillMain();
		
        /// <summary>
        /// Detail pairs shared by every method: filled by the caller before AddBill or ModifyBill,
        /// and cleared and refilled by ShowBill and GetNextProcessPlan.
        /// </summary>
        public List<Model.ClsGy_WorkTypeSub> DetailColl =new List<Model.ClsGy_WorkTypeSub>();

		public ClsGy_WorkTypeSub()
		{
			MvarItemKeySub="Gy_WorkTypeSub";
			MvarItemKeySub2="";
			MvarItemKeySub3="";
			MvarItemKeySub4="";
			MvarItemKey="Sc_ProcProdMoveBillMain";
			MvarReportTitle="产线中心关联表";
			this.BillType ="0";
		}
		~ClsGy_WorkTypeSub()
		{
			DetailColl = null;
		}
        #region IClsInf_Bill 成员
        public override bool ModifyBill(Int64 lngBillKey,ref string sReturn)
        {
            try
            {
                this.oCn.BeginTran();

                // Removes every existing row for the key first, so the saved set equals DetailColl
                // exactly; an empty DetailColl leaves no rows for the key.
                this.oCn.RunProc("delete from  Gy_WorkTypeSub where Hitemid=" + lngBillKey);

                this.omodel .HInterID = lngBillKey;
                // IDENTITY_INSERT must be on for the inserts below to supply HItemID explicitly,
                // which is how all detail rows share the same key; it is turned off again before
                // the commit.
                oCn.RunProc("set identity_insert Gy_WorkTypeSub on");
                foreach (Model.ClsGy_WorkTypeSub omodelDetail in this.DetailColl)
                {
                    oCn.RunProc("Insert into Gy_WorkTypeSub  (HItemID,HWorkTypeID,HWorkCenterID) values(" + lngBillKey.ToString() + "," + omodelDetail.HWorkTypeID.ToString() + "," + omodelDetail.HWorkCenterID.ToString() + ") ");
                }
                oCn.RunProc("set identity_insert Gy_WorkTypeSub off");

                // The message is set before Commit; if Commit throws, the catch overwrites it with
                // the error text.
                sReturn ="修改成功！";
                this.oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                this.oCn.RollBack();
                throw (e);

            }
        }
        public override bool AddBill(ref string sReturn)
		{
			try
			{
                this.oCn.BeginTran();
                foreach (Model.ClsGy_WorkTypeSub omodelDetail in this.DetailColl)
                {
                    // HItemID is left out, so the database assigns it to each inserted row; with
                    // an empty DetailColl the transaction commits without changes.
                    oCn.RunProc("Insert into Gy_WorkTypeSub  (HWorkTypeID,HWorkCenterID) values(" + omodelDetail.HWorkTypeID.ToString() + "," + omodelDetail.HWorkCenterID.ToString() + ") ");
                }
                sReturn = "新增成功！";
                this.oCn.Commit();
                return true;
			}
			catch(Exception e)
			{
                sReturn = e.Message;
                this.oCn.RollBack();
				throw(e);
				
			}
		}

		public override bool ShowBill(Int64 lngBillKey,ref string sReturn)
		{
			try
			{
                this.omodel.HInterID = lngBillKey;
				DataSet ds ;
                // Runs outside any transaction and returns true even when no row matches, which
                // leaves DetailColl empty.
                ds = this.oCn.RunProcReturn ("Select * from Gy_WorkTypeSub Where HItemID=" + lngBillKey, "Gy_WorkTypeSub" );
                this.DetailColl.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    Model.ClsGy_WorkTypeSub omodelDetail = new Model.ClsGy_WorkTypeSub ();
                    omodelDetail.HWorkTypeID = ClsPub.isLong(ds.Tables[0].Rows[i]["HWorkTypeID"]);
                    omodelDetail.HWorkCenterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HWorkCenterID"]);
                    this.DetailColl.Add(omodelDetail);
                }
				sReturn ="显示成功！";
                return true;
			}
			catch(Exception e)
			{
                sReturn = e.Message;
				throw(e);
			}
		}

	
		public override bool DeleteBill(Int64 lngBillKey,ref string sReturn)
		{
            try
			{
                this.oCn.BeginTran();
                // Deletes all rows for the key; zero matching rows still commits and reports
                // success.
                this.oCn.RunProc("delete from  Gy_WorkTypeSub where Hitemid=" + lngBillKey);
                sReturn ="删除成功！";
                this.oCn.Commit();
                return true;
				
			}
            catch (Exception e)
            {
                sReturn = e.Message;
                this.oCn.RollBack();
                throw (e);

            }
		}

        public bool GetNextProcessPlan(Int64 HMainID, Int64 HSubID,ref string sReturn)
        {
            // Picks the row with the smallest hsubid above HSubID. For hsubid values 10, 20 and 30
            // with HSubID 10, it returns the row with 20. No try block here, so query errors reach
            // the caller without setting sReturn.
            DataSet ds = this.oCn.RunProcReturn("Select top 1 * from h_v_Sc_ProcessPlanList where hmainid=" + HMainID + " and hsubid>" + HSubID + " order by hsubid ", "h_v_Sc_ProcessPlanList");
            if (ds.Tables[0].Rows.Count == 0)
            {
                // sReturn is set only on this path; the success path leaves it unchanged.
                sReturn = ("单据未找到！");
                return false;
            }
            else
            {
                // Read from the single row that top 1 allows.
                this.omodel.HInProcID = ClsPub.isLong(ds.Tables[0].Rows[0]["hprocid"]);
                this.DetailColl.Clear();
                // The loop runs at most once because of top 1, so DetailColl ends up with one
                // pair.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {

                    Model.ClsGy_WorkTypeSub omodelDetail = new Model.ClsGy_WorkTypeSub();
                    omodelDetail.HWorkTypeID = ClsPub.isLong(ds.Tables[0].Rows[i]["HWorkTypeID"]);
                    omodelDetail.HWorkCenterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HWorkCenterID"]);
                    this.DetailColl.Add(omodelDetail);
                }

                return true;
            }
        }

		#endregion
	}

}
