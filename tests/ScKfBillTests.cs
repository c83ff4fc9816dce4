/*
 * Tests the production (Sc) and warehouse (Kf/KF) bill classes against the database in the xUnit
 * collection "db", so they run one after another with other tests of that collection. Bills()
 * finds the bill classes by reflection. The broad test passes each one with a skip list to
 * BillRoundTrip.Run. The other tests build particular bills and call AddBill, CheckBill,
 * ModifyBill, DeleteBill or ShowBill. They then read the tables back through Query to check
 * headers, details and the source entries' HRelationQty. Some tests seed rows with fixed HInterIDs
 * through Exec before calling the bill class.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using DBUtility;
using Model;
using Pub_Class;
using Xunit;

namespace DAL.Tests
{
    /// <summary>
    /// 生产（Sc）、仓库（Kf）单据：本系统表上的新增、显示、修改、删除，排产单，源单关联量与其规则
    /// </summary>
    [Collection("db")]
    public class ScKfBillTests
    {
        //排产单按派工批次（HRelationInterID）新增、显示，单独测试
        static readonly Type[] SortBills = { typeof(ClsSc_WorkBillAutoSortBill), typeof(ClsSc_WorkBillMonthSortBill) };
        //新增只写表头的单据：工序移转单（数量在表头，修改时清明细）、日计划结案（显示只读表头）；明细实体没有成员的单据同样只做表头
        static readonly Type[] HeadOnly = { typeof(ClsSc_ProcessMoveBill), typeof(ClsSc_ICMOSortCloseBill) };
        //修改时不改单据号的单据：用备注检验修改
        static readonly Type[] KeepBillNo = { typeof(ClsSc_ICMOPauseBill), typeof(ClsSc_ICMOSortChangeBill), typeof(ClsSc_PlanPriceBill) };
        //单据类自己写入的制单人、制单日期、单据类型，不取样例值
        static readonly string[] Own = { "HMaker", "HMakeDate", "HBillType", "HBillSubType" };

        /// <summary>
        /// Keeps concrete subclasses of ClsXt_BaseBill from the assembly that holds ClsUser. Names
        /// must start with ClsSc_, ClsKf_ or ClsKF_, and names ending "_K3" are left out. Each
        /// candidate is instantiated to test its MvarItemKey table, so it needs a parameterless
        /// constructor that does not throw. Sorting by name keeps failure lists in a stable order,
        /// and the query runs again on each enumeration.
        /// </summary>
        public static IEnumerable<Type> Bills()
        {
            return typeof(ClsUser).Assembly.GetTypes()
                .Where(t => t.IsSubclassOf(typeof(ClsXt_BaseBill)) && !t.IsAbstract && !t.Name.EndsWith("_K3")
                    && (t.Name.StartsWith("ClsSc_") || t.Name.StartsWith("ClsKf_") || t.Name.StartsWith("ClsKF_"))
                    && ProductTable(((ClsXt_BaseBill)Activator.CreateInstance(t)).MvarItemKey))
                .OrderBy(t => t.Name);
        }

        static bool ProductTable(string sTable)
        {
            // Prefix tests are case-sensitive: "Kf_ICStockBillMain" passes, while "kf_..." or
            // "Xt_..." does not.
            return sTable.StartsWith("Sc_") || sTable.StartsWith("Kf_") || sTable.StartsWith("KF_");
        }

        static bool HeadOnlyBill(Type t)
        {
            // A bill counts as header-only when it is listed in HeadOnly, has no public DetailColl
            // field, or its detail element type has no writable property. All() is true on a type
            // with no properties at all.
            FieldInfo f = t.GetField("DetailColl");
            // DetailColl's type is expected to be generic with the element type as its first
            // argument.
            return HeadOnly.Contains(t) || f == null
                || f.FieldType.GetGenericArguments()[0].GetProperties().All(p => !p.CanWrite);
        }

        static DataTable Query(string sSql)
        {
            // Each call creates its own ClsCN and returns the first table of the result set, named
            // "t".
            return new SQLHelper.ClsCN().RunProcReturn(sSql, "t").Tables[0];
        }

        static void Exec(string sSql)
        {
            new SQLHelper.ClsCN().RunProc(sSql);
        }

        [Fact]
        public void EveryScKfBillAddsShowsModifiesAndDeletes()
        {
            // Failures are collected rather than asserted one by one, so a single run reports
            // every failing class.
            List<string> oFailures = new List<string>();
            // Sort bills are keyed by batch rather than by their own HInterID, so the separate
            // tests below cover them.
            List<Type> oBills = Bills().Where(t => !SortBills.Contains(t)).ToList();
            foreach (Type oType in oBills)
            {
                string sError;
                List<string> oSkip = new List<string>(Own);
                // Header-only bills skip DetailColl, so the round trip does not compare details
                // these classes do not store.
                if (HeadOnlyBill(oType)) oSkip.Add("DetailColl");
                // These bills keep their bill number on modify, so HBillNo is skipped and the
                // change is checked through another field.
                if (KeepBillNo.Contains(oType)) oSkip.Add("HBillNo");
                // An exception becomes a failure line prefixed with the class name, so one class
                // cannot stop the loop.
                try { sError = BillRoundTrip.Run(oType, oSkip); }
                catch (Exception e) { sError = oType.Name + ": " + e.Message; }
                if (sError != null) oFailures.Add(sError);
            }
            // Guards against the reflection filter quietly matching too few classes, which would
            // let the failure check pass on almost nothing.
            Assert.True(oBills.Count > 40, "只找到 " + oBills.Count + " 个单据类");
            Assert.True(oFailures.Count == 0, oFailures.Count + " / " + oBills.Count + "\n" + string.Join("\n", oFailures));
        }

        [Fact]
        public void SortBillsAddABatchShowItAndClearTheUnlockedRows()
        {
            string sReturn = "";
            // CurUserName is static, shared state that the bill classes can read.
            ClsPub.CurUserName = "排产员";
            ClsSc_WorkBillAutoSortBill oAuto = new ClsSc_WorkBillAutoSortBill();
            oAuto.MainColl.Add(new ClsSc_WorkBillAutoSortBillMain { HInterID = 91001, HBillNo = "PC1", HDate = DateTime.Today, HDeptID = 71, HICMOInterID = 5, HMaterID = 3, HPlanQty = 120, HSourceID = 2, HYX = "",
                HPlanBeginDate = DateTime.Today, HPlanEndDate = DateTime.Today, HLastBeginDate = DateTime.Today, HLastEndDate = DateTime.Today, HOrderCommitDate = DateTime.Today });
            oAuto.DetailColl.Add(new ClsSc_WorkBillAutoSortBillSub { HEntryID = 1, HDate = DateTime.Today, HMasterDate = DateTime.Today, HBTimes = DateTime.Today, HETimes = DateTime.Today, HQty = 60 });
            // 71 matches the header's HDeptID, and 8801 becomes the batch number that the later
            // GetRelationInterIDByDept(71) check expects back.
            Assert.True(oAuto.AddBill(71, 8801, ref sReturn), sReturn);
            ClsSc_WorkBillMonthSortBill oMonth = new ClsSc_WorkBillMonthSortBill();
            oMonth.MainColl.Add(new ClsSc_WorkBillMonthSortBillMain { HInterID = 92001, HBillNo = "YP1", HDate = DateTime.Today, HDeptID = 71, HICMOInterID = 5, HPlanQty = 300,
                HPlanBeginDate = DateTime.Today, HPlanEndDate = DateTime.Today, HLastBeginDate = DateTime.Today, HLastEndDate = DateTime.Today, HOrderCommitDate = DateTime.Today });
            Assert.True(oMonth.AddBill(71, 8802, ref sReturn), sReturn);

            ClsSc_WorkBillAutoSortBill oShow = new ClsSc_WorkBillAutoSortBill();
            // ShowBill is given the batch number 8801, not the header's HInterID 91001.
            Assert.True(oShow.ShowBill(8801, ref sReturn), sReturn);
            Assert.Equal("PC1", oShow.MainColl.Single().HBillNo);
            Assert.Equal(120d, oShow.MainColl.Single().HPlanQty);
            Assert.Equal(60L, oShow.DetailColl.Single().HQty);
            Assert.Equal(8801L, oShow.GetRelationInterIDByDept(71));
            ClsSc_WorkBillMonthSortBill oShowMonth = new ClsSc_WorkBillMonthSortBill();
            Assert.True(oShowMonth.ShowBill(8802, ref sReturn), sReturn);
            Assert.Equal(300d, oShowMonth.MainColl.Single().HPlanQty);

            //资源开工：该任务单在该资源上的状态
            Assert.True(oShow.Sub_SetStartByInfo(2, 5, DateTime.Today, 2, ref sReturn), sReturn);
            Assert.Equal(2L, Convert.ToInt64(Query("select HICMOStatus from Sc_WorkBillAutoSortBillMain where HInterID=91001").Rows[0][0]));

            // A single call by department 71 removes both the auto and the month batches, as the
            // two ShowBill calls returning false confirm.
            Assert.True(oShow.DeleteBillUnlock(71));
            Assert.False(new ClsSc_WorkBillAutoSortBill().ShowBill(8801, ref sReturn));
            Assert.False(new ClsSc_WorkBillMonthSortBill().ShowBill(8802, ref sReturn));
        }

        /// <summary>
        /// 一批多张排产单：每张只存、只显示自己的明细（月排产单按机台显示锁定的明细）
        /// </summary>
        [Fact]
        public void SortBillsOfOneBatchKeepEachHeadersOwnRows()
        {
            string sReturn = "";
            DateTime d = DateTime.Today;
            ClsSc_WorkBillAutoSortBill oAuto = new ClsSc_WorkBillAutoSortBill();
            ClsSc_WorkBillMonthSortBill oMonth = new ClsSc_WorkBillMonthSortBill();
            // Two headers per batch, each detail carrying its header's HInterID. For i = 2 that
            // gives header 91102 with a detail of HQty 20.
            foreach (long i in new long[] { 1, 2 })
            {
                oAuto.MainColl.Add(new ClsSc_WorkBillAutoSortBillMain { HInterID = 91100 + i, HBillNo = "PC" + i, HDate = d, HDeptID = 72, HICMOInterID = 10 + i, HYX = "",
                    HPlanBeginDate = d, HPlanEndDate = d, HLastBeginDate = d, HLastEndDate = d, HOrderCommitDate = d });
                oAuto.DetailColl.Add(new ClsSc_WorkBillAutoSortBillSub { HInterID = 91100 + i, HEntryID = 1, HDate = d, HMasterDate = d, HBTimes = d, HETimes = d, HQty = 10 * i });
                // Month headers are locked because the month class's ShowBillByProc shows locked
                // details.
                oMonth.MainColl.Add(new ClsSc_WorkBillMonthSortBillMain { HInterID = 92100 + i, HBillNo = "YP" + i, HDate = d, HDeptID = 72, HICMOInterID = 10 + i, HLocked = true,
                    HPlanBeginDate = d, HPlanEndDate = d, HLastBeginDate = d, HLastEndDate = d, HOrderCommitDate = d });
                oMonth.DetailColl.Add(new ClsSc_WorkBillMonthSortBillSub { HInterID = 92100 + i, HEntryID = 1, HDate = d, HMasterDate = d, HBTimes = d, HETimes = d, HQty = 10 * i });
            }
            Assert.True(oAuto.AddBill(72, 8803, ref sReturn), sReturn);
            Assert.True(oMonth.AddBill(72, 8804, ref sReturn), sReturn);
            // Each stored detail must keep its own header's HInterID under batch 8803: "91101|10"
            // and "91102|20", not all under one header.
            Assert.Equal(new[] { "91101|10", "91102|20" }, Query("select HInterID, HQty from Sc_WorkBillAutoSortBillSub where HRelationInterID=8803 order by HInterID").Rows.Cast<DataRow>().Select(r => r[0] + "|" + r[1]));
            ClsSc_WorkBillMonthSortBill oShow = new ClsSc_WorkBillMonthSortBill();
            Assert.True(oShow.ShowBillByProc(8804, ref sReturn), sReturn);
            // The shown details are sorted before comparing, because the test does not rely on
            // ShowBillByProc's row order.
            Assert.Equal(new[] { "92101|10", "92102|20" }, oShow.DetailColl.Select(x => x.HInterID + "|" + x.HQty).OrderBy(x => x));
        }

        /// <summary>
        /// 报废申请单审核生成调拨单：源单明细的关联数量随之增加；再审核（已全部调拨）被拒，不再生成调拨单
        /// </summary>
        [Fact]
        public void CheckingAWasteRequestMovesItsQuantityOnceAndRefusesMore()
        {
            string sReturn = "";
            ClsSc_MateWasterRequestBill oRequest = new ClsSc_MateWasterRequestBill();
            oRequest.omodel.HBillNo = "BF-REL";
            oRequest.omodel.HDate = DateTime.Today;
            oRequest.omodel.HWHID = 4;
            oRequest.omodel.HSCWHID = 6;
            oRequest.DetailColl.Add(new ClsSc_MateWasterRequestBillSub { HEntryID = 1, HMaterID = 11, HQty = 4, HPrice = 2.5 });
            // AddBill assigns omodel.HInterID, which the later queries and CheckBill use.
            Assert.True(oRequest.AddBill(ref sReturn), sReturn);
            long lngRequest = oRequest.omodel.HInterID;

            Assert.True(oRequest.CheckBill(lngRequest, ref sReturn), sReturn);
            // Checking generates the move bill and raises HRelationQty to the full HQty of 4,
            // leaving nothing open.
            Assert.Equal(4m, Convert.ToDecimal(Query("select HRelationQty from Sc_MateWasterRequestBillSub where HInterID=" + lngRequest).Rows[0][0]));
            DataTable oMove = Query("select HInterID from Kf_ICStockBillSub where HSourceBillType='3735' and HSourceInterID=" + lngRequest);
            Assert.Equal(1, oMove.Rows.Count);
            ClsKf_MoveStockBill oShow = new ClsKf_MoveStockBill();
            Assert.True(oShow.ShowBill(Convert.ToInt64(oMove.Rows[0][0]), ref sReturn), sReturn);
            Assert.Equal(4d, oShow.DetailColl.Single().HQty);
            // The generated move bill carries the request's HSCWHID of 6.
            Assert.Equal(6L, oShow.omodel.HSCWHID);

            //再审核失败：审核人随之撤销
            Exec("update Sc_MateWasterRequestBillMain set HChecker='' where HInterID=" + lngRequest);
            Exception oError = Assert.ThrowsAny<Exception>(() => new ClsSc_MateWasterRequestBill().CheckBill(lngRequest, ref sReturn));
            // The expected message says the relation quantity may not exceed its limit.
            Assert.Contains("关联数量不能超过", oError.Message);
            // After the failed check the checker is still empty, so the failed check left the bill
            // unchecked.
            Assert.Equal("", Query("select isnull(HChecker,'') from Sc_MateWasterRequestBillMain where HInterID=" + lngRequest).Rows[0][0]);
            // Still exactly one move row and HRelationQty still 4: the refused check generated no
            // second move bill.
            Assert.Equal(1, Query("select HInterID from Kf_ICStockBillSub where HSourceBillType='3735' and HSourceInterID=" + lngRequest).Rows.Count);
            Assert.Equal(4m, Convert.ToDecimal(Query("select HRelationQty from Sc_MateWasterRequestBillSub where HInterID=" + lngRequest).Rows[0][0]));
        }

        /// <summary>
        /// 模具保养计划表审核：生成调拨单失败时审核一并撤销；已审核的再审核被拒，不再生成调拨单
        /// </summary>
        [Fact]
        public void CheckingAMaintainPlanIsUndoneWithItsMoveBillAndNotRepeated()
        {
            string sReturn = "";
            Exec("insert into Sc_MouldMaintainPlanBillMain (HInterID,HBillNo,HChecker) values (93001,'BY1','')");
            // Entry 1 is fully related (3 of 3), so generating a move bill fails, and the check
            // must be undone with it.
            Exec("insert into Sc_MouldMaintainPlanBillSub (HInterID,HEntryID,HMaterID,HQty,HRelationQty) values (93001,1,5,3,3)");
            Assert.ThrowsAny<Exception>(() => new ClsSc_MouldMaintainPlanBill().CheckBill(93001, ref sReturn));
            Assert.Equal("", Query("select isnull(HChecker,'') from Sc_MouldMaintainPlanBillMain where HInterID=93001").Rows[0][0]);

            // Entry 2 has 4 open, so this check can generate a move bill and succeed.
            Exec("insert into Sc_MouldMaintainPlanBillSub (HInterID,HEntryID,HMaterID,HQty,HRelationQty) values (93001,2,5,4,0)");
            Assert.True(new ClsSc_MouldMaintainPlanBill().CheckBill(93001, ref sReturn), sReturn);
            // Entry 3 still has 2 open, so the next refusal can only come from the already-checked
            // state.
            Exec("insert into Sc_MouldMaintainPlanBillSub (HInterID,HEntryID,HMaterID,HQty,HRelationQty) values (93001,3,5,2,0)");
            Exception oError = Assert.ThrowsAny<Exception>(() => new ClsSc_MouldMaintainPlanBill().CheckBill(93001, ref sReturn));
            Assert.Contains("已审核", oError.Message);
            // Counting distinct HInterIDs counts move bills, not rows; exactly one must exist for
            // source 93001.
            Assert.Equal(1, Query("select distinct HInterID from Kf_ICStockBillSub where HSourceBillType='3818' and HSourceInterID=93001").Rows.Count);
        }

        /// <summary>
        /// 返工工序单（由工序计划单下推）：新增、修改时源工序计划单明细的关联数量为本单数量，删除后减回
        /// </summary>
        [Fact]
        public void BackPlanQuantitiesFollowItIntoTheProcessPlan()
        {
            string sReturn = "";
            Exec("insert into Sc_ProcessPlanSub (HInterID,HEntryID,HQty,HRelationQty) values (93101,1,10,0)");
            Exec("insert into Sc_ProcessPlanSub (HInterID,HEntryID,HQty,HRelationQty) values (93101,2,10,0)");
            // Formats the source entries' HRelationQty in HEntryID order as a comma list, e.g.
            // "0,0" before any back plan exists.
            Func<string> Relation = () => string.Join(",", Query("select HRelationQty from Sc_ProcessPlanSub where HInterID=93101 order by HEntryID").Rows.Cast<DataRow>().Select(r => Convert.ToDecimal(r[0]).ToString("0")));
            ClsSc_ProcessBackPlan oBack = new ClsSc_ProcessBackPlan();
            // Own is passed so the fields the bill class writes itself are not filled with sample
            // values.
            BillRoundTrip.Fill(oBack.omodel, 1, Own);
            foreach (int i in new[] { 1, 2 })
            {
                ClsSc_ProcessBackPlanSub oSub = new ClsSc_ProcessBackPlanSub();
                BillRoundTrip.Fill(oSub, i, null);
                // The source links are set after Fill, so the filled sample values cannot point
                // the entries at other rows.
                oSub.HSourceInterID = 93101; oSub.HSourceEntryID = i; oSub.HSourceBillType = "3715"; oSub.HQty = i == 1 ? 5 : 7;
                oBack.DetailColl.Add(oSub);
            }
            Assert.True(oBack.AddBill(ref sReturn), sReturn);
            // Each source entry's relation quantity equals the back plan's own quantity: 5 and 7.
            Assert.Equal("5,7", Relation());
            ClsSc_ProcessBackPlan oShow = new ClsSc_ProcessBackPlan();
            Assert.True(oShow.ShowBill(oBack.omodel.HInterID, ref sReturn), sReturn);
            // Entry 1 is changed from 5 to 3. The expected "3,7" shows that modify sets the
            // quantity rather than adding 3 to 5.
            oShow.DetailColl.Single(d => d.HSourceEntryID == 1).HQty = 3;
            Assert.True(oShow.ModifyBill(oBack.omodel.HInterID, ref sReturn), sReturn);
            Assert.Equal("3,7", Relation());
            Assert.True(new ClsSc_ProcessBackPlan().DeleteBill(oBack.omodel.HInterID, ref sReturn), sReturn);
            // Deleting takes both quantities back to 0.
            Assert.Equal("0,0", Relation());
        }

        /// <summary>
        /// 委外工序入库单：新增时源委外工序出库单明细的关联数量加上本单数量，删除时减回
        /// </summary>
        [Fact]
        public void DeletingAnEntrustProcInBillGivesItsSourceEntryTheQuantityBack()
        {
            string sReturn = "";
            Exec("insert into Kf_ICStockBillMain (HInterID,HBillType,HBillNo) values (93001,'1231','WWC-1')");
            // The source entry has HQty 10 with 7 already related, so 3 is open.
            Exec("insert into Kf_ICStockBillSub (HInterID,HEntryID,HMaterID,HQty,HRelationQty) values (93001,1,11,10,7)");
            ClsKf_EntrustProcInBill oIn = new ClsKf_EntrustProcInBill();
            oIn.omodel.HBillNo = "WWR-1";
            oIn.omodel.HDate = DateTime.Today;
            oIn.DetailColl.Add(new ClsKf_EntrustProcInBillSub { HEntryID = 1, HMaterID = 11, HQty = 3, HSourceInterID = 93001, HSourceEntryID = 1, HSourceBillType = "1231" });
            Assert.True(oIn.AddBill(ref sReturn), sReturn);
            // 7 + 3 = 10 after the in-bill is added.
            Assert.Equal(10m, Convert.ToDecimal(Query("select HRelationQty from Kf_ICStockBillSub where HInterID=93001").Rows[0][0]));
            Assert.True(new ClsKf_EntrustProcInBill().DeleteBill(oIn.omodel.HInterID, ref sReturn), sReturn);
            // Deleting subtracts the 3 again, back to 7.
            Assert.Equal(7m, Convert.ToDecimal(Query("select HRelationQty from Kf_ICStockBillSub where HInterID=93001").Rows[0][0]));
            // The HBillType filter leaves out the seeded '1231' header, in case the new bill was
            // given HInterID 93001 as well.
            Assert.Equal(0, Query("select * from Kf_ICStockBillMain where HInterID=" + oIn.omodel.HInterID + " and HBillType<>'1231'").Rows.Count);
        }

        static string Values(object o, params string[] sNames)
        {
            // Reads each named public property, converts it with Convert.ToString and joins the
            // results with "|". HMaterID 61, HQty 2 and HWHID 4 give "61|2|4".
            return string.Join("|", sNames.Select(n => Convert.ToString(o.GetType().GetProperty(n).GetValue(o, null))));
        }

        /// <summary>
        /// 模具领用单、模具调拨单的 PDA 保存：扫描记录成为明细，表头可显示；再保存不留两行表头
        /// </summary>
        [Fact]
        public void MouldPdaSaveIsShownWithItsScansAndSavedAgainInPlace()
        {
            string sReturn = "";
            ClsSc_MouldProdOutBill oOut = new ClsSc_MouldProdOutBill();
            oOut.omodel = new ClsSc_MouldProdOutBillMain { HInterID = 94001, HBillNo = "MJ-3796", HDate = DateTime.Today, HDeptID = 71, HKeeperID = 8, HManagerID = 9, HBillerID = 16401 };
            ClsSc_MouldProdMoveBill oMove = new ClsSc_MouldProdMoveBill();
            oMove.omodel = new ClsSc_MouldProdMoveBillMain { HInterID = 94002, HBillNo = "MJ-3814", HDate = DateTime.Today, HDeptID = 71, HKeeperID = 8, HManagerID = 9, HBillerID = 16401 };
            // Each tuple carries the bill class, header key, bill type and save call, so both bill
            // kinds run the same checks.
            foreach (var o in new (Type oType, long lngKey, string sType, Func<bool> Save)[] { (oOut.GetType(), 94001, "3796", () => oOut.AddBill_PDA(ref sReturn)), (oMove.GetType(), 94002, "3814", () => oMove.AddBill_PDA(ref sReturn)) })
            {
                foreach (int i in new[] { 1, 2 })
                    Exec("insert into Kf_ICStockBillSub_WMS (HInterID, HBillType, HMaterID, HQty, HWhID) values (" + o.lngKey + ", '" + o.sType + "', " + (60 + i) + ", " + (2 * i) + ", 4)");
                Assert.True(o.Save(), sReturn);
                // Saving a second time must not leave a second header row for the same key.
                Assert.True(o.Save(), sReturn);
                // Both bill classes are checked in Sc_MouldStockBillMain, so that one table holds
                // the header for each key.
                Assert.Equal(1, Query("select HInterID from Sc_MouldStockBillMain where HInterID=" + o.lngKey).Rows.Count);
                // A fresh instance shows the bill from the database, not from the objects that
                // saved it.
                ClsXt_BaseBill oShow = (ClsXt_BaseBill)Activator.CreateInstance(o.oType);
                Assert.True(oShow.ShowBill(o.lngKey, ref sReturn), sReturn);
                // omodel and DetailColl are read by reflection because the ClsXt_BaseBill
                // reference does not expose them.
                object oMain = oShow.GetType().GetField("omodel").GetValue(oShow);
                // For the out bill this expects "MJ-3796|3796|71|8|9": the bill number as set, and
                // a bill type equal to the scan rows' type.
                Assert.Equal("MJ-" + o.sType + "|" + o.sType + "|71|8|9", Values(oMain, "HBillNo", "HBillType", "HDeptID", "HKeeperID", "HManagerID"));
                Assert.Equal(DateTime.Today, (DateTime)oMain.GetType().GetProperty("HDate").GetValue(oMain, null));
                // The scans come back as detail rows, matching on material, quantity and
                // warehouse.
                Assert.Equal(new[] { "61|2|4", "62|4|4" }, ((System.Collections.IList)oShow.GetType().GetField("DetailColl").GetValue(oShow)).Cast<object>().Select(x => Values(x, "HMaterID", "HQty", "HWHID")).OrderBy(x => x));
            }
        }

        /// <summary>
        /// Every discovered class, sort bills included, must return false with a non-empty message
        /// for a missing key. A thrown exception counts as a failure and is reported with its
        /// message.
        /// </summary>
        [Fact]
        public void ShowingAMissingBillReturnsFalseWithAMessage()
        {
            List<string> oFailures = new List<string>();
            foreach (Type oType in Bills())
            {
                ClsXt_BaseBill oBill = (ClsXt_BaseBill)Activator.CreateInstance(oType);
                string sReturn = "";
                bool bFound;
                // 987654321 is a key assumed to be absent from every bill table.
                try { bFound = oBill.ShowBill(987654321, ref sReturn); }
                catch (Exception e) { bFound = true; sReturn = e.Message; }
                if (bFound || string.IsNullOrEmpty(sReturn)) oFailures.Add(oType.Name + ": " + bFound + " " + sReturn);
            }
            Assert.True(oFailures.Count == 0, string.Join("\n", oFailures));
        }
    }
}
