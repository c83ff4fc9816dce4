/*
 * Checks the source-bill list classes derived from Cls_S_Xt_BaseBill against seeded bills.
 * AddBills inserts, once per process, master records and bills in the states each list should show
 * or hide. One test instantiates every subclass and checks that its views expose hmainid, hsubid
 * and 单据号. Another compares specific lists with the seeded states. The Refresh tests cancel or
 * pick rows in the list dialog through DialogDriver and read the chosen keys back from
 * oBillSelectColl or oBillSelectColl2.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Pub_Class;
using SQLHelper;
using Xunit;

namespace DAL.Tests
{
    /// <summary>
    /// 源单列表（job 5）：各 Cls_S_… 类按其视图与条件列出源单，选中的行经 Refresh 交回 oBillSelectColl
    /// </summary>
    [Collection("db")]
    public class SourceListTests
    {
        static readonly object oLock = new object();
        static bool bData;

        /// <summary>
        /// Runs each statement in order on a single ClsCN.
        /// </summary>
        static void Sql(params string[] sSqls)
        {
            ClsCN oCn = new ClsCN();
            foreach (string s in sSqls) oCn.RunProc(s);
        }

        /// <summary>
        /// 各单据：审核过的、未审核的、已关闭或已完成的，以便看到类的条件
        /// </summary>
        static void AddBills()
        {
            lock (oLock)
            {
                if (bData) return;
                // Every seeded bill number starts with HV-, which lets the tests ignore other rows
                // in the shared tables. ICMO 910033 counts as fully received through entry 910034,
                // whose FICMOInterID is 910033 and whose quantity equals its 5.
                Sql("insert into Gy_Supplier (HItemID, HNumber, HName) values (9101, 'HV-S01', '华东供应商')",
                    "insert into Gy_Customer (HItemID, HNumber, HName) values (9101, 'HV-C01', '华南客户')",
                    "insert into Gy_Material (HItemID, HNumber, HName, HModel) values (9101, 'HV-M01', '齿轮箱', 'GB-1')",
                    "insert into Gy_Unit (HItemID, HNumber, HName) values (9101, 'HV-U01', '台')",
                    // 采购订单：一张审核过（两行，第二行已行关闭另加一行），一张未审核
                    "insert into Cg_POOrderBillMain (HInterID, HBillNo, HDate, HBillType, HSupID, HChecker) values (910001, 'HV-PO-001', '2026-01-05', '1102', 9101, 'admin')",
                    "insert into Cg_POOrderBillSub (HInterID, HEntryID, HMaterID, HUnitID, HQty) values (910001, 1, 9101, 9101, 10)",
                    "insert into Cg_POOrderBillSub (HInterID, HEntryID, HMaterID, HUnitID, HQty) values (910001, 2, 9101, 9101, 20)",
                    "insert into Cg_POOrderBillSub (HInterID, HEntryID, HMaterID, HUnitID, HQty, HCloseMan) values (910001, 3, 9101, 9101, 30, 'admin')",
                    "insert into Cg_POOrderBillMain (HInterID, HBillNo, HDate, HBillType, HSupID) values (910002, 'HV-PO-002', '2026-01-06', '1102', 9101)",
                    "insert into Cg_POOrderBillSub (HInterID, HEntryID, HMaterID, HQty) values (910002, 1, 9101, 5)",
                    "insert into Cg_POOrderBillMain (HInterID, HBillNo, HDate, HBillType, HSupID, HChecker) values (910003, 'HV-PO-003', '2026-01-06', '1102', 9101, 'admin')",
                    "insert into Cg_POOrderBillSub (HInterID, HEntryID, HMaterID, HUnitID, HQty) values (910003, 1, 9101, 9101, 6)",
                    // 仓库单据同表：销售出库（往来单位为客户）与采购入库（往来单位为供应商）
                    "insert into Kf_ICStockBillMain (HInterID, HBillNo, HDate, HBillType, HSupID, HChecker) values (910011, 'HV-SO-001', '2026-01-07', '1205', 9101, 'admin')",
                    "insert into Kf_ICStockBillSub (HInterID, HEntryID, HMaterID, HQty) values (910011, 1, 9101, 3)",
                    "insert into Kf_ICStockBillMain (HInterID, HBillNo, HDate, HBillType, HSupID, HChecker) values (910012, 'HV-PI-001', '2026-01-07', '1201', 9101, 'admin')",
                    "insert into Kf_ICStockBillSub (HInterID, HEntryID, HMaterID, HQty) values (910012, 1, 9101, 4)",
                    // K3 销售订单
                    "insert into t_Organization (FItemID, FNumber, FName) values (9101, 'HV-KC01', 'K3客户')",
                    "insert into SEOrder (FInterID, FBillNo, Fdate, FTranType, FCustID) values (910021, 'HV-SEORD-001', '2026-01-08', 81, 9101)",
                    "insert into SEOrderEntry (FInterID, FEntryID, FItemID, Fauxqty) values (910021, 1, 9101, 8)",
                    // K3 生产任务单：下达未入库、已结案、下达且已全部入库
                    "insert into ICMO (FInterID, FBillNo, FStatus, Fauxqty, FItemID) values (910031, 'HV-MO-001', 1, 10, 9101)",
                    "insert into ICMO (FInterID, FBillNo, FStatus, Fauxqty, FItemID) values (910032, 'HV-MO-002', 3, 10, 9101)",
                    "insert into ICMO (FInterID, FBillNo, FStatus, Fauxqty, FItemID) values (910033, 'HV-MO-003', 1, 5, 9101)",
                    "insert into ICStockBill (FInterID, FBillNo, FTranType) values (910034, 'HV-CIN-001', 2)",
                    "insert into ICStockBillEntry (FInterID, FEntryID, FItemID, Fauxqty, FICMOInterID) values (910034, 1, 9101, 5, 910033)",
                    // 工序计划单：第二道工序已全部转出
                    "insert into Sc_ProcessPlanMain (HInterID, HBillNo, HDate, HPlanQty, HChecker) values (910041, 'HV-PP-001', '2026-01-09', 10, 'admin')",
                    "insert into Sc_ProcessPlanSub (HInterID, HEntryID, HRelationQty) values (910041, 1, 0)",
                    "insert into Sc_ProcessPlanSub (HInterID, HEntryID, HRelationQty) values (910041, 2, 10)");
                bData = true;
            }
        }

        /// <summary>
        /// 调用方的用法：未给显示列时显示全部列，条件以 where 开头
        /// </summary>
        static DataTable List(Cls_S_Xt_BaseBill oList, string sWhere = " where 1=1 ")
        {
            // An empty column list is replaced by *, so every column of the view comes back.
            if (oList.sShowItemSql.Trim() == "") oList.sShowItemSql = " * ";
            // sExeReturnInfo is cleared so that the failure message shows only this call's error.
            // A null DataSet marks failure.
            ClsPub.sExeReturnInfo = "";
            DataSet oDs = oList.DisSourceBillList(sWhere);
            Assert.True(oDs != null, oList.GetType().Name + "：" + ClsPub.sExeReturnInfo);
            return oDs.Tables[0];
        }

        static List<string> Rows(DataTable dt, string sCol)
        {
            // Returns the column's cell values as strings in row order; DBNull becomes an empty
            // string.
            return dt.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[sCol])).ToList();
        }

        [Fact]
        public void EveryListQueriesItsViewWithTheColumnsRefreshReads()
        {
            AddBills();
            // IsSubclassOf also finds indirect subclasses. The count of 43 must change whenever a
            // list class is added or removed.
            List<Type> oTypes = typeof(Cls_S_Xt_BaseBill).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(Cls_S_Xt_BaseBill))).ToList();
            Assert.Equal(43, oTypes.Count);
            List<string> oErrors = new List<string>();
            DialogDriver.Run(() =>
            {
                foreach (Type t in oTypes)
                {
                    // Failures are collected rather than asserted, so one run reports every broken
                    // class.
                    try
                    {
                        // Each class needs a public parameterless constructor for
                        // Activator.CreateInstance.
                        Cls_S_Xt_BaseBill oList = (Cls_S_Xt_BaseBill)Activator.CreateInstance(t);
                        DataTable dt = List(oList);
                        foreach (string sCol in new[] { "hmainid", "hsubid", "单据号" })
                            if (!dt.Columns.Contains(sCol)) oErrors.Add(t.Name + " 的视图没有列 " + sCol);
                        // 第二列表（Refresh2、Refresh_A3 所开）
                        if (oList.ViewName2 == "") continue;
                        // The second list is checked the same way, with its own column list.
                        if (oList.sShowItemSql2.Trim() == "") oList.sShowItemSql2 = " * ";
                        DataSet oDs = oList.DisSourceBillList2(" where 1=1 ");
                        // A null DataSet is recorded, with sExeReturnInfo as the reason.
                        if (oDs == null) { oErrors.Add(t.Name + " 的第二列表：" + ClsPub.sExeReturnInfo); continue; }
                        foreach (string sCol in new[] { "hmainid", "hsubid", "单据号" })
                            if (!oDs.Tables[0].Columns.Contains(sCol)) oErrors.Add(t.Name + " 的第二视图没有列 " + sCol);
                    }
                    catch (Exception e)
                    {
                        oErrors.Add(t.Name + "：" + e.Message);
                    }
                }
            });
            Assert.True(oErrors.Count == 0, string.Join("\n", oErrors));
        }

        [Fact]
        public void ListsShowTheBillsTheirConditionsLetThrough()
        {
            AddBills();
            DialogDriver.Run(() =>
            {
                DataTable dt = List(new Cls_S_Cg_POOrderBill());
                List<string> oPO = Rows(dt, "单据号").Where(s => s.StartsWith("HV-PO")).OrderBy(s => s).ToList();
                // HV-PO-001 appears twice, for rows 1 and 2. Its row 3 has HCloseMan set,
                // HV-PO-002 has no checker, and HV-PO-003 has one checked row.
                Assert.Equal(new[] { "HV-PO-001", "HV-PO-001", "HV-PO-003" }, oPO);   // 未审核的单据与已行关闭的行不列出
                Assert.Equal("华东供应商", dt.Rows.Cast<DataRow>().First(r => Convert.ToString(r["单据号"]) == "HV-PO-001")["供应商"]);

                // Sell-out and purchase-in bills share Kf_ICStockBillMain. Type 1205 must show in
                // this list, and type 1201 only in the purchase-in list.
                dt = List(new Cls_S_Kf_SellOutBill());
                Assert.Contains("HV-SO-001", Rows(dt, "单据号"));
                Assert.DoesNotContain("HV-PI-001", Rows(dt, "单据号"));
                // Gy_Supplier and Gy_Customer both hold ID 9101, so 华南客户 shows that the sell-out
                // view resolves HSupID against the customer table.
                Assert.Equal("华南客户", dt.Rows.Cast<DataRow>().First(r => Convert.ToString(r["单据号"]) == "HV-SO-001")["客户"]);
                Assert.Equal(new[] { "HV-PI-001" }, Rows(List(new Cls_S_Kf_POStockInBill()), "单据号").Where(s => s.StartsWith("HV-")));

                dt = List(new Cls_S_K3_SeOrderBillList(), " where 单据号 like 'HV-%' ");
                // Single fails unless exactly one HV- order is listed.
                Assert.Equal("K3客户", dt.Rows.Cast<DataRow>().Single()["客户"]);

                // 任务单：已结案、已全部入库的不列出
                Assert.Equal(new[] { "HV-MO-001" }, Rows(List(new Cls_S_K3_ICMOList()), "单据号").Where(s => s.StartsWith("HV-")));

                // 工序计划：已全部转出的工序不列出
                dt = List(new Cls_S_Sc_ProcessPlan(), " where 单据号 = 'HV-PP-001' ");
                // Entry 2's HRelationQty of 10 equals the plan quantity of 10, so only entry 1
                // remains.
                Assert.Equal(new[] { "1" }, Rows(dt, "hsubid"));
            });
        }

        /// <summary>
        /// 如用户在列表中只点选部分行（单据号 + 空格 + hsubid）：列出的行须多于选中的
        /// </summary>
        static void Pick(Pub_Control.frmHlpBillList f, params string[] sKeys)
        {
            // At least three listed rows keep the picked keys a strict subset, so Refresh must
            // return only the selected rows and not the whole list.
            Assert.True(f.grdMain.Rows.Count >= 3, "列表只有 " + f.grdMain.Rows.Count + " 行");
            f.grdMain.ClearSelection();
            // A row's key is its bill number and hsubid joined by a space; both columns are
            // located by name through Fun_GetCol. Rows whose key is not in sKeys end up
            // deselected.
            foreach (System.Windows.Forms.DataGridViewRow r in f.grdMain.Rows)
                r.Selected = sKeys.Contains(r.Cells[f.Fun_GetCol("单据号")].Value + " " + r.Cells[f.Fun_GetCol("hsubid")].Value);
            DialogDriver.Click(f, "确定");
        }

        [Fact]
        public void RefreshHandsThePickedRowsOn()
        {
            AddBills();
            Cls_S_Cg_POOrderBill oList = new Cls_S_Cg_POOrderBill();
            // bCancel starts true, so the later assertion proves that Refresh actually returned
            // false.
            bool bCancel = true, bOK = false;
            DialogDriver.Run(() =>
            {
                // Each handler is armed just before the Refresh that opens the dialog. The first
                // handler cancels, so that Refresh returns false.
                DialogDriver.OnDialog<Pub_Control.frmHlpBillList>(f => DialogDriver.Click(f, "取消"));
                bCancel = oList.Refresh(" where 单据号 like 'HV-PO%' ");
                DialogDriver.OnDialog<Pub_Control.frmHlpBillList>(f => Pick(f, "HV-PO-001 2", "HV-PO-003 1"));
                bOK = oList.Refresh(" where 单据号 like 'HV-PO%' ");
            });
            Assert.False(bCancel);
            Assert.True(bOK);
            // The filter lists rows 1 and 2 of HV-PO-001 and row 1 of HV-PO-003. Picking two rows
            // gives main IDs from HInterID, sub IDs from the entry number and bill type 1102,
            // sorted so that order does not matter.
            Assert.Equal(new[] { "HV-PO-001 910001 2 1102", "HV-PO-003 910003 1 1102" },
                oList.oBillSelectColl.Select(o => o.BillNo + " " + o.BillMainID + " " + o.BillSubID + " " + o.BillType).OrderBy(x => x));
        }

        [Fact]
        public void RefreshA3HandsOnTheA3OrdersStringKeys()
        {
            // A3 销售订单：审核过的（三行）、未审核的
            Sql("insert into A3SeOrder (BillNo, BillDate, CustCode, Checker) values ('HV-A3-001', '2026-01-10', 'C01', 'admin')",
                "insert into A3SeOrderEntry (BillNo, RowNo, ItemCode, Qty) values ('HV-A3-001', 1, 'M01', 2)",
                "insert into A3SeOrderEntry (BillNo, RowNo, ItemCode, Qty) values ('HV-A3-001', 2, 'M02', 3)",
                "insert into A3SeOrderEntry (BillNo, RowNo, ItemCode, Qty) values ('HV-A3-001', 3, 'M03', 5)",
                "insert into A3SeOrder (BillNo, BillDate, CustCode) values ('HV-A3-002', '2026-01-11', 'C01')",
                "insert into A3SeOrderEntry (BillNo, RowNo, ItemCode, Qty) values ('HV-A3-002', 1, 'M01', 4)");
            Cls_S_Xs_SeOrderBill oList = new Cls_S_Xs_SeOrderBill();
            bool bOK = false;
            DialogDriver.Run(() =>
            {
                // Rows 1 and 3 of HV-A3-001 are picked, and row 2 stays unselected.
                DialogDriver.OnDialog<Pub_Control.frmHlpBillList>(f => Pick(f, "HV-A3-001 1", "HV-A3-001 3"));
                bOK = oList.Refresh_A3(" where 单据号 like 'HV-A3%' ");
            });
            Assert.True(bOK);
            // Refresh_A3 fills oBillSelectColl2 and leaves oBillSelectColl empty. The A3 keys are
            // strings, so the bill number serves as main ID and the row number as sub ID, with
            // type A3_Order.
            Assert.Empty(oList.oBillSelectColl);
            Assert.Equal(new[] { "HV-A3-001 HV-A3-001 1 A3_Order", "HV-A3-001 HV-A3-001 3 A3_Order" },
                oList.oBillSelectColl2.Select(o => o.BillNo + " " + o.BillMainID + " " + o.BillSubID + " " + o.BillType).OrderBy(x => x));
        }
    }
}
