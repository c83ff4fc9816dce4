/*
 * Saves, updates and loads a purchase order made of a header row, detail lines and link rows that
 * tie order lines to source request lines, building each SQL statement as text and running it
 * through the inherited oCn. AddBill and ModifyBill read the header from omodel, the lines from
 * DetailColl and the link rows from DetailColl_Source, so the caller must fill all three before
 * calling either one. Each save runs in one transaction that is rolled back and rethrown on any
 * error. ShowBill works the other way: it copies the stored header into omodel and rebuilds
 * DetailColl from the line table.
 */
using DBUtility;
using Model;
using Pub_Class;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace DAL
{
    /// <summary>
    /// Purchase order bill; the inherited oCn connection and the base-class helpers DeleteRelation
    /// and DeleteBillSub do the actual database work.
    /// </summary>
    public class ClsCg_POOrderBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header model. Saves read it, and ShowBill writes it field by field into the same object
        /// rather than creating a new one.
        /// </summary>
        public ClsCg_POOrderBillMain omodel = new ClsCg_POOrderBillMain();
        /// <summary>
        /// Lines written to Cg_POOrderBillSub on save. ShowBill clears this list and refills it
        /// from the table.
        /// </summary>
        public List<ClsCg_POOrderBillSub> DetailColl = new List<ClsCg_POOrderBillSub>();
        /// <summary>
        /// Used only to write Cg_POOrderBill_Extend rows; HEntryID, HSourceInterID, HSourceEntryID
        /// and HSourceQty are read from each entry. ShowBill never reloads it, so it keeps whatever
        /// the caller last put in it.
        /// </summary>
        public List<ClsCg_POOrderBillSub> DetailColl_Source = new List<ClsCg_POOrderBillSub>();
        /// <summary>
        /// Sets the inherited keys and titles. BillType "1102" is passed to CreateBillID and stored
        /// as HBillType, and HBillSubType is stored beside it.
        /// </summary>
        public ClsCg_POOrderBill()
        {
            MvarItemKeyForWeb = "h_v_Cg_POOrderBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_Cg_POOrderBillSub_ForWeb";
            MvarItemKeySub = "Cg_POOrderBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "Cg_POOrderBillMain";
            MvarReportTitle = "采购订单";
            BillType = "1102";
            HBillSubType = "1102";
        }

        /// <summary>
        /// Drops the reference to DetailColl only; omodel and DetailColl_Source are left as they
        /// are.
        /// </summary>
        ~ClsCg_POOrderBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, and turns
        /// null into an empty string; for example, it's becomes it''s.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Order matters: the header is updated first, then the base helpers run, then the lines
        /// and link rows are inserted, all in one transaction. The method either returns true or
        /// throws; it never returns false.
        /// </summary>
        public override bool ModifyBill(Int64 lngBillKey, ref String sReturn)
        {
            try
            {
                oCn.BeginTran();

                // HDate is placed inside quotes as it is, and the numeric fields are written
                // unquoted from ToString. HUpDater is the current user and HUpDateDate is the
                // server's time.
                oCn.RunProc("UpDate Cg_POOrderBillMain set" +
                "   HBillNo='" + SqlText(omodel.HBillNo) + "'" +
                ",HDate='" + omodel.HDate + "'" +
                ",HYear='" + omodel.HYear.ToString() + "'" +
                ",HPeriod='" + omodel.HPeriod.ToString() + "'" +
                ",HRemark='" + SqlText(omodel.HRemark) + "'" +
                ",HUpDater='" + SqlText(ClsPub.CurUserName) + "'" +
                ",HUpDateDate=getdate()" +
                ",HAddress='" + SqlText(omodel.HAddress) + "'" +
                ",HSSID=" + omodel.HSSID.ToString() + "" +
                ",HPSStyleID=" + omodel.HPSStyleID.ToString() + "" +
                ",HSupID=" + omodel.HSupID.ToString() + "" +
                ",HCurID=" + omodel.HCurID.ToString() + "" +
                ",HExRate=" + omodel.HExRate.ToString() + "" +
                ",HEmpID=" + omodel.HEmpID.ToString() + "" +
                ",HMangerID=" + omodel.HMangerID.ToString() + "" +
                ",HDeptID=" + omodel.HDeptID.ToString() + "" +
                ",HExplanation='" + SqlText(omodel.HExplanation) + "'" +
                ",HInnerBillNo='" + SqlText(omodel.HInnerBillNo) + "'" +

                " where HInterID=" + lngBillKey.ToString());

                // Both base calls run inside the open transaction before the new lines are
                // inserted, so a failure in either rolls back the header update as well.
                DeleteRelation(ref sReturn, lngBillKey);//删除关联字段
                DeleteBillSub(lngBillKey);

                // Makes the line and link inserts below use the key of the bill being edited,
                // whatever HInterID omodel held before.
                omodel.HInterID = lngBillKey;
                //明细
                foreach (ClsCg_POOrderBillSub oMode1Sub in this.DetailColl)
                {
                    // One insert per line, and an empty DetailColl leaves the bill with no lines.
                    // HEntryCloseDate is written in the short date format of the current culture,
                    // HCloseType becomes 1 or 0, and the source fields and HSourceQty are written
                    // as quoted text.
                    oCn.RunProc("Insert into Cg_POOrderBillSub " +
                                " (HInterID" +
                                ",HEntryID" +
                                ",HCloseMan" +
                                ",HEntryCloseDate" +
                                ",HCloseType" +
                                ",HRemark" +
                                ",HSourceInterID" +
                                ",HSourceEntryID" +
                                ",HSourceBillNo" +
                                ",HSourceBillType" +
                                ",HRelationQty" +
                                ",HRelationMoney" +
                                ",HMaterID" +
                                ",HUnitID" +
                                ",HQty" +
                                ",HPrice" +
                                ",HMoney" +
                                ",HTaxRate" +
                                ",HTaxMoney" +
                                ",HlineTotal" +
                                ",HlineTotalBB" +
                                ",HDate" +
                                ",HSourceQty)" +
                                " values(" +
                                 omodel.HInterID.ToString() +
                                "," + oMode1Sub.HEntryID.ToString() +
                                ",'" + SqlText(oMode1Sub.HCloseMan) +
                                "','" + oMode1Sub.HEntryCloseDate.ToShortDateString() +
                                "'," + Convert.ToString(oMode1Sub.HCloseType ? 1 : 0) +
                                ",'" + SqlText(oMode1Sub.HRemark) +
                                "','" + SqlText(oMode1Sub.HSourceInterID) +
                                "','" + SqlText(oMode1Sub.HSourceEntryID) +
                                "','" + SqlText(oMode1Sub.HSourceBillNo) +
                                "','" + SqlText(oMode1Sub.HSourceBillType) +
                                "'," + oMode1Sub.HRelationQty.ToString() +
                                "," + oMode1Sub.HRelationMoney.ToString() +
                                "," + oMode1Sub.HMaterID.ToString() +
                                "," + oMode1Sub.HUnitID.ToString() +
                                "," + oMode1Sub.HQty.ToString() +
                                "," + oMode1Sub.HPrice.ToString() +
                                "," + oMode1Sub.HMoney.ToString() +
                                "," + oMode1Sub.HTaxRate.ToString() +
                                "," + oMode1Sub.HTaxMoney.ToString() +
                                "," + oMode1Sub.HlineTotal.ToString() +
                                "," + oMode1Sub.HlineTotalBB.ToString() +
                                ",'" + SqlText(oMode1Sub.HDate) +
                                "','" + SqlText(oMode1Sub.HSourceQty) +
                                "') ");
                }

                //保存扩展表
                foreach (ClsCg_POOrderBillSub oMode1Sub in this.DetailColl_Source)
                {
                    // Deleting the exact (order line, request line) pair before inserting it means
                    // saving the same pair twice leaves one row, not two. Rows for pairs that are
                    // missing from DetailColl_Source are not touched by this loop.
                    oCn.RunProc("Delete from Cg_POOrderBill_Extend where HPOOrderInterID=" +
                    omodel.HInterID.ToString() + " and HPOOrderEntryID=" + oMode1Sub.HEntryID.ToString() +
                    " and HPORequestInterID='" + SqlText(oMode1Sub.HSourceInterID) + "' and HPORequestEntryID='" + SqlText(oMode1Sub.HSourceEntryID) + "'");

                    // The link row's HQty takes the line's HSourceQty text, and HEntryID becomes
                    // HPOOrderEntryID.
                    oCn.RunProc("Insert into Cg_POOrderBill_Extend " +
                    " (HPOOrderInterID,HPOOrderEntryID,HPORequestInterID,HPORequestEntryID,HQty) values(" +
                    omodel.HInterID.ToString() +
                    "," + oMode1Sub.HEntryID.ToString() +
                    ",'" + SqlText(oMode1Sub.HSourceInterID) +
                    "','" + SqlText(oMode1Sub.HSourceEntryID) +
                    "','" + SqlText(oMode1Sub.HSourceQty) +
                    "') ");
                }

                // The message is set before Commit; if Commit throws, the catch block replaces it
                // with the exception text.
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // sReturn carries the error text, and the rethrow still reaches the caller after
                // the rollback.
                sReturn = e.Message;
                oCn.RollBack();
                throw e;
            }
        }

        /// <summary>
        /// Same save path as ModifyBill, but it inserts a new header and stamps HMaker and
        /// HMakeDate in place of the updater fields.
        /// </summary>
        public override bool AddBill(ref String sReturn)
        {
            try
            {
                // The new key is taken before BeginTran, so this call runs outside the
                // transaction. Its status text goes to ClsPub.sExeReturnInfo, not to sReturn.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);

                oCn.BeginTran();
                // HBillType and HBillSubType come from the constructor values, not from omodel.
                // HYear and HPeriod are written unquoted here.
                oCn.RunProc("Insert Into Cg_POOrderBillMain" +
                "   (HBillType,HBillSubType" +
                ",HInterID" +
                ",HBillNo" +
                ",HDate" +
                ",HYear" +
                ",HPeriod" +
                ",HRemark" +
                ",HMaker" +
                ",HMakeDate" +
                ",HAddress" +
                ",HSSID" +
                ",HPSStyleID" +
                ",HSupID" +
                ",HCurID" +
                ",HExRate" +
                ",HEmpID" +
                ",HMangerID" +
                ",HDeptID" +
                ",HExplanation" +
                ",HInnerBillNo" +
                ")  values('" + BillType +
                "','" + HBillSubType + "'" +
                "," + omodel.HInterID.ToString() + "" +
                ",'" + SqlText(omodel.HBillNo) + "'" +
                ",'" + omodel.HDate + "', " +
                "" + omodel.HYear.ToString() +
                "," + omodel.HPeriod.ToString() +
                ",'" + SqlText(omodel.HRemark) +
                "','" + SqlText(ClsPub.CurUserName) +
                "',getdate()" +
                ",'" + SqlText(omodel.HAddress) +
                "'," + omodel.HSSID.ToString() +
                "," + omodel.HPSStyleID.ToString() +
                "," + omodel.HSupID.ToString() +
                "," + omodel.HCurID.ToString() +
                "," + omodel.HExRate.ToString() +
                ", " + omodel.HEmpID.ToString() +
                "," + omodel.HMangerID.ToString() +
                "," + omodel.HDeptID.ToString() +
                ",'" + SqlText(omodel.HExplanation) +
                "','" + SqlText(omodel.HInnerBillNo) +
                "') ");

                //明细
                foreach (ClsCg_POOrderBillSub oMode1Sub in this.DetailColl)
                {
                    // Uses the same column list and value formatting as the line insert in
                    // ModifyBill, keyed by the key that was just created.
                    oCn.RunProc("Insert into Cg_POOrderBillSub " +
                                " (HInterID" +
                                ",HEntryID" +
                                ",HCloseMan" +
                                ",HEntryCloseDate" +
                                ",HCloseType" +
                                ",HRemark" +
                                ",HSourceInterID" +
                                ",HSourceEntryID" +
                                ",HSourceBillNo" +
                                ",HSourceBillType" +
                                ",HRelationQty" +
                                ",HRelationMoney" +
                                ",HMaterID" +
                                ",HUnitID" +
                                ",HQty" +
                                ",HPrice" +
                                ",HMoney" +
                                ",HTaxRate" +
                                ",HTaxMoney" +
                                ",HlineTotal" +
                                ",HlineTotalBB" +
                                ",HDate" +
                                ",HSourceQty)" +
                                " values(" +
                                 omodel.HInterID.ToString() +
                                "," + oMode1Sub.HEntryID.ToString() +
                                ",'" + SqlText(oMode1Sub.HCloseMan) +
                                "','" + oMode1Sub.HEntryCloseDate.ToShortDateString() +
                                "'," + Convert.ToString(oMode1Sub.HCloseType ? 1 : 0) +
                                ",'" + SqlText(oMode1Sub.HRemark) +
                                "','" + SqlText(oMode1Sub.HSourceInterID) +
                                "','" + SqlText(oMode1Sub.HSourceEntryID) +
                                "','" + SqlText(oMode1Sub.HSourceBillNo) +
                                "','" + SqlText(oMode1Sub.HSourceBillType) +
                                "'," + oMode1Sub.HRelationQty.ToString() +
                                "," + oMode1Sub.HRelationMoney.ToString() +
                                "," + oMode1Sub.HMaterID.ToString() +
                                "," + oMode1Sub.HUnitID.ToString() +
                                "," + oMode1Sub.HQty.ToString() +
                                "," + oMode1Sub.HPrice.ToString() +
                                "," + oMode1Sub.HMoney.ToString() +
                                "," + oMode1Sub.HTaxRate.ToString() +
                                "," + oMode1Sub.HTaxMoney.ToString() +
                                "," + oMode1Sub.HlineTotal.ToString() +
                                "," + oMode1Sub.HlineTotalBB.ToString() +
                                ",'" + SqlText(oMode1Sub.HDate) +
                                "','" + SqlText(oMode1Sub.HSourceQty) +
                                "') ");
                }

                //保存扩展表
                foreach (ClsCg_POOrderBillSub oMode1Sub in this.DetailColl_Source)
                {
                    // On a new bill there are normally no rows to remove yet; the delete still
                    // turns a repeated pair within DetailColl_Source into a single row.
                    oCn.RunProc("Delete from Cg_POOrderBill_Extend where HPOOrderInterID=" +
                    omodel.HInterID.ToString() + " and HPOOrderEntryID=" + oMode1Sub.HEntryID.ToString() +
                    " and HPORequestInterID='" + SqlText(oMode1Sub.HSourceInterID) + "' and HPORequestEntryID='" + SqlText(oMode1Sub.HSourceEntryID) + "'");

                    // Same link row layout as in ModifyBill.
                    oCn.RunProc("Insert into Cg_POOrderBill_Extend " +
                    " (HPOOrderInterID,HPOOrderEntryID,HPORequestInterID,HPORequestEntryID,HQty) values(" +
                    omodel.HInterID.ToString() +
                    "," + oMode1Sub.HEntryID.ToString() +
                    ",'" + SqlText(oMode1Sub.HSourceInterID) +
                    "','" + SqlText(oMode1Sub.HSourceEntryID) +
                    "','" + SqlText(oMode1Sub.HSourceQty) +
                    "') ");
                }

                sReturn = "新增单据成功！";

                // The header, lines and link rows become visible together only at this commit.
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // Rolls back the inserts. The key allocated before BeginTran is not part of this
                // transaction.
                sReturn = e.Message;
                oCn.RollBack();
                throw e;
            }
        }

        /// <summary>
        /// Reads without a transaction. If no header row exists it returns false and leaves omodel
        /// and DetailColl as they were.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref String sReturn)
        {
            try
            {
                DataSet DS = oCn.RunProcReturn("Select * from Cg_POOrderBillMain Where HInterID=" + lngBillKey.ToString(), "Cg_POOrderBillMain");
                if (DS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only the first matching row is used. Fields read with ToString().Trim() turn a
                // database NULL into an empty string, because DBNull prints as empty.
                omodel.HYear = ClsPub.isLong(DS.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(DS.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(DS.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = DS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(DS.Tables[0].Rows[0]["HBillStatus"]);

                // Approval flow fields are loaded here, although neither save method writes them.
                omodel.HCheckItemNowID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckFlowID"]);

                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = DS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = DS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = DS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = DS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = DS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = DS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = DS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = DS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = DS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = DS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                // HCloseType is converted to a bool here, while the date and user columns around
                // it are kept as trimmed text.
                omodel.HCloseType = ClsPub.isBool(DS.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = DS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = DS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HAddress = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HAddress"]);
                omodel.HSSID = ClsPub.isLong(DS.Tables[0].Rows[0]["HSSID"]);
                omodel.HPSStyleID = ClsPub.isLong(DS.Tables[0].Rows[0]["HPSStyleID"]);
                omodel.HSupID = ClsPub.isLong(DS.Tables[0].Rows[0]["HSupID"]);
                omodel.HCurID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCurID"]);
                omodel.HExRate = ClsPub.isSingle(DS.Tables[0].Rows[0]["HExRate"]);
                omodel.HEmpID = ClsPub.isLong(DS.Tables[0].Rows[0]["HEmpID"]);
                omodel.HMangerID = ClsPub.isLong(DS.Tables[0].Rows[0]["HMangerID"]);
                omodel.HDeptID = ClsPub.isLong(DS.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HInnerBillNo"]);

                // The query has no ORDER BY, so the lines come back in whatever order the database
                // returns them.
                DataSet DS1 = oCn.RunProcReturn("Select * from Cg_POOrderBillSub Where HInterID=" + lngBillKey.ToString(), "Cg_POOrderBillSub");

                // The list is cleared only after the header has been found, so a missing bill
                // keeps the previous lines.
                DetailColl.Clear();
                for (int iLoop = 0; iLoop < DS1.Tables[0].Rows.Count; iLoop++)
                {
                    ClsCg_POOrderBillSub oModelSub = new ClsCg_POOrderBillSub();

                    oModelSub.HInterID = ClsPub.isLong(DS1.Tables[0].Rows[iLoop]["HInterID"]);
                    oModelSub.HEntryID = ClsPub.isLong(DS1.Tables[0].Rows[iLoop]["HEntryID"]);
                    oModelSub.HSourceInterID = ClsPub.isStrNull(DS1.Tables[0].Rows[iLoop]["HSourceInterID"]);
                    oModelSub.HSourceEntryID = ClsPub.isStrNull(DS1.Tables[0].Rows[iLoop]["HSourceEntryID"]);
                    oModelSub.HSourceBillType = DS1.Tables[0].Rows[iLoop]["HSourceBillType"].ToString().Trim();
                    oModelSub.HSourceBillNo = DS1.Tables[0].Rows[iLoop]["HSourceBillNo"].ToString().Trim();
                    // Quantities and amounts are read as doubles; HTaxRate, like HExRate in the
                    // header, is read as a single.
                    oModelSub.HRelationQty = ClsPub.isDoule(DS1.Tables[0].Rows[iLoop]["HRelationQty"]);
                    oModelSub.HRelationMoney = ClsPub.isDoule(DS1.Tables[0].Rows[iLoop]["HRelationMoney"]);
                    oModelSub.HCloseMan = ClsPub.isStrNull(DS1.Tables[0].Rows[iLoop]["HCloseMan"]);
                    oModelSub.HCloseType = ClsPub.isBool(DS1.Tables[0].Rows[iLoop]["HCloseType"]);
                    oModelSub.HEntryCloseDate = ClsPub.isDate(DS1.Tables[0].Rows[iLoop]["HEntryCloseDate"]);
                    oModelSub.HRemark = DS1.Tables[0].Rows[iLoop]["HRemark"].ToString().Trim();
                    oModelSub.HMaterID = ClsPub.isLong(DS1.Tables[0].Rows[iLoop]["HMaterID"]);
                    oModelSub.HUnitID = ClsPub.isLong(DS1.Tables[0].Rows[iLoop]["HUnitID"]);
                    oModelSub.HQty = ClsPub.isDoule(DS1.Tables[0].Rows[iLoop]["HQty"]);
                    oModelSub.HPrice = ClsPub.isDoule(DS1.Tables[0].Rows[iLoop]["HPrice"]);
                    oModelSub.HMoney = ClsPub.isDoule(DS1.Tables[0].Rows[iLoop]["HMoney"]);
                    oModelSub.HTaxRate = ClsPub.isSingle(DS1.Tables[0].Rows[iLoop]["HTaxRate"]);
                    oModelSub.HTaxMoney = ClsPub.isDoule(DS1.Tables[0].Rows[iLoop]["HTaxMoney"]);
                    oModelSub.HlineTotal = ClsPub.isDoule(DS1.Tables[0].Rows[iLoop]["HlineTotal"]);
                    oModelSub.HlineTotalBB = ClsPub.isDoule(DS1.Tables[0].Rows[iLoop]["HlineTotalBB"]);
                    // HDate and HSourceQty are kept as strings, matching how the save methods
                    // write them as quoted text.
                    oModelSub.HDate = ClsPub.isStrNull(DS1.Tables[0].Rows[iLoop]["HDate"]);
                    oModelSub.HSourceQty = ClsPub.isStrNull(DS1.Tables[0].Rows[iLoop]["HSourceQty"]);
                    DetailColl.Add(oModelSub);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // Nothing needs rolling back on this path because no transaction was opened.
                sReturn = e.Message;
                throw e;
            }
        }
        
    }
}
