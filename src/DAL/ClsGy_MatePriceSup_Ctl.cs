/*
 * Stores and edits supplier purchase price rows in the Gy_MatePriceSup table by running hand-built
 * SQL text on one SQLHelper.ClsCN connection. The public DetailColl list is the shared state.
 * ShowBill fills it from the rows with a given HItemID, and AddNew or ModifyByID write each of its
 * entries as one inserted row, so callers fill or edit DetailColl before saving. The multi-row
 * writes run between BeginTran and Commit, roll back on any exception and rethrow it. The check,
 * uncheck and batch-price methods instead report failure through sReturn and a false result.
 */
using System;
using System.Data;
using DBUtility;
using Pub_Class;
using Model;
using System.Collections.Generic;
namespace DAL
{
    /// <summary>
    /// 物料采购价格设置控制类[对应的数据表是：Gy_MatePriceSup]
    /// </summary>
    public class ClsGy_MatePriceSup_Ctl : ClsGy_Base_Ctl
    {
        public string HOldNumber;
        /// <summary>
        /// BeginTran, Commit and RollBack all act on this one instance, so a transaction covers
        /// only the statements sent through it.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// 显示采购价格明细记录
        /// </summary>
        public List<ClsGy_MatePriceSup_Model> DetailColl = new List<ClsGy_MatePriceSup_Model>();

        /// <summary>
        /// 无参构造数据层控制对象
        /// </summary>
        public ClsGy_MatePriceSup_Ctl()
        {
            MvarItemKey = "Gy_MatePriceSup";
            MvarReportTitle = "采购价格资料设置";
        }

