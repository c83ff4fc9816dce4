/*
 * Maintains FESTO material relation rows in table Gy_FESTOMaterRelation as a detail collection.
 * Callers fill DetailColl and call AddNew or ModifyByID, which write each entry inside one
 * transaction on the shared oCn connection. ShowBill reads the rows for a key back into
 * DetailColl, replacing its contents. CheckBill and AbandonCheck set or clear the checker fields,
 * BatchModifyBill updates a price, and GetMatePriceByCus asks a stored procedure for a material's
 * price for one customer. Failures come back either as a false result with the message in sReturn,
 * or as a rethrown exception after rollback.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DBUtility;
using SQLHelper;
using Model;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// Festo对照表
    /// </summary>
    public class ClsGy_FESTOMaterRelation_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// BeginTran, Commit and RollBack in every method here go through this one instance, so a
        /// transaction started in a method is the one its SQL statements run under.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        //单据单身集合
        public List<ClsGy_FESTOMaterRelation_Model> DetailColl = new List<ClsGy_FESTOMaterRelation_Model>();

        public string HOldNumber;

        /// <summary>
        /// MvarItemKey names the table these rows are kept in and MvarReportTitle is the display
        /// title; both are inherited from the base class.
        /// </summary>
        public ClsGy_FESTOMaterRelation_Ctl()
        {
            MvarItemKey = "Gy_FESTOMaterRelation";
            MvarReportTitle = "FESTO对照表设置";
        }

        //转义单引号
        private static string SqlStr(string sValue)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, for
            // example a'b becomes a''b; null turns into an empty string, so a null remark is
            // stored as '' rather than NULL.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 反审核单据
        /// </summary>
        /// <param name="lngBillKey">单据Key</param>
        /// <param name="sReturn">执行返回提示信息</param>
        /// <returns>true：成功，false：失败</returns>
        public bool AbandonCheck(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Clears the checker name and sets the check date to NULL for the rows keyed by
                // lngBillKey, undoing what CheckBill writes; whether any row matched is not
                // checked, so the result only reflects whether RunProc threw.
                oCn.RunProc(" Update Gy_FESTOMaterRelation set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey.ToString()); ;
                sReturn = "";
                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                return false;
            }
        }

        /// <summary>
        /// 审核
        /// </summary>
        /// <param name="lngBillKey">单据Key</param>
        /// <param name="sReturn">执行返回提示信息</param>
        /// <returns>true：成功，false：失败</returns>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Writes the current user name, quote-escaped, and the server date as checker and
                // check date, and sets HUsed to 0 in the same statement, for every row whose
                // HItemID equals lngBillKey.
                oCn.RunProc(" Update Gy_FESTOMaterRelation set HUsed=0,HChecker='" + SqlStr(ClsPub.CurUserName) + "',HCheckDate='" + ClsPub.GetServerDate() + "' Where HItemID=" + lngBillKey.ToString()); ;
                sReturn = "";
                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                return false;
            }
        }

        /// <summary>
        /// 添加单据
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {

                // All inserts share one transaction, so a failure on any entry rolls back the
                // entries already written; an empty DetailColl commits nothing and still returns
                // true.
                oCn.BeginTran();

                // Each detail becomes one insert: IDs are written as bare numbers, dates as their
                // string form inside quotes, HUsed as 1 for true and 0 for false, and remark and
                // maker text escaped by SqlStr.
                foreach (var item in DetailColl)
                {
                    //添加
                    oCn.RunProc("Insert into Gy_FESTOMaterRelation  (HInterID,HEntryID,HMaterID,HFESTOMaterID,HBeginDate,HEndDate,HUsed,HRemark,HMaker,HMakeDate)" +
                       " values(" +
                       item.HInterID.ToString() + "," +
                       item.HEntryID.ToString() + "," +
                       item.HMaterID.ToString() + "," +
                       item.HFESTOMaterID.ToString() + ",'" +
                       item.HBeginDate + "'," +
                       "'" + item.HEndDate + "'," +
                       "" + Convert.ToString(item.HUsed == true ? 1 : 0) + ",'" +
                       SqlStr(item.HRemark) + "','" +
                       SqlStr(item.HMaker) + "','" +
                       item.HMakeDate + "') ");
                }

                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                // Undoes every insert of this call, then rethrows so the caller sees the original
                // error instead of a false result.
                oCn.RollBack();
                throw Err;
            }
        }

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // The record is replaced by delete-then-insert: the inherited DeleteByID is called
                // for sItemID, then every entry in DetailColl is inserted again with the same
                // column layout as AddNew.
                this.DeleteByID(sItemID);
                foreach (var item in DetailColl)
                {
                    //添加
                    oCn.RunProc("Insert into Gy_FESTOMaterRelation  (HInterID,HEntryID,HMaterID,HFESTOMaterID,HBeginDate,HEndDate,HUsed,HRemark,HMaker,HMakeDate)" +
                       " values(" +
                       item.HInterID.ToString() + "," +
                       item.HEntryID.ToString() + "," +
                       item.HMaterID.ToString() + "," +
                       item.HFESTOMaterID.ToString() + ",'" +
                       item.HBeginDate + "'," +
                       "'" + item.HEndDate + "'," +
                       "" + Convert.ToString(item.HUsed == true ? 1 : 0) + ",'" +
                       SqlStr(item.HRemark) + "','" +
                       SqlStr(item.HMaker) + "','" +
                       item.HMakeDate + "') ");
                }
                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                // Rolls back the work done on oCn and rethrows the error to the caller.
                oCn.RollBack();
                throw Err;
            }
        }

        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey">单据Key</param>
        /// <param name="sReturn">执行返回提示信息</param>
        /// <returns>true：成功，false：失败</returns>
        public bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ds = new DataSet();
                // Fetches all rows of the record keyed by lngBillKey.
                ds = oCn.RunProcReturn("Select * from Gy_FESTOMaterRelation Where HitemID=" + lngBillKey.ToString(), "Gy_FESTOMaterRelation");

                //显示单身
                DetailColl.Clear();
                // DetailColl was cleared just before this loop, so afterwards it holds exactly the
                // fetched rows in query order; zero rows leave it empty and still report success.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ClsGy_FESTOMaterRelation_Model oModel_D = new ClsGy_FESTOMaterRelation_Model();
                    oModel_D.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"].ToString());
                    oModel_D.HEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HEntryID"].ToString());
                    oModel_D.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HMaterID"].ToString());
                    oModel_D.HFESTOMaterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HFESTOMaterID"].ToString());
                    oModel_D.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oModel_D.HMaker = ds.Tables[0].Rows[i]["HMaker"].ToString();
                    oModel_D.HMakeDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HMakeDate"]);
                    oModel_D.HBeginDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HBeginDate"]);
                    oModel_D.HEndDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HEndDate"]);
                    oModel_D.HChecker = ds.Tables[0].Rows[i]["HChecker"].ToString().Trim();
                    oModel_D.HCheckDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HCheckDate"]);
                    DetailColl.Add(oModel_D);
                }
                sReturn = "显示单据成功！";

                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                return false;
            }
        }

        /// <summary>
        /// 批量修改单据
        /// </summary>
        /// <param name="lngBillKey">单据Key</param>
        /// <param name="sReturn">执行返回提示信息</param>
        /// <returns>true：成功，false：失败</returns>
        public bool BatchModifyBill(long lngBillKey, double sPrice, ref string sReturn)
        {
            try
            {
                // The single price update runs in its own transaction; on error the message goes
                // to sReturn and the transaction is rolled back before returning false.
                oCn.BeginTran();

                oCn.RunProc(" Update Gy_FESTOMaterRelation set HPrice=" + sPrice.ToString() + "  Where HItemID=" + lngBillKey.ToString());
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                oCn.RollBack();
                return false;
            }
        }


        public double GetMatePriceByCus(long HMaterID, long HCusID)
        {
            try
            {
                DataSet ds = new DataSet();
                // Calls stored procedure h_p_Gy_GetMatePrice_Cus with the material and customer
                // IDs and reads the 单价 column of the first result row.
                ds = oCn.RunProcReturn("exec  h_p_Gy_GetMatePrice_Cus " + HMaterID.ToString() + "," + HCusID.ToString(), "gy_czygl");
                double dbPrice = ClsPub.isDoule(ds.Tables[0].Rows[0]["单价"]);
                return dbPrice;

            }
            catch (Exception HErr)
            {
                // Any failure, including an empty result where Rows[0] throws, yields a price of
                // 0, so 0 also stands for no price found.
                return 0;
            }
        }
    }
}
