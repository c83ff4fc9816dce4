/*
 * Keeps a list of cost items with fixed rates in the Gy_CostItemFixRate table, where the rows of
 * one bill share an HItemID. ShowBill fills DetailColl from the table, and AddBill and ModifyBill
 * write DetailColl back. ModifyBill replaces the bill by deleting all its rows and inserting them
 * again with the given key. Each write runs in one transaction on the inherited oCn connection.
 * sReturn carries a success message, or the error text before the exception is rethrown.
 */
using System;
using System.Collections.Generic;
using DBUtility;
using Model;
using SQLHelper;
using Pub_Class;
using System.Data;

namespace DAL
{
    public class ClsGy_CostItemFixRate : ClsXt_BaseBill
    {
        /// <summary>
        /// Only its HInterID is used, set to the bill key by ModifyBill and ShowBill.
        /// </summary>
        public ClsXt_BaseBillMain omodel = new ClsXt_BaseBillMain();
        /// <summary>
        /// Detail rows: read by AddBill and ModifyBill and rebuilt by ShowBill.
        /// </summary>
        public List<ClsGy_CostItemFixRate_Model> DetailColl = new List<ClsGy_CostItemFixRate_Model>();

        public ClsGy_CostItemFixRate()
        {
            //表体的操作名
            MvarItemKeySub = "Gy_CostItemFixRate";
            // The sub-table keys are left empty; this bill works on the single table named above.
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Gy_CostItemFixRate";
            MvarReportTitle = "成本项目固定分配率";
            BillType = "0";
        }

        /// <summary>
        /// The finalizer only drops the reference to the detail list.
        /// </summary>
        ~ClsGy_CostItemFixRate()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles single quotes for use inside a quoted SQL literal; null becomes the empty
        /// string.
        /// </summary>
        private static string SqlText(string s)
        {
            return s == null ? "" : s.Replace("'", "''");
        }

        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The delete and the re-inserts share one transaction, so a failed insert is
                // rolled back together with the delete and the old rows stay.
                oCn.BeginTran();
                //===========表头信息===========
                oCn.RunProc("delete from  Gy_CostItemFixRate where Hitemid=" + lngBillKey.ToString());

                omodel.HInterID = lngBillKey;
                //==========表体信息=============
                oCn.RunProc("set identity_insert Gy_CostItemFixRate on");
                foreach (ClsGy_CostItemFixRate_Model Model in DetailColl)
                {
                    oCn.RunProc("Insert into Gy_CostItemFixRate  (HItemID,HCostItemID,HFixRate,HCountRemark,HProcName) values(" + lngBillKey.ToString() + "," + Model.HCostItemID.ToString() + "," + Model.HFixRate.ToString() + ",'" + SqlText(Model.HCountRemark.ToString()) + "','" + SqlText(Model.HProcName) + "') ");
                }
                // SQL Server lets only one table per session have identity_insert on, so it is
                // switched off again before the commit.
                oCn.RunProc("set identity_insert Gy_CostItemFixRate off");
                sReturn = "修改成功！";
                oCn.Commit();
                return true;
            }
            catch (System.Exception ex)
            {
                // The error text is stored before rollback, so a caller that catches the exception
                // can still read it from sReturn.
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        public override bool AddBill(ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                //表体信息
                foreach (ClsGy_CostItemFixRate_Model Model in DetailColl)
                {
                    // HItemID is not supplied here, so the identity column gives each inserted row
                    // its own new value.
                    oCn.RunProc("Insert into Gy_CostItemFixRate  (HCostItemID,HFixRate,HCountRemark,HProcName) values(" + Model.HCostItemID.ToString() + "," + Model.HFixRate.ToString() + ",'" + SqlText(Model.HCountRemark.ToString()) + "','" + SqlText(Model.HProcName) + "') ");
                }
                sReturn = "新增成功！";
                oCn.Commit();
                return true;
            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                omodel.HInterID = lngBillKey;             
                // Plain read without a transaction; there is no ORDER BY, so rows come back in
                // whatever order the server returns.
                DataSet oDs = oCn.RunProcReturn("Select * from Gy_CostItemFixRate Where HItemID=" + lngBillKey.ToString(), "Gy_CostItemFixRate");
                // Cleared first so repeated calls do not stack rows; with no matching rows the
                // list stays empty and the method still returns true.
                DetailColl.Clear();
                for (int i = 0; i < oDs.Tables[0].Rows.Count; i++)
                {
                    ClsGy_CostItemFixRate_Model oModel = new ClsGy_CostItemFixRate_Model();
                    oModel.HCostItemID = ClsPub.isLong(oDs.Tables[0].Rows[i]["HCostItemID"]);
                    oModel.HFixRate = ClsPub.isSingle(oDs.Tables[0].Rows[i]["HFixRate"]);
                    oModel.HCountRemark=ClsPub.isStrNull(oDs.Tables[0].Rows[i]["HCountRemark"]);
                    oModel.HProcName = ClsPub.isStrNull(oDs.Tables[0].Rows[i]["HProcName"]);
                    DetailColl.Add(oModel);
                }
                sReturn = "显示成功！";
                return true;
            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }

        public override bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // One delete inside a transaction; it returns true even when no row had this key.
                oCn.BeginTran();
                //===========表头信息===========
                oCn.RunProc("delete from  Gy_CostItemFixRate where Hitemid=" + lngBillKey.ToString());

                sReturn = "删除成功！";
                oCn.Commit();
                return true;
            }
            catch (System.Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }
    }
}
