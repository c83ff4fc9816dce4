/*
 * Maintains the set of Gy_LineCenterSub rows that share one HItemID, held in memory as DetailColl.
 * AddBill inserts each list entry and lets the table assign HItemID. ModifyBill replaces the
 * stored set for a key by deleting it and reinserting the list under that key. ShowBill reloads
 * the list from the table, and DeleteBill removes every row for a key. The writing methods run
 * inside a transaction on oCn and roll back when an exception is raised.
 */
using System;
using System.Collections.Generic;

using Pub_Class;
using System.Data;
using SQLHelper;
using DBUtility;
using Model;

namespace DAL
{
    /// <summary>
    /// 产线中心关联约束表
    /// </summary>
    public class ClsGy_LineCenterSub : ClsXt_BaseBill
    {
        /// <summary>
        /// Only HInterID of this model is set, by ShowBill, to the key that was shown.
        /// </summary>
        public ClsSc_ProcProdMoveBillMain omodel = new ClsSc_ProcProdMoveBillMain(); 
        /// <summary>
        /// Entries to be written or just read back; each entry becomes one row of Gy_LineCenterSub.
        /// </summary>
        public List<Model.ClsGy_LineCenterSub> DetailColl = new List<Model.ClsGy_LineCenterSub>();
        
        public ClsGy_LineCenterSub()
        {
            MvarItemKeySub = "Gy_LineCenterSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_ProcProdMoveBillMain";
            MvarReportTitle = "产线中心关联表";
            BillType = "0";

        }

        ~ClsGy_LineCenterSub()
        {
            DetailColl = null;            
        }

        /// <summary>
        /// Doubles single quotes and maps null to an empty string before a value is placed inside a
        /// quoted SQL literal.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return (sValue == null ? "" : sValue).Replace("'", "''");
        }

        /// <summary>
        /// 修改产线中心关联表
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();//开启事务机制
                // All existing rows for the key are deleted first, so afterwards the table holds
                // exactly the current list; an empty DetailColl leaves no rows for the key.
                oCn.RunProc("delete from  Gy_LineCenterSub where Hitemid=" + lngBillKey.ToString());
                // SQL Server accepts an explicit value for a table's identity column only while
                // IDENTITY_INSERT is on; HItemID is that column, since AddBill omits it, and here
                // every row gets HItemID equal to lngBillKey.
                oCn.RunProc("set identity_insert Gy_LineCenterSub on");
                for (int Line = 0; Line < DetailColl.Count; Line++)
                {
                    // Rows are inserted in list order; HSNo comes from each entry, not from its
                    // position, and HUnionFlag is written as 1 or 0.
                    oCn.RunProc("Insert into Gy_LineCenterSub  (HItemID,HLineCenterID,HSourceID,HSno,HUnionFlag,HFstSource,HKeySource) values(" +
                         lngBillKey.ToString() + "," +
                         DetailColl[Line].HLineCenterID.ToString() + "," +
                         DetailColl[Line].HSourceID.ToString() + "," +
                         DetailColl[Line].HSNo.ToString() + "," + Convert.ToString(DetailColl[Line].HUnionFlag ? 1 : 0) + ",'" +
                         SqlStr(DetailColl[Line].HFstSource) + "','" + SqlStr(DetailColl[Line].HKeySource) + "') ");
                }
                // Switched off again before commit, as SQL Server allows IDENTITY_INSERT on for
                // only one table per session at a time.
                oCn.RunProc("set identity_insert Gy_LineCenterSub off");
                sReturn = "修改成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// 新增产线中心关联表
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                oCn.BeginTran();//开启事务机制
                for (int Line = 0; Line < DetailColl.Count; Line++)
                {
                    // HItemID is left out, so the identity column supplies it for each new row; an
                    // empty list commits nothing and still returns true.
                    oCn.RunProc("Insert into Gy_LineCenterSub  (HLineCenterID,HSourceID,HSno,HUnionFlag,HFstSource,HKeySource) values(" +
                      DetailColl[Line].HLineCenterID.ToString() + "," +
                         DetailColl[Line].HSourceID.ToString() + "," +
                         DetailColl[Line].HSNo.ToString() + "," + Convert.ToString(DetailColl[Line].HUnionFlag ? 1 : 0) + ",'" +
                         SqlStr(DetailColl[Line].HFstSource) + "','" + SqlStr(DetailColl[Line].HKeySource) + "') ");
                }
                sReturn = "新增成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// 显示产线中心关联表
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {

            try
            {
                // No main row is read; the key is only copied into omodel.
                omodel.HInterID = lngBillKey;
               
                //** 获取明细信息
                DataSet Data = oCn.RunProcReturn("Select * from Gy_LineCenterSub Where HItemID=" + lngBillKey.ToString(), MvarItemKeySub);
                DetailColl.Clear();
                for (int intRow = 0; intRow < Data.Tables[0].Rows.Count; intRow++)
                {
                    Model.ClsGy_LineCenterSub Line = new Model.ClsGy_LineCenterSub();

                    Line.HLineCenterID = Pub_Class.ClsPub.isLong(Data.Tables[0].Rows[intRow]["HLineCenterID"]);
                    Line.HSourceID = Pub_Class.ClsPub.isLong(Data.Tables[0].Rows[intRow]["HSourceID"]);
                    Line.HKeySource = Pub_Class.ClsPub.isStrNull(Data.Tables[0].Rows[intRow]["HKeySource"]);
                    Line.HSNo = Pub_Class.ClsPub.isLong(Data.Tables[0].Rows[intRow]["HSNo"]);
                    Line.HFstSource = Pub_Class.ClsPub.isStrNull(Data.Tables[0].Rows[intRow]["HFstSource"]);
                    Line.HUnionFlag = Pub_Class.ClsPub.isBool(Data.Tables[0].Rows[intRow]["HUnionFlag"]);
                    DetailColl.Add(Line);
                
                }

                sReturn = "显示成功！";
                return true;

            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// 删除产线中心关联表
        /// </summary>
        public override bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();//开启事务机制
                // Removes every row for the key; a key with no rows still reports success.
                oCn.RunProc("delete from  Gy_LineCenterSub where Hitemid=" + lngBillKey.ToString());
                sReturn = "删除成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }


        public bool GetNextProcessPlan(long HMainID,long HSubID,ref  string sReturn)
        {
         
            return true;
        }

    }
}
