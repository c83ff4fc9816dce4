/*
 * Edits the Gy_MaterStockPlace rows that tie a material to a stock place, a stock-place group and
 * a department, each with a quantity. DetailColl is the working set. ShowBill fills it from every
 * row with a given HItemID, and AddNew inserts each entry. ModifyByID calls DeleteByID for the id
 * and then reinserts each entry, inside a transaction begun on oCn. CheckBill and AbandonCheck set
 * or clear the checker name and date, and BatchModifyBill writes one quantity to every row with
 * the id. The check, show and batch methods report errors through sReturn and return false, while
 * AddNew and ModifyByID roll back and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Pub_Class;
using DBUtility;
using SQLHelper;

namespace DAL
{
    /// <summary>
    /// 物料对应的仓位类构建类
    /// </summary>
    public class ClsGy_MaterStockPlace_Ctl :ClsGy_Base_Ctl
    {

        /// <summary>
        /// Connection for all statements; the transactional methods begin, commit and roll back on
        /// it.
        /// </summary>
        SQLHelper.ClsCN oCn = new ClsCN();
 

        /// <summary>
        /// Entries written by AddNew and ModifyByID and loaded by ShowBill, which clears it first.
        /// </summary>
        public List<Model.ClsGy_MaterStockPlace_Model> DetailColl = new List<Model.ClsGy_MaterStockPlace_Model>(); 

        /// <summary>
        /// 原有非用报错典型  HOldNumber=oViewObject.Doc.HOldNumber;
        /// </summary>
        public string HOldNumber;

        public ClsGy_MaterStockPlace_Ctl()
        {
            // Table name given to the base class; the SQL below names Gy_MaterStockPlace directly.
            MvarItemKey = "Gy_MaterStockPlace";
            MvarReportTitle = "物料对应仓位设置";
        }

        /// <summary>
        /// Doubles single quotes for use inside a SQL literal; null becomes an empty string.
        /// </summary>
        private static string SqlStr(string s)
        {
            return s == null ? "" : s.Replace("'", "''");
        }

        /// <summary>
        ///弃审
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AbandonCheck(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Blanks HChecker and sets HCheckDate to NULL on every row with the id, leaves
                // HStopflag unchanged, and runs outside any transaction.
                oCn.RunProc(" Update Gy_MaterStockPlace set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey);
                sReturn = "";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                return false;
            }
        }

        /// <summary>
        ///审核
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Checking also sets HStopflag=0, so a stopped row becomes active again; the
                // checker is the current user and the date comes from ClsPub.GetServerDate(-1).
                oCn.RunProc(" Update Gy_MaterStockPlace set HStopflag=0,HChecker='" +
                    SqlStr(ClsPub.CurUserName) + "',HCheckDate='" + SqlStr(ClsPub.GetServerDate(-1)) + "' Where HItemID=" + lngBillKey);
                sReturn = "";
                return true;
            }
            catch (Exception e)
            {
                // Failures are reported rather than thrown: sReturn gets the exception message and
                // false is returned.
                sReturn = e.Message;
                return false;
            }
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();


                // One INSERT per entry; an empty DetailColl commits with nothing inserted and
                // still returns true.
                foreach (Model.ClsGy_MaterStockPlace_Model Info in DetailColl)
                {
                  // HItemID and the checker columns are not in the column list, so they take
                  // whatever the table supplies; numbers go in unquoted and HStopflag as 1 or 0.
                  oCn.RunProc("Insert into Gy_MaterStockPlace " +
                       " (HMaterID,HSPID,HSPGroupID,HDeptID,HQty,HStopflag,HRemark,HMaker,HMakeDate) values(" +
                       Info.HMaterID + "," + Info.HSPID + "," + Info.HSPGroupID + "," + Info.HDeptID + "," + Info.HQty + "," +
                       ((Info.HStopflag) ? "1" : "0") + ",'" + SqlStr(Info.HRemark) + "','" + SqlStr(Info.HMaker) + "','" + SqlStr(Info.HMakeDate) + "') ");  
                }
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw e;
            }
        }

        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Existing rows for the id go through the base DeleteByID before DetailColl is
                // written back, so rows are replaced rather than updated in place.
                DeleteByID(sItemID);

                foreach (Model.ClsGy_MaterStockPlace_Model Info in DetailColl)
                {
                    oCn.RunProc("Insert into Gy_MaterStockPlace " +
                         " (HMaterID,HSPID,HSPGroupID,HDeptID,HQty,HStopflag,HRemark,HMaker,HMakeDate) values(" +
                         Info.HMaterID + "," + Info.HSPID + "," + Info.HSPGroupID + "," + Info.HDeptID + "," + Info.HQty + "," +
                         ((Info.HStopflag) ? "1" : "0") + ",'" + SqlStr(Info.HRemark) + "','" + SqlStr(Info.HMaker) + "','" + SqlStr(Info.HMakeDate) + "') ");
                }
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // Any failure after BeginTran rolls back and rethrows to the caller.
                oCn.RollBack();
                throw e;
            }

        }

        /// <summary>
        /// 数据显示
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回结果</param>
        /// <returns>成功返回true，失败返回false</returns>
        public bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDs = new DataSet();
                // Loads every row with this HItemID; no match leaves DetailColl empty and still
                // reports success.
                oDs = oCn.RunProcReturn("Select * from Gy_MaterStockPlace Where HitemID=" + lngBillKey, "Gy_MaterStockPlace");
             
                // Cleared before the loop, so an exception partway through leaves only the rows
                // read so far.
                DetailColl.Clear();
                for (int i = 0; i < oDs.Tables[0].Rows.Count; i++)
                {
                    Model.ClsGy_MaterStockPlace_Model Info = new Model.ClsGy_MaterStockPlace_Model();
                    // HStopflag is not read back, so each loaded entry keeps the model's initial
                    // value for it and AddNew or ModifyByID writes that value.
                    Info.HMaterID = ClsPub.isLong(oDs.Tables[0].Rows[i]["HMaterID"]);
                    Info.HSPID = ClsPub.isLong(oDs.Tables[0].Rows[i]["HSPID"]);
                    Info.HSPGroupID = ClsPub.isLong(oDs.Tables[0].Rows[i]["HSPGroupID"]);
                    Info.HDeptID = ClsPub.isLong(oDs.Tables[0].Rows[i]["HDeptID"]);
                    Info.HRemark = ClsPub.isStrNull(oDs.Tables[0].Rows[i]["HRemark"]);
                    Info.HQty = ClsPub.isDoule(oDs.Tables[0].Rows[i]["HQty"]);
                    Info.HMaker = ClsPub.isStrNull(oDs.Tables[0].Rows[i]["HMaker"]);
                    Info.HMakeDate = ClsPub.isStrNull(oDs.Tables[0].Rows[i]["HMakeDate"]);
                    Info.HChecker = ClsPub.isStrNull(oDs.Tables[0].Rows[i]["HChecker"]);
                    Info.HCheckDate = ClsPub.isStrNull(oDs.Tables[0].Rows[i]["HCheckDate"]);


                    DetailColl.Add(Info);
                }
               sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                return false;
            }

        }


        /// <summary>
        /// 批量修改数据显示
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sQty"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool BatchModifyBill(long lngBillKey, double sQty, ref string sReturn)
        {
            try
            {
                // A single update wrapped in a transaction, so a failure is rolled back before
                // false is returned.
                oCn.BeginTran();
                // The same quantity goes to every row with the id, and the double is written as
                // its ToString text.
                oCn.RunProc(" Update Gy_MaterStockPlace set HQty=" + sQty + "  Where HItemID=" + lngBillKey);
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCn.RollBack();
                return false;
            }
 
        }
  
    }
}
