/*
 * Saves, loads and deletes a bill kept as one header table and up to four detail tables. The table
 * names a subclass sets drive it, and ClsModelSql reaches the subclass's header entity and detail
 * lists by reflection. AddBill, ModifyBill and DeleteBill wrap their statements on oCn in one
 * transaction and call the DeleteRelation and AddNewRelation hooks inside it. On any exception
 * they set sReturn, roll back and rethrow. ShowBill reads without a transaction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Pub_Class;

namespace DBUtility
{
    /// <summary>
    /// 单据基类：MvarItemKey 为主表，MvarItemKeySub…Sub4 为明细表，按 HInterID 关联（主表没有 HInterID 时按自增的 HItemID）；
    /// 子类的表头为 omodel，明细为 DetailColl，第二明细（MvarItemKeySub2）为 DetailEmpColl 或 DetailColl2，未重写的方法按表名与实体同名列处理
    /// </summary>
    public class ClsXt_BaseBill
    {
        //表名及报表标题
        public string MvarItemKey = "";
        /// <summary>
        /// InsertBill writes only Sub and Sub2, DeleteBillSub clears all four, and ShowBill reads
        /// back only Sub; an empty name skips that table in each of them.
        /// </summary>
        public string MvarItemKeySub = "";
        public string MvarItemKeySub2 = "";
        public string MvarItemKeySub3 = "";
        public string MvarItemKeySub4 = "";
        public string MvarReportTitle = "";
        //网页端使用的表头、表体视图名
        public string MvarItemKeyForWeb = "";
        public string MvarItemKeySubForWeb = "";
        //单据类型
        public string BillType = "";
        public string HBillSubType = "";
        public SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public SQLHelper.ClsCNK3 oK3Cn = new SQLHelper.ClsCNK3();
        //同 oK3Cn（部分子类的写法）
        public SQLHelper.ClsCNK3 oCnK3 { get { return oK3Cn; } }

        /// <summary>
        /// Header entity, found on the subclass under the name omodel or oModel; every header read
        /// and write below goes through this object.
        /// </summary>
        private object Main
        {
            get { return ClsModelSql.Field(this, "omodel", "oModel"); }
        }

        /// <summary>
        /// Gets the column schema of sTable from a query whose Where 1=0 returns no rows; nothing
        /// is cached, so MainKey, InsertBill and InsertDetail each repeat the round trip.
        /// </summary>
        private DataColumnCollection TableColumns(string sTable)
        {
            return oCn.RunProcReturn("Select * from " + sTable + " Where 1=0", sTable).Tables[0].Columns;
        }

        /// <summary>
        /// 表头的内码列：表头没有 HInterID 时为自增的 HItemID
        /// </summary>
        private string MainKey
        {
            get { return TableColumns(MvarItemKey).Contains("HInterID") ? "HInterID" : "HItemID"; }
        }

        /// <summary>
        /// Writes the header, then the Sub and Sub2 detail lists, and returns the key. An HInterID
        /// header is inserted under the given key, so ModifyBill deletes the old row first. For an
        /// HItemID header the key is dropped from the values: a nonzero key updates that row in
        /// place, while 0 inserts and reads scope_identity() back onto the entity. For example,
        /// identity 57 becomes the header HItemID and every detail HInterID.
        /// </summary>
        private long InsertBill(long lngBillKey)
        {
            string sKey = MainKey;
            Dictionary<string, object> oValues = ClsModelSql.Values(Main, TableColumns(MvarItemKey));
            oValues[sKey] = lngBillKey;
            if (sKey == "HInterID") oCn.RunProc(ClsModelSql.InsertSql(MvarItemKey, oValues), ref ClsPub.sExeReturnInfo);
            else
            {
                //自增的 HItemID：修改时按原内码更新表头，新增时取新内码
                oValues.Remove(sKey);
                if (lngBillKey != 0) oCn.RunProc(ClsModelSql.UpdateSql(MvarItemKey, oValues, sKey + "=" + lngBillKey), ref ClsPub.sExeReturnInfo);
                else lngBillKey = ClsPub.isLong(oCn.RunProcReturn(ClsModelSql.InsertSql(MvarItemKey, oValues) + " Select scope_identity()", MvarItemKey).Tables[0].Rows[0][0]);
                ClsModelSql.SetValue(Main, sKey, lngBillKey);
            }
            InsertDetail(MvarItemKeySub, ClsModelSql.List(this, "DetailColl"), lngBillKey);
            InsertDetail(MvarItemKeySub2, ClsModelSql.List(this, "DetailEmpColl", "DetailColl2"), lngBillKey);
            return lngBillKey;
        }

        /// <summary>
        /// 写入一张明细表（明细集合对应的表）
        /// </summary>
        private void InsertDetail(string sTable, IList oDetail, long lngBillKey)
        {
            if (oDetail == null || sTable == "") return;
            DataColumnCollection oCols = TableColumns(sTable);
            for (int i = 0; i < oDetail.Count; i++)
            {
                Dictionary<string, object> oValues = ClsModelSql.Values(oDetail[i], oCols);
                oValues["HInterID"] = lngBillKey;
                // A detail whose HEntryID reads as 0 gets its 1-based list position, but only when
                // the table has that column; three new rows get 1, 2 and 3.
                if (ClsPub.isLong(ClsModelSql.GetValue(oDetail[i], "HEntryID")) == 0 && oCols.Contains("HEntryID")) oValues["HEntryID"] = i + 1;
                oCn.RunProc(ClsModelSql.InsertSql(sTable, oValues), ref ClsPub.sExeReturnInfo);
            }
        }

        private void DeleteRows(long lngBillKey)
        {
            DeleteBillSub(lngBillKey);
            DeleteBillMain(lngBillKey);
        }

        /// <summary>
        /// 删除单据明细（各明细表）
        /// </summary>
        public virtual void DeleteBillSub(long lngBillKey)
        {
            // Deletes by HInterID from each detail table whose name is set; ModifyBill blanks Sub3
            // and Sub4 around its call, so those two are skipped there.
            foreach (string sTable in new string[] { MvarItemKeySub, MvarItemKeySub2, MvarItemKeySub3, MvarItemKeySub4 })
                if (!string.IsNullOrEmpty(sTable))
                    oCn.RunProc("Delete from " + sTable + " Where HInterID=" + lngBillKey, ref ClsPub.sExeReturnInfo);
        }

        /// <summary>
        /// 删除单据表头
        /// </summary>
        public virtual void DeleteBillMain(long lngBillKey)
        {
            oCn.RunProc("Delete from " + MvarItemKey + " Where " + MainKey + "=" + lngBillKey, ref ClsPub.sExeReturnInfo);
        }

        /// <summary>
        /// 新增单据（新内码取自 CreateBillID）
        /// </summary>
        public virtual bool AddBill(ref string sReturn)
        {
            try
            {
                // An HInterID already on the header is kept; only 0 on an HInterID header draws a
                // new number from CreateBillID, which runs before the transaction begins.
                long lngBillKey = ClsPub.isLong(ClsModelSql.GetValue(Main, "HInterID"));
                if (lngBillKey == 0 && MainKey == "HInterID") lngBillKey = ClsPub.CreateBillID(BillType, ref sReturn);
                ClsModelSql.SetValue(Main, "HInterID", lngBillKey);
                // Empty bill type and subtype on the header default to this instance's BillType
                // and HBillSubType.
                if (ClsPub.isStrNull(ClsModelSql.GetValue(Main, "HBillType")) == "") ClsModelSql.SetValue(Main, "HBillType", BillType);
                if (ClsPub.isStrNull(ClsModelSql.GetValue(Main, "HBillSubType")) == "") ClsModelSql.SetValue(Main, "HBillSubType", HBillSubType);
                oCn.BeginTran();
                lngBillKey = InsertBill(lngBillKey);
                AddNewRelation(ref sReturn, lngBillKey);
                oCn.Commit();
                sReturn = "新增单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = "新增单据失败！" + e.Message;
                oCn.RollBack();
                throw;
            }
        }

        /// <summary>
        /// 修改单据：删除原有表头及第一、二明细后按原内码重新写入（第三、四明细保留；按 HItemID 的表头就地更新）
        /// </summary>
        public virtual bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                DeleteRelation(ref sReturn, lngBillKey);
                // Sub3 and Sub4 are blanked only for the DeleteBillSub call and restored in
                // finally even if it throws, so their rows survive the rewrite; an override of
                // DeleteBillSub sees the blanked fields.
                string sSub3 = MvarItemKeySub3, sSub4 = MvarItemKeySub4;
                MvarItemKeySub3 = ""; MvarItemKeySub4 = "";
                try { DeleteBillSub(lngBillKey); }
                finally { MvarItemKeySub3 = sSub3; MvarItemKeySub4 = sSub4; }
                // An HItemID header is not deleted; InsertBill then updates it in place under the
                // same key.
                if (MainKey == "HInterID") DeleteBillMain(lngBillKey);
                // Sub and Sub2 are re-inserted from the current lists, so lines removed from those
                // lists are gone after the modify.
                InsertBill(lngBillKey);
                AddNewRelation(ref sReturn, lngBillKey);
                oCn.Commit();
                sReturn = "修改单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = "修改单据失败！" + e.Message;
                oCn.RollBack();
                throw;
            }
        }

        /// <summary>
        /// 显示单据：读表头到 omodel、明细到 DetailColl
        /// </summary>
        public virtual bool ShowBill(long lngBillKey, ref string sReturn)
        {
            DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where " + MainKey + "=" + lngBillKey, MvarItemKey);
            if (Ds.Tables[0].Rows.Count == 0)
            {
                sReturn = "单据未找到！";
                return false;
            }
            ClsModelSql.Fill(Main, Ds.Tables[0].Rows[0]);
            IList oDetail = ClsModelSql.List(this, "DetailColl");
            if (oDetail != null && MvarItemKeySub != "")
            {
                oDetail.Clear();
                // The detail list must be a generic list whose element type has a parameterless
                // constructor, because each row becomes a new instance of that type.
                Type oType = oDetail.GetType().GetGenericArguments()[0];
                // Only the first detail table is loaded, ordered by HEntryID; the second detail
                // list is left as it was.
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKeySub + " Where HInterID=" + lngBillKey + " Order by HEntryID", MvarItemKeySub);
                foreach (DataRow oRow in Ds.Tables[0].Rows)
                {
                    object oSub = Activator.CreateInstance(oType);
                    ClsModelSql.Fill(oSub, oRow);
                    oDetail.Add(oSub);
                }
            }
            sReturn = "显示单据成功！";
            return true;
        }

        /// <summary>
        /// 删除单据（先撤销关联）
        /// </summary>
        public virtual bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                // The relation hook runs before any rows are deleted, while the bill's data can
                // still be read.
                DeleteRelation(ref sReturn, lngBillKey);
                DeleteRows(lngBillKey);
                oCn.Commit();
                sReturn = "删除单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = "删除单据失败！" + e.Message;
                oCn.RollBack();
                throw;
            }
        }

        /// <summary>
        /// 撤销单据对源单的关联（子类按需重写）
        /// </summary>
        public virtual void DeleteRelation(ref string sReturn, long lngBillKey)
        {
        }

        /// <summary>
        /// 写入单据对源单的关联（子类按需重写）
        /// </summary>
        public virtual void AddNewRelation(ref string sReturn, long lngBillKey)
        {
        }
    }
}