        /// <summary>
        /// Prepares a value for a quoted SQL literal: null becomes an empty string and each single
        /// quote is doubled, so O'Neil is written as O''Neil and does not end the literal early.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 保存单据
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                // One transaction covers every insert, so if the third of five rows fails, the
                // rollback below leaves none of the five saved.
                oCn.BeginTran();
                foreach (var v in this.DetailColl)
                {
                    // Text fields go through SqlText inside quotes, numbers use their default
                    // ToString form, dates are quoted as their string form, and HUsed is written
                    // as 1 or 0; HItemID is not among the inserted columns.
                    this.oCn.RunProc("Insert into Gy_MatePriceSup  (HInterID,HEntryID,HMaterID,HRelationID,HUnitID,HBeginQty,HEndQty,HCurID,HType,HPrice,HBeginDate,HEndDate,HUsed,HRemark,HMaker,HMakeDate) values(" +
                 v.HInterID + "," + v.HEntryID + "," + v.HMaterID + "," + v.HRelationID +
                 "," + v.HUnitID + "," + v.HBeginQty + "," + v.HEndQty + "," + v.HCurID + ",'" + SqlText(v.HType) + "'," + v.HPrice +
                 ",'" + v.HBeginDate + "','" + v.HEndDate + "'," + Convert.ToString(v.HUsed ? 1 : 0) + ",'" + SqlText(v.HRemark) + "','" + SqlText(v.HMaker) + "'," +
                 "'" + v.HMakeDate + "') "
                 );
                }
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // Undo the inserts made so far, then rethrow so the caller gets the exception
                // instead of a false result.
                oCn.RollBack();
                throw (e);
            }
        }

        #region 弃审单据
        /// <summary>
        /// 弃审单据
        /// </summary>
        /// <param name="lngBillKey"> 单据编号</param>
        /// <param name="sReturn">返回信息</param>
        /// <returns></returns>
        public bool AbandonCheck(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Clears the checker and check date on every row with this HItemID without opening
                // a transaction; a database error becomes a false result with its message in
                // sReturn.
                oCn.RunProc(" Update Gy_MatePriceSup set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey);
                sReturn = "";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                return false;
            }
        }
        #endregion

        #region 审核(过账)单据
        /// <summary>
        /// 审核(过账)单据
        /// </summary>
        /// <param name="lngBillKey"> 单据编号</param>
        /// <param name="sReturn">返回信息</param>
        /// <returns></returns>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Marks every row with this HItemID as checked by the current user at the server's
                // date, and sets HUsed to 0 in the same statement.
                oCn.RunProc(" Update Gy_MatePriceSup set HUsed=0,HChecker='" + SqlText(ClsPub.CurUserName) + "',HCheckDate='" +
                    ClsPub.GetServerDate() + "' Where HItemID=" + lngBillKey);
                sReturn = "";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                return false;
            }
        }
        #endregion

        #region 修改单据
        /// <summary>
        /// 修改单据
        /// </summary>
        /// <returns></returns>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Removes the stored rows for sItemID, then inserts every entry of DetailColl so
                // the record matches the list; an empty DetailColl leaves nothing inserted.
                DeleteByID(sItemID);
                foreach (var v in this.DetailColl)
                {
                    this.oCn.RunProc("Insert into Gy_MatePriceSup  (HInterID,HEntryID,HMaterID,HRelationID,HUnitID,HBeginQty,HEndQty,HCurID,HType,HPrice,HBeginDate,HEndDate,HUsed,HRemark,HMaker,HMakeDate) values(" +
                 v.HInterID + "," + v.HEntryID + "," + v.HMaterID + "," + v.HRelationID +
                 "," + v.HUnitID + "," + v.HBeginQty + "," + v.HEndQty + "," + v.HCurID + ",'" + SqlText(v.HType) + "'," + v.HPrice +
                 ",'" + v.HBeginDate + "','" + v.HEndDate + "'," + Convert.ToString(v.HUsed ? 1 : 0) + ",'" + SqlText(v.HRemark) + "','" + SqlText(v.HMaker) + "'," +
                 "'" + v.HMakeDate + "') "
                 );
                }
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw (e);
            }
        }
        #endregion

        #region 显示单据
        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <returns></returns>
        public bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ds = new DataSet();
                ds = oCn.RunProcReturn("Select * from Gy_MatePriceSup Where HitemID=" + lngBillKey.ToString(), "Gy_MatePriceSup");
                // Cleared before filling, so only this record's rows remain; with no matching rows
                // the list stays empty and the method still returns true.
                DetailColl.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ClsGy_MatePriceSup_Model oMode = new ClsGy_MatePriceSup_Model();
                    // Numeric columns pass their string form to the ClsPub long, single and double
                    // converters, while date columns pass the raw cell to isDate.
                    oMode.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"].ToString());
                    oMode.HEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HEntryID"].ToString());
                    oMode.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HMaterID"].ToString());
                    oMode.HRelationID = ClsPub.isLong(ds.Tables[0].Rows[i]["HRelationID"].ToString());
                    oMode.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oMode.HBeginQty = ClsPub.isSingle(ds.Tables[0].Rows[i]["HBeginQty"].ToString());
                    oMode.HEndQty = ClsPub.isSingle(ds.Tables[0].Rows[i]["HEndQty"].ToString());
                    oMode.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[i]["HUnitID"].ToString());
                    oMode.HPrice = ClsPub.isDoule(ds.Tables[0].Rows[i]["HPrice"].ToString());
                    oMode.HCurID = ClsPub.isLong(ds.Tables[0].Rows[i]["HCurID"].ToString());
                    oMode.HType = ds.Tables[0].Rows[i]["HType"].ToString();
                    oMode.HMaker = ds.Tables[0].Rows[i]["HMaker"].ToString();
                    oMode.HMakeDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HMakeDate"]);
                    oMode.HBeginDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HBeginDate"]);
                    oMode.HEndDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HEndDate"]);
                    oMode.HChecker = ds.Tables[0].Rows[i]["HChecker"].ToString().Trim();
                    oMode.HCheckDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HCheckDate"]);
                    DetailColl.Add(oMode);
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
        #endregion

        #region 批量修改
        /// <summary>
        /// 批量修改
        /// </summary>
        /// <returns></returns>
        public bool BatchModifyBill(long lngBillKey,double sPrice, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                // Sets one price on every row of the record, e.g. price 12.5 and key 7 give set
                // HPrice=12.5 Where HItemID=7; the success text is set before Commit and the catch
                // replaces it if Commit fails.
                oCn.RunProc(" Update Gy_MatePriceSup set HPrice=" + sPrice + "  Where HItemID=" + lngBillKey);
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
        #endregion
    }
}
