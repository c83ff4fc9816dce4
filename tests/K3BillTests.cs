/*
 * Tests the bill classes that write into K3 tables against a live database. One test sends every
 * class in Writers through BillRoundTrip.Run, and another seeds a row for each class in Numbered
 * to test its bill-number duplicate check. The rest seed K3 or system tables with raw SQL, call
 * the class under test, and read the written columns back. Both test classes are in the "db"
 * collection, so xUnit runs them one at a time against the same data. Before each test the
 * constructor resets the current user name and makes sure that user has a t_User row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Pub_Class;
using Xunit;

namespace DAL.Tests
{
    /// <summary>
    /// 写入金蝶 K3 的单据（job 4）：各 K3 单据类新增、显示、修改、删除，单号查重，PDA 扫描记录生成已审核单据，
    /// 以及内码、关联数量的规则。K3 的表与过程来自 stubs/K3，本系统在 K3 中运行的过程来自 sql/14_procs_k3.sql
    /// </summary>
    [Collection("db")]
    public class K3BillTests
    {
        /// <summary>
        /// Becomes ClsPub.CurUserName for every test; assertions expect this name wherever a bill
        /// shows a maker, checker or backer.
        /// </summary>
        const string User = "K3测试员";
        /// <summary>
        /// Assertions expect this id in K3 biller and checker columns, so it must equal the FUserID
        /// of the t_User row the constructor creates for User.
        /// </summary>
        const long UserID = 16401;

        //自己写入 K3 的单据类（及 K3 方案组），以及各类不存（或按 K3 规则改写）的成员：样例值不回显，不比较
        static readonly Dictionary<Type, string[]> Writers = new Dictionary<Type, string[]>
        {
            { typeof(ClsKf_ProductInBill_K3), new string[0] },
            { typeof(ClsKf_POStockInBill_K3), new[] { "HRedBlueFlag" } },      //红蓝字：K3 的 FROB 只有 1/-1
            { typeof(ClsKf_MateOutBill_K3), new[] { "HRedBlueFlag", "HSCWHID" } }, //发料仓库写在 FSCStockID，HSCWHID 不存
            { typeof(ClsKf_OtherInBill_K3), new string[0] },
            { typeof(ClsKf_OtherOutBill_K3), new string[0] },
            { typeof(ClsKf_MoveStockBill_K3), new[] { "HQtyMust" } },          //应发数量不存，显示为实发数量
            { typeof(ClsKf_EntrustOutBill_K3), new string[0] },
            { typeof(ClsKf_SellOutBill_K3), new string[0] },
            { typeof(ClsCg_POOrderBill_K3), new[] { "HExplanation", "HTaxRate" } }, //新增时摘要固定写“自动导入”，税率列写 17
            { typeof(ClsCg_PORequestBill_K3), new string[0] },
            { typeof(ClsSc_ICMrpResultBill_K3), new string[0] },
            { typeof(ClsSc_ICMOBill_K3), new[] { "HDate" } },                  //单据日期存为审核日期（保存当天）
            { typeof(ClsXs_SeOrderBill_K3), new string[0] },
            { typeof(ClsK3_PrjGroup_Extend), new string[0] },                   //方案组：本系统表，由基类写入，经视图显示
        };

        //单据类自己写入的制单人等
        static readonly string[] Own = { "HMaker", "HMakeDate", "HBillType", "HBillerID", "HChecker", "HCheckDate" };

        /// <summary>
        /// xUnit builds a new instance for every test, so this runs before each one; a test that
        /// changes CurUserName and then fails cannot leak that name into the next test.
        /// </summary>
        public K3BillTests()
        {
            ClsPub.CurUserName = User;
            ClsPub.VersionNum = "12.1";
            // The user row is inserted only when missing, so running the constructor again does
            // not add a second row for the same id.
            if (Query("select FUserID from t_User where FUserID = " + UserID).Rows.Count == 0)
                Exec("insert into t_User (FUserID, FName) values (" + UserID + ", '" + User + "')");
        }

        /// <summary>
        /// Every K3-side read goes through SQLHelper.ClsCNK3 and keeps only the first table of the
        /// result; the "t" argument just names that table.
        /// </summary>
        static DataTable Query(string sSql)
        {
            return new SQLHelper.ClsCNK3().RunProcReturn(sSql, "t").Tables[0];
        }

        /// <summary>
        /// Runs a statement on the K3 connection and discards any result; seeding and cleanup of K3
        /// tables both use this.
        /// </summary>
        static void Exec(string sSql)
        {
            new SQLHelper.ClsCNK3().RunProc(sSql);
        }

        /// <summary>
        /// Returns the first column of the first row, or null when no row comes back;
        /// Convert.ToInt64(null) gives 0, but callers mostly use count(*) or max(), which always
        /// return a row.
        /// </summary>
        static object Scalar(string sSql)
        {
            DataTable t = Query(sSql);
            return t.Rows.Count == 0 ? null : t.Rows[0][0];
        }

        /// <summary>
        /// Invokes a public method by name so one loop can call the same method on many unrelated
        /// bill types; the bill's own exception is unwrapped from TargetInvocationException so
        /// assertion messages show it directly.
        /// </summary>
        static T Call<T>(object o, string sMethod, params object[] oArgs)
        {
            // Overloads are matched by parameter count only, not by type, so the first method with
            // that name and arity is the one called.
            MethodInfo m = o.GetType().GetMethods().First(x => x.Name == sMethod && x.GetParameters().Length == oArgs.Length);
            try { return (T)m.Invoke(o, oArgs); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        /// <summary>
        /// Puts every Writers type through add, show, modify and delete. Failures are collected
        /// rather than thrown, so one run reports every failing class.
        /// </summary>
        [Fact]
        public void EveryK3BillAddsShowsModifiesAndDeletes()
        {
            List<string> oErrors = new List<string>();
            foreach (KeyValuePair<Type, string[]> o in Writers)
            {
                string sError;
                // The skip list is the shared Own members plus the members that type does not
                // store or rewrites; those are not checked for a round trip.
                try { sError = BillRoundTrip.Run(o.Key, Own.Concat(o.Value).ToList()); }
                catch (Exception e) { sError = o.Key.Name + ": " + e.Message; }
                // A null result means the round trip passed; any text is an error already prefixed
                // with the class name.
                if (sError != null) oErrors.Add(sError);
            }
            // Assert.Empty prints the whole list of collected messages when it fails.
            Assert.Empty(oErrors);
        }

        //带单号查重的 K3 单据类：表、内码列、单号列、单据类型列
        static readonly (Type oType, string sTable, string sKey, string sNo, string sTranType)[] Numbered =
        {
            (typeof(ClsKf_ProductInBill_K3), "ICStockBill", "FInterID", "FBillNo", "FTranType"),
            (typeof(ClsKf_POStockInBill_K3), "ICStockBill", "FInterID", "FBillNo", "FTranType"),
            (typeof(ClsKf_MateOutBill_K3), "ICStockBill", "FInterID", "FBillNo", "FTranType"),
            (typeof(ClsKf_OtherInBill_K3), "ICStockBill", "FInterID", "FBillNo", "FTranType"),
            (typeof(ClsKf_OtherOutBill_K3), "ICStockBill", "FInterID", "FBillNo", "FTranType"),
            (typeof(ClsKf_MoveStockBill_K3), "ICStockBill", "FInterID", "FBillNo", "FTranType"),
            (typeof(ClsKf_EntrustOutBill_K3), "ICStockBill", "FInterID", "FBillNo", "FTranType"),
            (typeof(ClsKf_SellOutBill_K3), "ICStockBill", "FInterID", "FBillNo", "FTranType"),
            (typeof(ClsCg_POOrderBill_K3), "POOrder", "FInterID", "FBillNo", "FTranType"),
            (typeof(ClsCg_PORequestBill_K3), "PORequest", "FInterID", "FBillNo", "FTranType"),
            (typeof(ClsSc_PPOrderBill_K3), "PPOrder", "FInterID", "FBillNo", "FTranType"),
            (typeof(ClsSc_ICMrpResultBill_K3), "ICMrpResult", "FInterID", "FBillNo", "FTranType"),
            (typeof(ClsSc_ICMOBill_K3), "ICMO", "FInterID", "FBillNo", "FTranType"),
            (typeof(ClsXs_SeOrderBill_K3), "SEOrder", "FInterID", "FBillNo", "FTranType"),
            (typeof(ClsGy_ICBomBill_K3), "ICBom", "FInterID", "FBomNumber", "FTranType"),
            (typeof(ClsSc_PPBomChange_K3), "PPBomChange", "FID", "FBillNo", "FClassTypeID"),
        };

        /// <summary>
        /// For each Numbered class, inserts one bill row straight into its K3 table, then checks
        /// IsExistBillNo in four cases: a taken number on add, a free number on add, the bill's own
        /// number on modify, and its number seen from another bill's key.
        /// </summary>
        [Fact]
        public void IsExistBillNoTellsATakenNumberFromAFreeOne()
        {
            List<string> oErrors = new List<string>();
            // The key is incremented before each insert, so the first row gets 900001; after the
            // insert iKey still holds that row's key, and the modify checks below rely on that.
            int iKey = 900000;
            foreach (var o in Numbered)
            {
                object oBill = Activator.CreateInstance(o.oType);
                // BillType is read from the class's public field and placed unquoted in the type
                // column, so it must be numeric text; the number "CF-" plus the type name is
                // unique for each class.
                string sType = (string)o.oType.GetField("BillType").GetValue(oBill), sNo = "CF-" + o.oType.Name;
                Exec("insert into " + o.sTable + " (" + o.sKey + ", " + o.sNo + ", " + o.sTranType + ") values (" + (++iKey) + ", '" + sNo + "', " + sType + ")");
                // The empty first argument fills the ref message parameter (Call matches by
                // count); the message written back into the args array is ignored.
                Func<string, ClsPub.Enum_BillStatus, long, bool> Taken = (s, e, k) => Call<bool>(oBill, "IsExistBillNo", "", s, e, k);
                // Adding with a number already in the table must count as a duplicate.
                if (!Taken(sNo, ClsPub.Enum_BillStatus.Add, 0)) oErrors.Add(o.oType.Name + ": 新增时已用的单号未查出");
                // The "-free" suffix gives a number that was never inserted, so it must not count
                // as a duplicate.
                if (Taken(sNo + "-free", ClsPub.Enum_BillStatus.Add, 0)) oErrors.Add(o.oType.Name + ": 新增时未用的单号查为重复");
                // When modifying with the bill's own key (for example 900001), the row holding
                // that number is the same bill and must be excluded.
                if (Taken(sNo, ClsPub.Enum_BillStatus.Modify, iKey)) oErrors.Add(o.oType.Name + ": 修改时本单的单号查为重复");
                // The key iKey + 1000 (901001 for the first class) belongs to no seeded row, so
                // the existing number belongs to another bill and must be reported.
                if (!Taken(sNo, ClsPub.Enum_BillStatus.Modify, iKey + 1000)) oErrors.Add(o.oType.Name + ": 修改时别的单据的单号未查出");
            }
            Assert.Empty(oErrors);
        }

        /// <summary>
        /// Seeds production task 700001 (quantity 20) and item 501 (unit 7), reserves a stock-bill
        /// key, and writes two scans of 3 and 5 under that key. It then turns the scans into a
        /// checked product-in bill and expects 3 + 5 = 8 counted into the task.
        /// </summary>
        [Fact]
        public void PdaScansBecomeACheckedProductInBillThatCountsIntoTheTask()
        {
            Exec("insert into ICMO (FInterID, FBillNo, FTranType, FItemID, Fauxqty) values (700001, 'MO-PDA', 85, 501, 20)");
            Exec("insert into t_ICItem (FItemID, FNumber, FName, FUnitID) values (501, '01.501', '成品 501', 7)");
            // GetICMaxNum hands back the next ICStockBill internal id through its output
            // parameter; the key is reserved first because the scan rows below are stored under it
            // as HInterID.
            long lngKey = Convert.ToInt64(Query("declare @InterID int set @InterID=0 exec GetICMaxNum 'ICStockBill', @InterID output, 1 select @InterID").Rows[0][0]);
            // Scan rows go into the system's own temp table through SQLHelper.ClsCN, not the K3
            // connection; each one points back to task 700001 and carries its own barcode.
            foreach (int i in new[] { 3, 5 })
                new SQLHelper.ClsCN().RunProc("insert into KF_PonderationBillMain_Temp (HInterID, HBillType, HMaterID, HWhID, HQty, HBarCode, HBatchNo, HMaker, HSourceInterID, HSourceEntryID, HSourceBillType, HSourceBillNo)"
                    + " values (" + lngKey + ", '2', 501, 4, " + i + ", 'BC-" + i + "', 'P1', '" + User + "', 700001, 0, '85', 'MO-PDA')");

            // The bill starts with only key, number and biller; its lines come from the scans, not
            // from DetailColl.
            ClsKf_ProductInBill_K3 oBill = new ClsKf_ProductInBill_K3();
            oBill.omodel.HInterID = lngKey;
            oBill.omodel.HBillNo = "PDA-001";
            oBill.omodel.HBillerID = UserID;
            string sReturn = "";
            // The test runs the three calls in this order: AddBill_WMS_PDA, then ShowBill_Scheme
            // to load the scans into DetailSubColl, then AddBill_PDA to write the K3 bill.
            Assert.True(oBill.AddBill_WMS_PDA(ref sReturn), sReturn);
            Assert.True(oBill.ShowBill_Scheme(lngKey, ref sReturn), sReturn);
            // Scans come back in the order they were inserted, one DetailSubColl entry per
            // barcode.
            Assert.Equal(new[] { "BC-3", "BC-5" }, oBill.DetailSubColl.Select(x => x.HBarCode));
            Assert.True(oBill.AddBill_PDA(ref sReturn), sReturn);

            // A fresh object reads the bill back from the database, so nothing is left over from
            // the instance that wrote it.
            ClsKf_ProductInBill_K3 oShow = new ClsKf_ProductInBill_K3();
            Assert.True(oShow.ShowBill(lngKey, ref sReturn), sReturn);
            Assert.Equal("PDA-001", oShow.omodel.HBillNo);
            // The PDA path saves the bill already checked by the current user, with today as check
            // date.
            Assert.Equal(User, oShow.omodel.HChecker);
            Assert.Equal(DateTime.Today, ClsPub.isDate(oShow.omodel.HCheckDate).Date);
            // Each scan becomes one entry: item 501, its own quantity, HWhID 4 as FDCStockID, and
            // HSourceInterID 700001 as FICMOInterID.
            Assert.Equal(new[] { "501|3|4|700001", "501|5|4|700001" }, oShow.DetailColl.Select(x => x.FItemID + "|" + x.Fauxqty + "|" + x.FDCStockID + "|" + x.FICMOInterID));
            // The scan rows carry no unit, so the expected 7 is the FUnitID seeded on t_ICItem for
            // item 501.
            Assert.Equal(7L, Convert.ToInt64(Scalar("select max(FUnitID) from ICStockBillEntry where FInterID = " + lngKey)));
            Assert.Equal(1L, Convert.ToInt64(Scalar("select FStatus from ICStockBill where FInterID = " + lngKey)));
            // The two scans of 3 and 5 add up to 8 in the task's FStockQty.
            Assert.Equal(8m, Convert.ToDecimal(Scalar("select FStockQty from ICMO where FInterID = 700001")));
        }

        /// <summary>
        /// Fills the header with sample values from seed 1 (leaving out Own), sets the given number
        /// and adds the bill. It returns HInterID, which AddBill writes back into the model.
        /// </summary>
        static long AddStockBill<TBill>(string sBillNo) where TBill : DBUtility.ClsXt_BaseBill, new()
        {
            TBill oBill = new TBill();
            // omodel is a public field of each concrete bill, not a member of ClsXt_BaseBill, so
            // it is reached through reflection.
            object oMain = typeof(TBill).GetField("omodel").GetValue(oBill);
            BillRoundTrip.Fill(oMain, 1, Own);
            oMain.GetType().GetProperty("HBillNo").SetValue(oMain, sBillNo, null);
            string sReturn = "";
            Assert.True(oBill.AddBill(ref sReturn), sReturn);
            return Convert.ToInt64(oMain.GetType().GetProperty("HInterID").GetValue(oMain, null));
        }

        [Fact]
        public void EveryNewStockBillGetsItsOwnInternalID()
        {
            //调拨单经 GetICMaxNum、其他入库单经 GetICMaxNumOld 取 ICStockBill 的内码：交替新增也互不重复
            long[] lngKeys = { AddStockBill<ClsKf_MoveStockBill_K3>("NR-1"), AddStockBill<ClsKf_OtherInBill_K3>("NR-2"), AddStockBill<ClsKf_MoveStockBill_K3>("NR-3"), AddStockBill<ClsKf_OtherInBill_K3>("NR-4") };
            // Adding move and other-in bills alternately must still give four different internal
            // ids.
            Assert.Equal(4, lngKeys.Distinct().Count());
            // Each key must lead back to the number it was added with, in the same order, which
            // shows that no bill overwrote another.
            Assert.Equal(new[] { "NR-1", "NR-2", "NR-3", "NR-4" }, lngKeys.Select(k => (string)Scalar("select FBillNo from ICStockBill where FInterID = " + k)));
        }

        [Fact]
        public void MateOutOverTheRequestIsRefusedAndRolledBack()
        {
            new SQLHelper.ClsCN().RunProc("insert into Kf_MateOutRequestBillSub (HInterID, HEntryID, HMaterID, HQty, HRelationQty) values (800001, 1, 601, 10, 0)");
            // The related quantity is read from the system table through ClsCN each time the
            // delegate runs.
            Func<decimal> Related = () => Convert.ToDecimal(new SQLHelper.ClsCN().RunProcReturn("select HRelationQty from Kf_MateOutRequestBillSub where HInterID = 800001", "t").Tables[0].Rows[0][0]);
            ClsKf_MateOutBill_K3 oBill = new ClsKf_MateOutBill_K3();
            oBill.omodel.HBillNo = "LL-REQ";
            oBill.omodel.HDate = DateTime.Today;
            oBill.DetailColl.Add(new Model.ClsKf_MateOutBillSub_K3 { HEntryID = 1, HMaterID = 601, HQty = 4, HQtyMust = 4, HWHID = 2, HBatchNo = "", HSourceBillType = "1214", HSourceInterID = 800001, HSourceEntryID = 1, HSourceBillNo = "SQ-1" });
            string sReturn = "";
            // After this add the request shows 4 of its 10 as related.
            Assert.True(oBill.AddBill(ref sReturn), sReturn);
            // AddBill writes the new key into the model.
            long lngKey = oBill.omodel.HInterID;

            // The biller is captured so the test can show that modify leaves it unchanged.
            object oBiller = Scalar("select FBillerID from ICStockBill where FInterID = " + lngKey);
            ClsKf_MateOutBill_K3 oModify = new ClsKf_MateOutBill_K3();
            Assert.True(oModify.ShowBill(lngKey, ref sReturn), sReturn);
            // Re-saving the bill exactly as shown must leave the related quantity at 4; it must
            // not add the 4 again to make 8.
            Assert.True(oModify.ModifyBill(lngKey, ref sReturn), sReturn);
            Assert.Equal(4m, Related());
            Assert.Equal(oBiller, Scalar("select FBillerID from ICStockBill where FInterID = " + lngKey));

            // 12 is more than the request's 10, so this modify must fail.
            oModify.DetailColl[0].HQty = 12;
            Assert.False(oModify.ModifyBill(lngKey, ref sReturn));
            Assert.Contains("关联数量超出", sReturn);
            // After the refused modify the related quantity and the stored line (4 from warehouse
            // 2) are exactly as before.
            Assert.Equal(4m, Related());
            ClsKf_MateOutBill_K3 oShow = new ClsKf_MateOutBill_K3();
            Assert.True(oShow.ShowBill(lngKey, ref sReturn), sReturn);
            Assert.Equal(new[] { "4|2" }, oShow.DetailColl.Select(x => x.HQty + "|" + x.HWHID));

            //按领料申请分录（HRequestInterID）超出：单据与领料关联一并撤销
            ClsKf_MateOutBill_K3 oOver = new ClsKf_MateOutBill_K3();
            oOver.omodel.HBillNo = "LL-OVER";
            oOver.omodel.HDate = DateTime.Today;
            oOver.DetailColl.Add(new Model.ClsKf_MateOutBillSub_K3 { HEntryID = 1, HMaterID = 601, HQty = 12, HQtyMust = 12, HWHID = 2, HBatchNo = "", HRequestInterID = 800001, HRequestEntryID = 1 });
            // The same excess of 12 over 10 must be refused when the line is tied to the request
            // only through HRequestInterID and HRequestEntryID.
            Assert.False(oOver.AddBill(ref sReturn));
            // No KF_K3MOSQ relation rows may remain under whatever key the failed add left in the
            // model.
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from KF_K3MOSQ where HMOInterID = " + oOver.omodel.HInterID)));
        }

        /// <summary>
        /// Builds a blue and then a red material-out bill from scans; keeper 31 and manager 32 must
        /// come back in HKeeperID and HSecManagerID when the bill is shown.
        /// </summary>
        [Fact]
        public void MateOutFromScansKeepsKeeperAndManagerInTheirColumns()
        {
            //条码后处理（蓝字、红字）生成的领料单：保管、验收与新增、显示的列相同
            foreach (bool bRed in new[] { false, true })
            {
                ClsKf_MateOutBill_K3 oBill = new ClsKf_MateOutBill_K3();
                // The key is reserved from GetICMaxNum before the PDA add, in the same way as the
                // product-in scan test.
                oBill.omodel.HInterID = Convert.ToInt64(Query("declare @InterID int set @InterID=0 exec GetICMaxNum 'ICStockBill', @InterID output, 1 select @InterID").Rows[0][0]);
                oBill.omodel.HBillNo = bRed ? "LL-PDA-R" : "LL-PDA";
                oBill.omodel.HKeeperID = 31;
                oBill.omodel.HSecManagerID = 32;
                oBill.omodel.HBillerID = UserID;
                string sReturn = "";
                // bRed chooses which of the two scan post-processing methods writes the bill.
                Assert.True(bRed ? oBill.AddBill_PDA_Red(ref sReturn) : oBill.AddBill_PDA(ref sReturn), sReturn);
                ClsKf_MateOutBill_K3 oShow = new ClsKf_MateOutBill_K3();
                Assert.True(oShow.ShowBill(oBill.omodel.HInterID, ref sReturn), sReturn);
                Assert.Equal("31|32", oShow.omodel.HKeeperID + "|" + oShow.omodel.HSecManagerID);
            }
        }

        /// <summary>
        /// Seeds a K3 forecast (PPOrder) and a sales order (SEOrder), shows the forecast, confirms
        /// and unconfirms both through their classes, then deletes the forecast.
        /// </summary>
        [Fact]
        public void K3ForecastAndSalesOrderAreShownAndConfirmed()
        {
            //预测单由 K3 生成：类只显示、确认、删除
            Exec("insert into PPOrder (FInterID, FBillNo, FTranType, FDate, FBillerID) values (710001, 'YC-001', 87, '2026-04-01', " + UserID + ")");
            // The loop gives entry 1 item 501, quantity 10 and note N1, and entry 2 item 502,
            // quantity 20 and note N2.
            foreach (int i in new[] { 1, 2 })
                Exec("insert into PPOrderEntry (FInterID, FEntryID, FItemID, FUnitID, FAuxQty, FNeedDate, FNeedDateEnd, FNote) values (710001, " + i + ", 50" + i + ", 7, " + (10 * i) + ", '2026-04-0" + i + "', '2026-04-2" + i + "', 'N" + i + "')");
            Exec("insert into SEOrder (FInterID, FBillNo, FTranType, Fdate) values (710002, 'XS-001', 81, '2026-04-01')");
            string sReturn = "";
            ClsSc_PPOrderBill_K3 oForecast = new ClsSc_PPOrderBill_K3();
            Assert.True(oForecast.ShowBill(710001, ref sReturn), sReturn);
            // Only FBillerID (the test user's id) was stored, yet HMaker is expected to hold the
            // User name.
            Assert.Equal("YC-001|" + User, oForecast.omodel.HBillNo + "|" + oForecast.omodel.HMaker);
            // HEndDate is expected from FNeedDateEnd, not FNeedDate, and HRemark from FNote.
            Assert.Equal(new[] { "501|10|2026-04-21|N1", "502|20|2026-04-22|N2" }, oForecast.DetailColl.Select(x => x.HMaterID + "|" + x.HQty + "|" + x.HEndDate.ToString("yyyy-MM-dd") + "|" + x.HRemark));

            DateTime dCheck = new DateTime(2026, 4, 3);
            // Each tuple holds a table, a key and a confirm delegate, so the same confirm and undo
            // assertions run for both bill types.
            foreach (var o in new[] { ("PPOrder", 710001L, (Func<long, long, DateTime, long, bool>)((k, e, d, t) => oForecast.ConFirmBill(k, e, d, t, ref sReturn))),
                                      ("SEOrder", 710002L, (Func<long, long, DateTime, long, bool>)((k, e, d, t) => new ClsXs_SeOrderBill_K3().ConFirmBill(k, e, d, t, ref sReturn))) })
            {
                // A last argument of 1 confirms the bill.
                Assert.True(o.Item3(o.Item2, 1, dCheck, 1), sReturn);
                // ltrim turns the numeric columns into text for concatenation, and style 120
                // formats the check date as yyyy-mm-dd.
                Assert.Equal("1|" + UserID + "|2026-04-03", Convert.ToString(Scalar("select ltrim(FStatus) + '|' + ltrim(FCheckerID) + '|' + convert(varchar(10), FCheckDate, 120) from " + o.Item1 + " where FInterID = " + o.Item2)));
                // A last argument of 0 undoes the confirmation; status and checker both return to
                // 0.
                Assert.True(o.Item3(o.Item2, 1, dCheck, 0), sReturn);
                Assert.Equal("0|0", Convert.ToString(Scalar("select ltrim(FStatus) + '|' + ltrim(FCheckerID) from " + o.Item1 + " where FInterID = " + o.Item2)));
            }
            Assert.True(oForecast.DeleteBill(710001, ref sReturn), sReturn);
            // After delete the forecast can no longer be shown.
            Assert.False(new ClsSc_PPOrderBill_K3().ShowBill(710001, ref sReturn));
        }

        /// <summary>
        /// Seeds material list 720001 with one entry (item 601, quantity 10) and change bill 720101
        /// with two entries. One replaces list entry 1 with item 602 and quantity 12; the other has
        /// FPPBomEntryID 0 and adds item 603 with quantity 5. Applying the checked change must
        /// rewrite the list once and then lock the change.
        /// </summary>
        [Fact]
        public void CheckedPPBomChangeIsAppliedToTheMaterialListOnce()
        {
            Exec("insert into PPBom (FInterID, FBillNo, FICMOInterID, FItemID, FAuxQty) values (720001, 'TL-001', 700002, 900, 10)");
            Exec("insert into PPBomEntry (FInterID, FEntryID, FItemID, FUnitID, FAuxQtyMust) values (720001, 1, 601, 7, 10)");
            Exec("insert into PPBomChange (FID, FBillNo, FClassTypeID, FDate, FBillerID) values (720101, 'BG-001', 1002502, '2026-04-01', " + UserID + ")");
            Exec("insert into PPBomChangeEntry (FID, FIndex, FPPBomInterID, FPPBomEntryID, FItemID, FUnitID, FAuxQtyMust) values (720101, 1, 720001, 1, 602, 7, 12)");
            Exec("insert into PPBomChangeEntry (FID, FIndex, FPPBomInterID, FPPBomEntryID, FItemID, FUnitID, FAuxQtyMust) values (720101, 2, 720001, 0, 603, 7, 5)");
            string sReturn = "";
            ClsSc_PPBomChange_K3 oChange = new ClsSc_PPBomChange_K3();
            Assert.True(oChange.ShowBill(720101, ref sReturn), sReturn);
            Assert.Equal(new[] { "602|12|1", "603|5|0" }, oChange.DetailColl.Select(x => x.FItemID + "|" + x.FAuxQtyMust + "|" + x.FPPBomEntryID));
            // Checking must happen first; the change is applied only after it.
            Assert.True(oChange.CheckBill_K3(720101, ref sReturn), sReturn);
            Assert.Equal("1|" + UserID, Convert.ToString(Scalar("select FCheckFlag + '|' + ltrim(FCheckerID) from PPBomChange where FID = 720101")));
            Assert.True(oChange.ChangeBill_K3(720101, ref sReturn), sReturn);

            ClsSc_PPBom_K3 oPPBom = new ClsSc_PPBom_K3();
            Assert.True(oPPBom.ShowBill(720001, ref sReturn), sReturn);
            // Entry 1 now holds 602 with 12 and a new entry 2 holds 603 with 5.
            Assert.Equal(new[] { "1|602|12", "2|603|5" }, oPPBom.DetailColl.Select(x => x.HEntryID + "|" + x.FItemID + "|" + x.FAuxQtyMust));
            //已变更：不能再变更，也不能反审核
            Assert.False(oChange.ChangeBill_K3(720101, ref sReturn));
            // Once applied, the change can be neither applied again nor unchecked.
            Assert.False(oChange.AbandonCheck_K3(720101, ref sReturn));
            // The list still has two entries, so the refused second change added nothing.
            Assert.Equal(2L, Convert.ToInt64(Scalar("select count(*) from PPBomEntry where FInterID = 720001")));
            Assert.True(oChange.DeleteBill(720101, ref sReturn), sReturn);
            Assert.False(new ClsSc_PPBomChange_K3().ShowBill(720101, ref sReturn));
        }

        /// <summary>
        /// Seeds BOM 730001 for item 950 with children 961 and 962, copies it twice, and checks
        /// that each copy gets its own number, is checked and in use, and takes its children with
        /// it.
        /// </summary>
        [Fact]
        public void CopiedICBomGetsANewNumberAndIsCheckedAndInUse()
        {
            Exec("insert into ICBom (FInterID, FTranType, FBomNumber, FItemID, FUnitID, FAuxQty, FVersion, FUseStatus) values (730001, 50, 'BOM-S', 950, 7, 1, 'V1', 1073)");
            foreach (int i in new[] { 1, 2 })
                Exec("insert into ICBomChild (FInterID, FEntryID, FItemID, FUnitID, FAuxQty, FQty, FNote) values (730001, " + i + ", 96" + i + ", 7, " + i + ", " + i + ", 'C" + i + "')");
            ClsGy_ICBomBill_K3 oBom = new ClsGy_ICBomBill_K3();
            long lngBomID = 0;
            string sBomNo = "", sReturn = "";
            // Before any copy, the lookup for item 950 finds nothing, even though the seeded BOM
            // exists.
            Assert.False(oBom.Get_BOMIDByMaterID(950, ref lngBomID, ref sBomNo));
            Assert.True(oBom.AddBomBill(730001, ref sReturn), sReturn);
            Assert.True(oBom.Get_BOMIDByMaterID(950, ref lngBomID, ref sBomNo));
            // The copy is a new ICBom row with its own internal id, not the source row.
            Assert.NotEqual(730001L, lngBomID);

            ClsGy_ICBomBill_K3 oShow = new ClsGy_ICBomBill_K3();
            Assert.True(oShow.ShowBill(lngBomID, ref sReturn), sReturn);
            // The copy is expected to show status 1, the test user's id as checker, and the
            // source's version.
            Assert.Equal(sBomNo + "|1|" + UserID + "|V1", oShow.omodel.HBillNo + "|" + oShow.omodel.HStatus + "|" + oShow.omodel.HChecker + "|" + oShow.omodel.HVersion);
            Assert.Equal(new[] { "961|C1", "962|C2" }, oShow.DetailColl.Select(x => x.HMaterID + "|" + x.HRemark));
            // The copy's new number must now count as taken.
            Assert.True(oShow.IsExistBillNo(ref sReturn, sBomNo, ClsPub.Enum_BillStatus.Add, 0));
            //下一张复制的 BOM 取下一个编号
            Assert.True(oBom.AddBomBill(730001, ref sReturn), sReturn);
            // Leaving out the source row, the two copies must have two different FBomNumber
            // values.
            Assert.Equal(2L, Convert.ToInt64(Scalar("select count(distinct FBomNumber) from ICBom where FItemID = 950 and FInterID <> 730001")));
            Assert.True(oShow.DeleteBill(lngBomID, ref sReturn), sReturn);
            // Deleting the copy also removes its ICBomChild rows.
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from ICBomChild where FInterID = " + lngBomID)));
        }

        /// <summary>
        /// The source BOM's operator is another id (16394), but the copy must count as made by the
        /// current user: the maker check passes for User and fails once CurUserName is switched to
        /// another t_User entry.
        /// </summary>
        [Fact]
        public void CopiedICBomIsMadeByTheUserWhoCopiedIt()
        {
            Exec("insert into ICBom (FInterID, FTranType, FBomNumber, FItemID, FUnitID, FAuxQty, FOperatorID) values (730101, 50, 'BOM-M', 951, 7, 1, 16394)");
            Exec("insert into t_User (FUserID, FName) values (16402, 'K3他人')");
            ClsGy_ICBomBill_K3 oBom = new ClsGy_ICBomBill_K3();
            long lngBomID = 0;
            string sBomNo = "", sReturn = "";
            Assert.True(oBom.AddBomBill(730101, ref sReturn), sReturn);
            Assert.True(oBom.Get_BOMIDByMaterID(951, ref lngBomID, ref sBomNo));
            Assert.True(oBom.Fun_CheckMakerIsSame(lngBomID));
            ClsPub.CurUserName = "K3他人";
            Assert.False(oBom.Fun_CheckMakerIsSame(lngBomID));
            // The name is restored here as well, though the next test's constructor would also
            // reset it.
            ClsPub.CurUserName = User;
        }

        /// <summary>
        /// Records a review row for sales order 740001, checks it with a note, closes it, and reads
        /// the recorded checks back before deleting by record number.
        /// </summary>
        [Fact]
        public void SalesOrderReviewRecordsItsChecksAndIsDeletedByItsRow()
        {
            ClsK3_SeOrderBill_CheckExtend_Ctl oReview = new ClsK3_SeOrderBill_CheckExtend_Ctl();
            oReview.omodel.HInterID = 740001;
            oReview.omodel.HBillNo = "XS-740001";
            oReview.omodel.HCusNumber = "C-01";
            string sReturn = "";
            Assert.True(oReview.AddBill(ref sReturn), sReturn);
            // The second argument 1 ends up as the status shown below.
            Assert.True(oReview.CheckBill(740001, 1, "资料齐全", ref sReturn), sReturn);
            Assert.True(oReview.CloseBill(740001, ref sReturn), sReturn);

            ClsK3_SeOrderBill_CheckExtend_Ctl oShow = new ClsK3_SeOrderBill_CheckExtend_Ctl();
            Assert.True(oShow.ShowBill(740001, ref sReturn), sReturn);
            // Both the data checker and the backer are expected to be the current user's name.
            Assert.Equal("XS-740001|C-01|1|" + User + "|资料齐全|" + User, string.Join("|", oShow.omodel.HBillNo, oShow.omodel.HCusNumber, oShow.omodel.HStatus, oShow.omodel.HDataChecker, oShow.omodel.HDataCheckNote, oShow.omodel.HBacker));
            Assert.Equal(DateTime.Today, ClsPub.isDate(oShow.omodel.HDataCheckDate));
            //删除按记录号（HItemID）
            Assert.True(oShow.DeleteBill(oShow.omodel.HItemID, ref sReturn), sReturn);
            Assert.False(new ClsK3_SeOrderBill_CheckExtend_Ctl().ShowBill(740001, ref sReturn));
        }

        /// <summary>
        /// Adds an other-in bill with two lines (items 101 and 102, quantities 5 and 10, warehouse
        /// 3) and checks the raw K3 rows: header type 10, biller id, status 0, FROB 1, and one
        /// entry per line.
        /// </summary>
        [Fact]
        public void AddedStockBillIsWrittenAsK3RowsWithItsUser()
        {
            ClsKf_OtherInBill_K3 oBill = new ClsKf_OtherInBill_K3();
            oBill.omodel.HBillNo = "QTRK-001";
            oBill.omodel.HDate = new DateTime(2026, 3, 5);
            foreach (int i in new[] { 1, 2 })
                oBill.DetailColl.Add(new Model.ClsKf_OtherInBillSub_K3 { HEntryID = i, HMaterID = 100 + i, HUnitID = 9, HQty = 5 * i, HAuxqty = 5 * i, HQtyMust = 5 * i, HAuxprice = 2, HAmount = 10 * i, HDCStockID = 3, HBatchNo = "B" + i });
            string sReturn = "";
            Assert.True(oBill.AddBill(ref sReturn), sReturn);

            DataTable oMain = Query("select FBillNo, FTranType, FBillerID, FStatus, FROB from ICStockBill where FInterID = " + oBill.omodel.HInterID);
            // Every header column is turned into text with Convert.ToString so the five values can
            // be compared as one string.
            Assert.Equal("QTRK-001|10|" + UserID + "|0|1", string.Join("|", oMain.Rows[0].ItemArray.Select(Convert.ToString)));
            // convert(int, FQty) drops the decimal part, so the quantity 5 reads as "5".
            DataTable oSub = Query("select ltrim(FItemID) + '|' + ltrim(convert(int, FQty)) + '|' + ltrim(FDCStockID) + '|' + FBatchNo from ICStockBillEntry where FInterID = " + oBill.omodel.HInterID + " order by FEntryID");
            Assert.Equal(new[] { "101|5|3|B1", "102|10|3|B2" }, oSub.Rows.Cast<DataRow>().Select(r => (string)r[0]));

            ClsKf_OtherInBill_K3 oShow = new ClsKf_OtherInBill_K3();
            Assert.True(oShow.ShowBill(oBill.omodel.HInterID, ref sReturn), sReturn);
            // The maker shown is the name for the stored biller id.
            Assert.Equal(User, oShow.omodel.HMaker);
            Assert.True(oShow.DeleteBill(oBill.omodel.HInterID, ref sReturn), sReturn);
            // Deleting the bill also removes its ICStockBillEntry rows.
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from ICStockBillEntry where FInterID = " + oBill.omodel.HInterID)));
        }

        //新增、显示到新对象、改单号、修改：返回内码
        static long ShowAndModify(DBUtility.ClsXt_BaseBill oBill)
        {
            // Called with bills whose models are already filled; any failed step stops the calling
            // test.
            string sReturn = "";
            Assert.True(oBill.AddBill(ref sReturn), sReturn);
            // omodel is reached by reflection because each bill declares its own model type.
            Func<object, object> Main = o => o.GetType().GetField("omodel").GetValue(o);
            // The key is read only after AddBill, because the add is what sets HInterID.
            long lngKey = Convert.ToInt64(Main(oBill).GetType().GetProperty("HInterID").GetValue(Main(oBill), null));
            // A new instance of the same runtime type makes the show read the database, not the
            // original object.
            DBUtility.ClsXt_BaseBill oShow = (DBUtility.ClsXt_BaseBill)Activator.CreateInstance(oBill.GetType());
            Assert.True(oShow.ShowBill(lngKey, ref sReturn), sReturn);
            // "MD-" plus the key gives each bill a new number that no other bill has.
            Main(oShow).GetType().GetProperty("HBillNo").SetValue(Main(oShow), "MD-" + lngKey, null);
            // The modify saves exactly what was shown; the caller then reads columns to confirm
            // the values survived show and modify.
            Assert.True(oShow.ModifyBill(lngKey, ref sReturn), sReturn);
            return lngKey;
        }

        //如画面所填：空文本为 ""，空日期为 1900-01-01
        static T Screen<T>(T o)
        {
            // Only writable string and DateTime properties are touched: null strings become "" and
            // default dates become 1900-01-01; all other values stay as set.
            foreach (PropertyInfo p in typeof(T).GetProperties().Where(x => x.CanWrite))
            {
                if (p.PropertyType == typeof(string) && p.GetValue(o, null) == null) p.SetValue(o, "", null);
                if (p.PropertyType == typeof(DateTime) && (DateTime)p.GetValue(o, null) == default(DateTime)) p.SetValue(o, new DateTime(1900, 1, 1), null);
            }
            return o;
        }

        static string Rows(string sSql)
        {
            return string.Join(";", Query(sSql).Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray.Select(v => v is string ? (string)v : Convert.ToDouble(v).ToString(System.Globalization.CultureInfo.InvariantCulture)))));
        }

        [Fact]
        public void ShownK3StockBillsKeepTheirValuesThroughModify()
        {
            // All four bills share this date; Screen fills every other empty field the way a blank
            // form would.
            DateTime dDate = new DateTime(2026, 3, 5);
            ClsKf_OtherInBill_K3 oOtherIn = new ClsKf_OtherInBill_K3();
            oOtherIn.omodel = Screen(new Model.ClsKf_OtherInBillMain_K3 { HBillNo = "SM-1", HDate = dDate, HFManagerID = 31, HSManagerID = 32 });
            ClsKf_EntrustOutBill_K3 oEntrust = new ClsKf_EntrustOutBill_K3();
            oEntrust.omodel = Screen(new Model.ClsKf_EntrustOutBillMain_K3 { HBillNo = "SM-2", HDate = dDate });
            ClsKf_SellOutBill_K3 oSell = new ClsKf_SellOutBill_K3();
            oSell.omodel = Screen(new Model.ClsKf_SellOutBillMain_K3 { HBillNo = "SM-3", HDate = dDate, HAddress = "深圳南山" });
            ClsKf_ProductInBill_K3 oProdIn = new ClsKf_ProductInBill_K3();
            oProdIn.omodel = Screen(new Model.ClsKf_ProductInBillMain_K3 { HBillNo = "SM-4", HDate = dDate, FSelTranType = 85 });
            foreach (int i in new[] { 1, 2 })
            {
                // Quantity 5i with required quantity 6i gives entry rows "5|6" and "10|12".
                oOtherIn.DetailColl.Add(Screen(new Model.ClsKf_OtherInBillSub_K3 { HEntryID = i, HMaterID = 100 + i, HQty = 5 * i, HAuxqty = 5 * i, HQtyMust = 6 * i, HAuxQtyMust = 6 * i }));
                // Entry 1 has quantity 5, price 2.5 and amount 12.5; entry 2 has quantity 10,
                // price 5 and amount 50, so each stored unit price equals HPrice.
                oEntrust.DetailColl.Add(Screen(new Model.ClsKf_EntrustOutBillSub_K3 { HEntryID = i, HMaterID = 100 + i, HQty = 5 * i, HQtyMust = 5 * i, HPrice = 2.5 * i, HAmount = 12.5 * i * i }));
            }
            // Format templates: {0} is the column list and {1} the key that ShowAndModify returns.
            string sEntry = "Select {0} from ICStockBillEntry where FInterID = {1} order by FEntryID", sMain = "Select {0} from ICStockBill where FInterID = {1}";
            // HFManagerID 31 and HSManagerID 32 must come back in FFManagerID and FSManagerID
            // after add, show and modify.
            Assert.Equal("31|32", Rows(string.Format(sMain, "FFManagerID, FSManagerID", ShowAndModify(oOtherIn))));
            // oOtherIn.omodel.HInterID holds the same key ShowAndModify returned, because the add
            // wrote it into that model.
            Assert.Equal("5|6;10|12", Rows(string.Format(sEntry, "Fauxqty, FAuxQtyMust", oOtherIn.omodel.HInterID)));
            // Both Fauxprice and FRealPrice must hold the shown unit price, 2.5 and then 5.
            Assert.Equal("2.5|2.5;5|5", Rows(string.Format(sEntry, "Fauxprice, FRealPrice", ShowAndModify(oEntrust))));
            // HAddress is stored as FFetchAdd.
            Assert.Equal("深圳南山", Rows(string.Format(sMain, "FFetchAdd", ShowAndModify(oSell))));
            // FSelTranType 85 is kept through modify.
            Assert.Equal("85", Rows(string.Format(sMain, "FSelTranType", ShowAndModify(oProdIn))));
        }
    }
}
