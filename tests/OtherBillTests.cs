/*
 * Runs every bill class of the other modules through a reflection-driven round trip, then tests
 * single scenarios. Bills() finds each concrete ClsXt_BaseBill subclass in the DAL assembly whose
 * name starts with "Cls" plus a module prefix and does not end in "_K3". Each class takes one of
 * three paths, chosen by the name lists: the item-ID round trip, an add-only run, or
 * BillRoundTrip.Run with a skip list. Later tests seed rows through SQLHelper.ClsCN, call the
 * class, and read tables back with Rows. Several set ClsPub.CurUserName themselves, since the name
 * is shared process state and some results depend on it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using DBUtility;
using Pub_Class;
using Xunit;

namespace DAL.Tests
{
    /// <summary>
    /// 其他模块（销售、采购、客户、工资、办公、人事、设备、售后、项目、应收应付、A3、系统、公用）的单据与单用途类
    /// </summary>
    [Collection("db")]
    public class OtherBillTests
    {
        /// <summary>
        /// A type is included when its name starts with "Cls" plus one of these prefixes; "K3_"
        /// classes count here unless the name ends in "_K3".
        /// </summary>
        static readonly string[] Modules = { "Xs_", "Cg_", "Crm_", "Pay_", "OA_", "HR_", "OF_", "Sup_", "Sb_", "CB_", "Sec_", "Pro_", "YS_", "YF_", "A3_", "Xt_", "Gy_", "K3_", "Product_" };

        // 类自己填的成员（制单人、制单日期、单据类型），不由调用方给
        static readonly string[] Own = { "HMaker", "HMakeDate", "HBillType", "HBillSubType" };

        // 新增只写表头的单据（显示也只读表头，或不显示明细）
        static readonly string[] HeaderOnly = { "ClsCg_SupStatusChangeBill", "ClsCrm_CampaignBill", "ClsCrm_CounterWorkerBill", "ClsCrm_CusCommemorateBill",
            "ClsCrm_CusServiceBill", "ClsCrm_LinkManBill", "ClsCrm_ProdQualityBookBill", "ClsOF_GoodsPassBill", "ClsOF_UseCarQuestBill",
            "ClsOF_WorkInjuryBill", "ClsPay_ErrWorkTimesRequestBill", "ClsPro_DesignBlueRequestBill", "ClsPro_ProjectCheckBill", "ClsPro_ProjectRequestBill",
            "ClsXs_CusRatingChangeBill", "ClsOA_EmpMessageBill", "ClsCrm_LinkNoteBill", "ClsCrm_SellChanceChangeBill", "ClsCrm_WorkNoteBill", "ClsCrm_WorkPlanBill" };

        // 修改不改单据号的单据：改备注检验修改
        static readonly string[] FixedBillNo = { "ClsCrm_CampaignBill", "ClsCrm_CounterWorkerBill", "ClsCrm_CusCommemorateBill", "ClsCrm_CusServiceBill",
            "ClsCrm_LinkManBill", "ClsCrm_ProdQualityBookBill", "ClsPro_DesignBlueRequestBill", "ClsPro_ProjectCheckBill", "ClsPro_ProjectRequestBill",
            "ClsCrm_LinkNoteBill", "ClsCrm_SellChanceChangeBill", "ClsCrm_WorkNoteBill", "ClsCrm_WorkPlanBill", "ClsOF_WorkInjuryBill" };

        // 不许修改（个人消息）：不检验修改
        static readonly string[] NoModifyCheck = { "ClsOA_EmpMessageBill" };

        // 不能工作的类及原因（见报告）：不计入断言
        static readonly Dictionary<string, string> Broken = new Dictionary<string, string>
        {
        };

        // 以文本存日期时间的成员（类按日期显示）：样例文本不是日期，不填
        static readonly Dictionary<string, string[]> Times = new Dictionary<string, string[]>
        {
            { "ClsCrm_LinkNoteBill", new[] { "HLinkTime" } },
            { "ClsCrm_WorkNoteBill", new[] { "HBeginTime", "HEndTime" } },
        };

        // 按自增 HItemID 存放的记录或分录组：新增后按最大 HItemID 显示、删除
        static readonly string[] ItemRows = { "ClsGy_CostItemAverageType", "ClsGy_CostItemFixRate", "ClsGy_LineCenterSub", "ClsGy_WorkCenterSourceBill",
            "ClsGy_WorkTypeSub", "ClsCB_ItemMoneyBill_Tmp", "ClsOA_EmpMinMessage" };
        // 其中按上级内码成组存放的分录：工作中心下属资源按 HCenterID
        static readonly Dictionary<string, string> ItemGroups = new Dictionary<string, string> { { "ClsGy_WorkCenterSourceBill", "HCenterID" } };

        // 只新增的类（成本计算结果、产品资料）
        static readonly string[] AddOnly = { "ClsCB_MaterMoneyCost_D", "ClsCB_PayMoneyCost_D", "ClsProduct_Add" };

        // 不做往返的类：会签表另有审核流测试；A3 单据只按单据号从 A3 视图显示（另有测试）；字段对应表的表头按 HItemID 存取（另有测试）
        static readonly string[] Elsewhere = { "ClsA3_SellOutBill_CheckExtend_Ctl", "ClsXs_SeSampleBill_Extend_Ctl", "ClsK3_SeOrderBill_CheckExtend_Ctl",
            "ClsA3_SellOutBill", "ClsA3_SeOrderBill", "ClsOA_FieldToChange" };

        /// <summary>
        /// Sorting by name keeps the order of the failure list the same from run to run.
        /// </summary>
        public static IEnumerable<Type> Bills()
        {
            return typeof(DAL.ClsUser).Assembly.GetTypes()
                .Where(t => t.IsSubclassOf(typeof(ClsXt_BaseBill)) && !t.IsAbstract && !t.Name.EndsWith("_K3")
                    && Modules.Any(m => t.Name.StartsWith("Cls" + m)))
                .OrderBy(t => t.Name);
        }

        /// <summary>
        /// Returns null when the type has no public field of that name, so callers can check for
        /// DetailColl or DetailEmpColl without a separate test.
        /// </summary>
        static object Field(object o, string sName)
        {
            FieldInfo f = o.GetType().GetField(sName);
            return f == null ? null : f.GetValue(o);
        }

        /// <summary>
        /// Selects the overload by exact argument types, with every string argument standing for a
        /// ref string (the message slot). When nothing matches, m is null and the invoke throws;
        /// the round-trip loop records that as the class's failure.
        /// </summary>
        static bool Call(object o, string sMethod, params object[] oArgs)
        {
            MethodInfo m = o.GetType().GetMethod(sMethod, Array.ConvertAll(oArgs, a => a is string ? typeof(string).MakeByRefType() : a.GetType()));
            try { return (bool)m.Invoke(o, oArgs); }
            catch (TargetInvocationException e) { throw new InvalidOperationException(sMethod + "：" + e.InnerException.Message); }
        }

        /// <summary>
        /// All reads in this class go through the system connection and keep only the first table.
        /// </summary>
        static DataTable Rows(string sSql)
        {
            return new SQLHelper.ClsCN().RunProcReturn(sSql, "t").Tables[0];
        }

        /// <summary>
        /// HItemID is set by the database on insert, so it is neither filled nor compared.
        /// </summary>
        static readonly string[] ItemOwn = Own.Concat(new[] { "HItemID" }).ToArray();

        /// <summary>
        /// For rows keyed by HItemID: fills the header from seed 300 and, when DetailColl exists,
        /// adds one detail row from seed 310. The row compared after show is that detail row, or
        /// the header when there is none; the key is looked up from the newest row in the matching
        /// table.
        /// </summary>
        static string ItemRoundTrip(Type oType)
        {
            ClsXt_BaseBill oBill = (ClsXt_BaseBill)Activator.CreateInstance(oType);
            object oMain = Field(oBill, "omodel");
            IList oDetail = Field(oBill, "DetailColl") as IList;
            BillRoundTrip.Fill(oMain, 300, ItemOwn);
            object oRow = oMain;
            if (oDetail != null)
            {
                oRow = Activator.CreateInstance(oDetail.GetType().GetGenericArguments()[0]);
                BillRoundTrip.Fill(oRow, 310, ItemOwn);
                oDetail.Add(oRow);
            }
            // The "" matches the ref string parameter of AddBill.
            if (!Call(oBill, "AddBill", "")) return oType.Name + ": AddBill 返回 false";
            // Bills with details store the compared row in MvarItemKeySub; bills without them use
            // MvarItemKey.
            string sTable = oDetail != null ? oBill.MvarItemKeySub : oBill.MvarItemKey;
            string sKey;
            if (!ItemGroups.TryGetValue(oType.Name, out sKey)) sKey = "HItemID";
            // Takes the key column of the row with the largest HItemID, which must be the row just
            // added; for a grouped class this is the group's HCenterID, not the row id.
            long lngKey = ClsPub.isLong(Rows("select " + sKey + " from " + sTable + " where HItemID=(select max(HItemID) from " + sTable + ")").Rows[0][0]);
            ClsXt_BaseBill oShow = (ClsXt_BaseBill)Activator.CreateInstance(oType);
            if (!Call(oShow, "ShowBill", lngKey, "")) return oType.Name + ": 新增的 " + lngKey + " 未显示";
            IList oShown = Field(oShow, "DetailColl") as IList;
            // When the class has details, the first shown detail is compared with the added row.
            string sDiff = BillRoundTrip.Compare(oRow, oDetail != null ? oShown[0] : Field(oShow, "omodel"), oType.Name);
            if (sDiff != null) return sDiff;
            // If DeleteBill is not overridden, the base version is not run and the class passes
            // once the comparison succeeds.
            if (oType.GetMethod("DeleteBill", new[] { typeof(long), typeof(string).MakeByRefType() }).DeclaringType == typeof(ClsXt_BaseBill)) return null;
            Call(oShow, "DeleteBill", lngKey, "");
            // After delete, no row with that key may remain in the same table.
            return Rows("select HItemID from " + sTable + " where " + sKey + "=" + lngKey).Rows.Count == 0 ? null : oType.Name + ": 删除后仍在";
        }

        /// <summary>
        /// Fills every public field whose name starts with "omodel", since a class may have more
        /// than one, from seed 400, and checks only that AddBill returns true.
        /// </summary>
        static string AddOnlyRun(Type oType)
        {
            object oBill = Activator.CreateInstance(oType);
            foreach (FieldInfo f in oType.GetFields().Where(f => f.Name.StartsWith("omodel")))
                BillRoundTrip.Fill(f.GetValue(oBill), 400, Own);
            return Call(oBill, "AddBill", "") ? null : oType.Name + ": AddBill 返回 false";
        }

        /// <summary>
        /// For each discovered class outside Elsewhere, builds a skip list from the name lists and
        /// sends the class down one of the three paths; the error text is kept unless the class is
        /// listed in Broken.
        /// </summary>
        [Fact]
        public void EveryOtherBillAddsShowsModifiesAndDeletes()
        {
            List<string> oFailures = new List<string>();
            foreach (Type oType in Bills().Where(t => !Elsewhere.Contains(t.Name)))
            {
                List<string> oSkip = new List<string>(Own);
                // Listing DetailColl means no detail lines are filled or compared for header-only
                // bills.
                if (HeaderOnly.Contains(oType.Name)) oSkip.Add("DetailColl");
                // The method name goes into the same skip list that is passed to Run.
                if (NoModifyCheck.Contains(oType.Name)) oSkip.Add("ModifyBill");
                // Bills that keep their number on modify have HBillNo left out.
                if (FixedBillNo.Contains(oType.Name)) oSkip.Add("HBillNo");
                if (Times.ContainsKey(oType.Name)) oSkip.AddRange(Times[oType.Name]);
                string sError;
                try
                {
                    // ItemRows is checked before AddOnly; any other class uses BillRoundTrip.Run.
                    if (ItemRows.Contains(oType.Name)) sError = ItemRoundTrip(oType);
                    else if (AddOnly.Contains(oType.Name)) sError = AddOnlyRun(oType);
                    else sError = BillRoundTrip.Run(oType, oSkip);
                }
                catch (Exception e) { sError = oType.Name + ": " + e.Message; }
                // Broken is empty, so every error counts.
                if (sError != null && !Broken.ContainsKey(oType.Name)) oFailures.Add(sError);
            }
            // The message gives the failure count against the total number of discovered classes,
            // followed by each error.
            Assert.True(oFailures.Count == 0, oFailures.Count + " / " + Bills().Count() + "\n" + string.Join("\n", oFailures));
        }

        static void Exec(string sSql)
        {
            new SQLHelper.ClsCN().RunProc(sSql);
        }

        /// <summary>
        /// 两张明细的单据：第二明细（DetailEmpColl / DetailColl2）随新增、修改写入 MvarItemKeySub2，显示读回，删除一并删去
        /// </summary>
        [Fact]
        public void SecondEntryListIsAddedShownModifiedAndDeleted()
        {
            // Uses DetailEmpColl when the bill has it and DetailColl2 otherwise.
            Func<object, IList> Second = o => (IList)(Field(o, "DetailEmpColl") ?? Field(o, "DetailColl2"));
            foreach (Type oType in new[] { typeof(ClsPay_GroupBalBill), typeof(ClsSup_AskPriceBill), typeof(ClsGy_MouldFile), typeof(ClsOA_WorkLinkBill) })
            {
                string sReturn = "";
                ClsXt_BaseBill oBill = (ClsXt_BaseBill)Activator.CreateInstance(oType);
                // Header seed 500; the detail rows below use seeds 510 and 520 in each list.
                BillRoundTrip.Fill(Field(oBill, "omodel"), 500, Own);
                // Both the first and the second detail list get two new rows each.
                foreach (IList oList in new[] { (IList)Field(oBill, "DetailColl"), Second(oBill) })
                    for (int i = 1; i <= 2; i++)
                    {
                        oList.Add(Activator.CreateInstance(oList.GetType().GetGenericArguments()[0]));
                        // The lists on a new instance start empty, so i - 1 is the row just added.
                        BillRoundTrip.Fill(oList[i - 1], 500 + i * 10, Own);
                    }
                Assert.True(oBill.AddBill(ref sReturn), sReturn);
                // The newest HInterID in the header table is taken as the bill just added.
                long lngKey = ClsPub.isLong(Rows("select max(HInterID) from " + oBill.MvarItemKey).Rows[0][0]);
                Func<int> Count = () => Rows("select HInterID from " + oBill.MvarItemKeySub2 + " where HInterID=" + lngKey).Rows.Count;
                // Both second-list rows were written on add.
                Assert.Equal(2, Count());
                ClsXt_BaseBill oShow = (ClsXt_BaseBill)Activator.CreateInstance(oType);
                Assert.True(oShow.ShowBill(lngKey, ref sReturn), sReturn);
                //工作联系单的显示不读第二明细（其实体没有成员）
                foreach (object oRow in oType == typeof(ClsOA_WorkLinkBill) ? new object[0] : Second(oBill).Cast<object>())
                    Assert.Contains(Second(oShow).Cast<object>(), o => BillRoundTrip.Compare(oRow, o, oType.Name) == null);
                // The row is removed from the original object, which is then saved, so modify must
                // rewrite the second list to match its contents.
                Second(oBill).RemoveAt(0);
                Assert.True(oBill.ModifyBill(lngKey, ref sReturn), sReturn);
                Assert.Equal(1, Count());
                // Deleting the bill also deletes its second-list rows.
                Assert.True(oShow.DeleteBill(lngKey, ref sReturn), sReturn);
                Assert.Equal(0, Count());
            }
        }

        /// <summary>
        /// 表头没有 HInterID、按自增 HItemID 存取的单据：基类的新增、显示、修改、删除按 HItemID
        /// </summary>
        [Fact]
        public void BillsKeyedByItemIDAreAddedShownModifiedAndDeleted()
        {
            // HTableName and HFieldName only have to be stored and read back; no such table or
            // field is needed.
            string sReturn = "";
            ClsOA_FieldToChange oField = new ClsOA_FieldToChange();
            oField.omodel.HTableName = "Sc_ICMOBillMain";
            oField.omodel.HFieldName = "HDeptID";
            foreach (string sRemark in new[] { "甲", "乙" }) oField.DetailColl.Add(new Model.ClsOA_FieldToChangeSub { HRemark = sRemark, HEntryCloseDate = new DateTime(1900, 1, 1) });
            Assert.True(oField.AddBill(ref sReturn), sReturn);
            // The add writes the new HItemID into the model, and that value is the key for show,
            // modify and delete.
            long lngKey = oField.omodel.HItemID;
            ClsOA_FieldToChange oShow = new ClsOA_FieldToChange();
            Assert.True(oShow.ShowBill(lngKey, ref sReturn), sReturn);
            Assert.Equal("HDeptID", oShow.omodel.HFieldName);
            // Sorting makes the check independent of the order the detail rows are read back in.
            Assert.Equal(new[] { "乙", "甲" }, oShow.DetailColl.Select(d => d.HRemark).OrderBy(x => x));
            oShow.omodel.HFieldName = "HEmpID";
            oShow.DetailColl.RemoveAt(0);
            // The modify must save the new field name and leave only one detail row.
            Assert.True(oShow.ModifyBill(lngKey, ref sReturn), sReturn);
            Assert.Equal("HEmpID", Rows("select HFieldName from OA_FieldToChangeMain where HItemID=" + lngKey).Rows[0][0]);
            Assert.Equal(1, Rows("select HInterID from OA_FieldToChangeSub where HInterID=" + lngKey).Rows.Count);
            Assert.True(oShow.DeleteBill(lngKey, ref sReturn), sReturn);
            // Adding the two counts checks that header and detail rows are both gone.
            Assert.Equal(0, Rows("select HItemID from OA_FieldToChangeMain where HItemID=" + lngKey).Rows.Count + Rows("select HInterID from OA_FieldToChangeSub where HInterID=" + lngKey).Rows.Count);

            ClsOA_EmpMinMessage oMessage = new ClsOA_EmpMinMessage();
            oMessage.omodel.HDate = DateTime.Today;
            oMessage.omodel.HDescription = "微讯7720";
            Assert.True(oMessage.AddBill(ref sReturn), sReturn);
            // The add does not return a key, so the row is found by its unique description.
            long lngMessage = ClsPub.isLong(Rows("select HItemID from OA_EmpMinMessage where HDescription='微讯7720'").Rows[0][0]);
            Assert.True(new ClsOA_EmpMinMessage().DeleteBill(lngMessage, ref sReturn), sReturn);
            // After delete, showing the message fails.
            Assert.False(new ClsOA_EmpMinMessage().ShowBill(lngMessage, ref sReturn));
        }

        /// <summary>
        /// 物品放行单：修改放行原因后保存，显示的是改后的原因
        /// </summary>
        [Fact]
        public void GoodsPassReasonIsSavedWhenTheBillIsModified()
        {
            // The reason is changed on the same object that was added, and then saved.
            string sReturn = "";
            ClsOF_GoodsPassBill oBill = new ClsOF_GoodsPassBill();
            oBill.omodel.HBillNo = "FX-7701";
            oBill.omodel.HDate = oBill.omodel.HOutComDate = DateTime.Today;
            oBill.omodel.HReason = "送修";
            Assert.True(oBill.AddBill(ref sReturn), sReturn);
            oBill.omodel.HReason = "退货";
            Assert.True(oBill.ModifyBill(oBill.omodel.HInterID, ref sReturn), sReturn);
            ClsOF_GoodsPassBill oShow = new ClsOF_GoodsPassBill();
            Assert.True(oShow.ShowBill(oBill.omodel.HInterID, ref sReturn), sReturn);
            Assert.Equal("退货", oShow.omodel.HReason);
        }

        // ===== 单用途类 =====

        [Fact]
        public void ShiftPlanIsAddedReplacedAndDeletedByDate()
        {
            // The work center has 7.5 hours; its source has 8 hours and 2 shifts.
            Exec("insert into Gy_WorkCenter (HNumber, HWorkTimes) values ('WC7701', 7.5)");
            long lngCenter = ClsPub.isLong(Rows("select max(HItemID) from Gy_WorkCenter").Rows[0][0]);
            Exec("insert into Gy_Source (HNumber, HCenterID, HWorkTimes, HClassCount) values ('S7701', " + lngCenter + ", 8, 2)");
            long lngSource = ClsPub.isLong(Rows("select max(HItemID) from Gy_Source").Rows[0][0]);
            DateTime dDay = new DateTime(2026, 3, 2);
            {
                ClsGy_PlanShifts_Ctl oCtl = new ClsGy_PlanShifts_Ctl();
                oCtl.oModel.HSourceID = lngSource;
                oCtl.oModel.HDate = dDay;
                oCtl.oModel.HShiftsID = 2;
                oCtl.oModel.HRemark = "早班";
                // The second AddNew for the same source and date replaces the first row instead of
                // adding another.
                Assert.True(oCtl.AddNew());
                oCtl.oModel.HShiftsID = 3;
                oCtl.oModel.HOverTimes = 1.5;
                oCtl.oModel.HRemark = "夜班";
                Assert.True(oCtl.AddNew());

                ClsGy_PlanShifts_View oView = new ClsGy_PlanShifts_View();
                // The date is passed as short-date text in the current culture.
                Assert.True(oView.GetInfoByDate(lngSource, dDay.ToShortDateString()));
                Assert.Equal(3, oView.omodel.HShiftsID);
                Assert.Equal(1.5, oView.omodel.HOverTimes);
                Assert.Equal("夜班", oView.omodel.HRemark);
                Assert.Equal(dDay, oView.omodel.HDate);
                // Only one row remains for the source after the replacing add.
                Assert.Equal(1, Rows("select HItemID from Gy_PlanShifts where HSourceID=" + lngSource).Rows.Count);
                Assert.False(oView.GetInfoByDate(lngSource, dDay.AddDays(1).ToShortDateString()));
                // 7.5 is the center's HWorkTimes, not the source's 8.
                Assert.Equal(7.5f, oView.GetInfoBySource(lngSource));
                // The expected 16 is the source's HWorkTimes 8 times its HClassCount 2.
                Assert.Equal(16f, oView.GetInfoBySource_Line(lngSource));

                // Deleting by source and date removes the plan, so it is no longer found.
                Assert.True(oCtl.Delete(lngSource, dDay.ToShortDateString()));
                Assert.False(oView.GetInfoByDate(lngSource, dDay.ToShortDateString()));
            }
        }

        [Fact]
        public void BarCodeIsAddedFoundListedAndDeleted()
        {
            ClsGy_BarCodeEdit_Ctl oCtl = new ClsGy_BarCodeEdit_Ctl();
            // HInterID is text here, and HBillType "BC7702" is the value the grid lookup below
            // searches by.
            oCtl.DetailColl.Add(new Model.ClsGy_BarCodeEdit_Model { HInterID = "7702", HEntryID = 1, HBillType = "BC7702", HMaterID = 7702, HQty = 5, HBarCode = "BC7702-1", HBatchNo = "B1", HWhID = 4 });
            oCtl.DetailColl.Add(new Model.ClsGy_BarCodeEdit_Model { HInterID = "7702", HEntryID = 2, HBillType = "BC7702", HMaterID = 7703, HQty = 6, HBarCode = "BC7702-2", HBatchNo = "B2", HWhID = 4 });
            Assert.True(oCtl.AddNew());

            ClsGy_BarCodeEdit_Ctl oFind = new ClsGy_BarCodeEdit_Ctl();
            // 7703 is the second row's HMaterID; both rows share HInterID 7702.
            Assert.True(oFind.Show(7703));
            Assert.Equal("BC7702-2", oFind.omodel.HBarCode);
            Assert.Equal(6, oFind.omodel.HQty);
            Assert.Equal("B2", oFind.omodel.HBatchNo);
            DataTable oList = oFind.SetGridViewByBillNo("BC7702").Tables[0];
            Assert.Equal(new[] { "BC7702-1", "BC7702-2" }, oList.Rows.Cast<DataRow>().Select(r => r["HBarCode"].ToString()).OrderBy(x => x));
            // The grid lookup returns null, not an empty set, when no row matches.
            Assert.Null(oFind.SetGridViewByBillNo("BC-none"));

            Exec("insert into Gy_BarCodeBill (hbarcode) values ('P7702')");
            // A barcode counts as a parent only when it is in Gy_BarCodeBill.
            Assert.True(oFind.HavParentCarCode("P7702"));
            Assert.False(oFind.HavParentCarCode("BC7702-1"));

            // Rows are deleted by the HItemID values taken from the grid listing.
            foreach (DataRow r in oList.Rows) Assert.True(oFind.DeleteByID(ClsPub.isLong(r["HItemID"])));
            Assert.False(oFind.Show(7703));
            Assert.Null(oFind.SetGridViewByBillNo("BC7702"));
        }

        [Fact]
        public void IcmoSplitGroupIsSavedReplacedAndShown()
        {
            string sReturn = "";
            // A group is identified by task, split number, source and group.
            ClsSc_ICMOSortBill_Group oGroup = new ClsSc_ICMOSortBill_Group();
            oGroup.omodel = new Model.ClsSc_ICMOSortBill_GroupMain { HICMOInterID = 7704, HICMOBillNo = "WO7704", HSplitNO = "2", HMaterID = 9, HSourceID = 5, HGroupID = 6 };
            foreach (long lngEmp in new long[] { 11, 12, 13 }) oGroup.DetailColl.Add(new Model.ClsSc_ICMOSortBill_GroupSub { HEmpID = lngEmp });
            Assert.True(oGroup.AddBill(ref sReturn), sReturn);
            oGroup.DetailColl.RemoveAt(0);
            // Adding again with the same identifying fields replaces the first save: employees 12
            // and 13 remain and 11 is gone.
            Assert.True(oGroup.AddBill(ref sReturn), sReturn);

            ClsSc_ICMOSortBill_Group oShow = new ClsSc_ICMOSortBill_Group();
            Assert.True(oShow.ShowBill(7704, "2", 5, 6, ref sReturn), sReturn);
            Assert.Equal("WO7704", oShow.omodel.HICMOBillNo);
            Assert.Equal(9, oShow.omodel.HMaterID);
            Assert.Equal(new long[] { 12, 13 }, oShow.DetailColl.Select(d => d.HEmpID).OrderBy(x => x));
            // Another split number ("3") under the same task finds nothing.
            Assert.False(oShow.ShowBill(7704, "3", 5, 6, ref sReturn));
        }

        // ===== 审核流：下一审核人是当前审核项目之后的一项 =====

        static ClsA3_SellOutBill_CheckExtend_Ctl SellOut(string sBillNo)
        {
            // Reads the review back by bill number into a fresh object each time.
            string sReturn = "";
            ClsA3_SellOutBill_CheckExtend_Ctl o = new ClsA3_SellOutBill_CheckExtend_Ctl();
            Assert.True(o.ShowBill(sBillNo, ref sReturn), sReturn);
            return o;
        }

        [Fact]
        public void SellOutReviewGoesAccountantThenGeneralManager()
        {
            string sReturn = "";
            // The current user name is what the review records as each step's checker.
            ClsPub.CurUserName = "财务甲";
            ClsA3_SellOutBill_CheckExtend_Ctl oBill = new ClsA3_SellOutBill_CheckExtend_Ctl();
            oBill.omodel.HBillNo = "FH7705";
            oBill.omodel.HCusNumber = "C01";
            oBill.omodel.HReceiveMoney = 300;
            oBill.omodel.HRequester = "业务乙";
            oBill.omodel.HRequesterDate = "2026-03-01";
            Assert.True(oBill.AddBill(ref sReturn), sReturn);
            // A new review starts at status 1.
            Assert.Equal(1, SellOut("FH7705").omodel.HStatus);

            // The accountant step moves status to 2 and records name, note and date, but leaves
            // the final manager step empty.
            Assert.True(oBill.CheckBill("FH7705", new DateTime(2026, 3, 2), "HAccManager", "款已到", ref sReturn), sReturn);
            ClsA3_SellOutBill_CheckExtend_Ctl oShown = SellOut("FH7705");
            Assert.Equal(2, oShown.omodel.HStatus);
            Assert.Equal("财务甲", oShown.omodel.HAccManager);
            Assert.Equal("款已到", oShown.omodel.HAccManagerNote);
            Assert.Equal(new DateTime(2026, 3, 2), ClsPub.isDate(oShown.omodel.HAccManagerDate));
            Assert.Equal("", oShown.omodel.HLstManager);

            ClsPub.CurUserName = "总经理丙";
            // The final manager step moves status to 3.
            Assert.True(oBill.CheckBill("FH7705", new DateTime(2026, 3, 3), "HLstManager", "同意", ref sReturn), sReturn);
            oShown = SellOut("FH7705");
            Assert.Equal(3, oShown.omodel.HStatus);
            Assert.Equal("总经理丙", oShown.omodel.HLstManager);

            // 退回后单据不再参与审核：下一审核人过程报单据不存在，审核返回 false
            Assert.True(oBill.CloseBill("FH7705", ref sReturn));
            // Once closed, the review can no longer be shown.
            Assert.False(oBill.ShowBill("FH7705", ref sReturn));
            // Checking a closed review fails, and the message says the review does not exist.
            Assert.False(oBill.CheckBill("FH7705", DateTime.Today, "HLstManager", "", ref sReturn));
            Assert.Equal("发货评审单不存在！", sReturn);
        }

        [Fact]
        public void SampleReviewNamesTheCheckerDueAndTheOneAfter()
        {
            string sReturn = "";
            ClsXs_SeSampleBill_Extend_Ctl oBill = new ClsXs_SeSampleBill_Extend_Ctl();
            oBill.omodel.HBillNo = "YP7706";
            oBill.omodel.HRequesterDate = "2026-03-01";
            // A new sample review starts at status 1, with HManager due now and HAccManager next.
            Assert.True(oBill.AddBill(ref sReturn), sReturn);
            DataRow r = Rows("select HStatus, HNowChecker, HNextChecker from Xs_SeSampleBill_Extend where HBillNo='YP7706'").Rows[0];
            Assert.Equal(new object[] { 1L, "HManager", "HAccManager" }, new object[] { ClsPub.isLong(r[0]), r[1], r[2] });

            ClsPub.CurUserName = "经理甲";
            // The manager step takes 0 as its amount.
            Assert.True(oBill.CheckBill("YP7706", 0, "HManager", "可做", ref sReturn), sReturn);
            ClsPub.CurUserName = "财务乙";
            // The accountant step stores 880, which comes back as HReceiveMoney.
            Assert.True(oBill.CheckBill("YP7706", 880, "HAccManager", "已收样品费", ref sReturn), sReturn);
            r = Rows("select HStatus, HNowChecker, HNextChecker from Xs_SeSampleBill_Extend where HBillNo='YP7706'").Rows[0];
            // Two checks move the review two steps: status 3, with HProdMan due now and
            // HLstManager next.
            Assert.Equal(new object[] { 3L, "HProdMan", "HLstManager" }, new object[] { ClsPub.isLong(r[0]), r[1], r[2] });

            ClsXs_SeSampleBill_Extend_Ctl oShown = new ClsXs_SeSampleBill_Extend_Ctl();
            Assert.True(oShown.ShowBill("YP7706", ref sReturn), sReturn);
            Assert.Equal("经理甲", oShown.omodel.HManager);
            Assert.Equal("财务乙", oShown.omodel.HAccManager);
            Assert.Equal(880, oShown.omodel.HReceiveMoney);
            Assert.Equal(3, oShown.omodel.HStatus);
        }

        [Fact]
        public void OrderReviewStartsAfterTheDataCheckDoneAtEntry()
        {
            string sReturn = "";
            ClsK3_SeOrderBill_CheckExtend_Ctl oBill = new ClsK3_SeOrderBill_CheckExtend_Ctl();
            oBill.omodel.HInterID = 7707;
            oBill.omodel.HBillNo = "SO7707";
            oBill.omodel.HDataChecker = "跟单甲";
            oBill.omodel.HDataCheckDate = "2026-03-01";
            // Entering the order with a data checker already filled skips the first step, so the
            // review starts at status 2.
            Assert.True(oBill.AddBill(ref sReturn), sReturn);
            ClsK3_SeOrderBill_CheckExtend_Ctl oShown = new ClsK3_SeOrderBill_CheckExtend_Ctl();
            Assert.True(oShown.ShowBill(7707, ref sReturn), sReturn);
            Assert.Equal(2, oShown.omodel.HStatus);

            ClsPub.CurUserName = "计划乙";
            // The current status is passed in as the step being checked.
            Assert.True(oBill.CheckBill(7707, oShown.omodel.HStatus, "超率可接受", ref sReturn));
            // After the over-rate check, the next-checker procedure returns 99.
            Assert.Equal(99, ClsPub.isLong(Rows("exec h_p_GetNextChecker_Order 7707").Rows[0][0]));
            Assert.True(oShown.ShowBill(7707, ref sReturn), sReturn);
            Assert.Equal(3, oShown.omodel.HStatus);
            Assert.Equal("计划乙", oShown.omodel.HOverRateChecker);
            // Only the over-rate checker is filled; the production-ability checker is still empty.
            Assert.Equal("", oShown.omodel.HProdAbilityChecker);
        }

        // ===== A3 单据：按单据号（字符内码）从 A3 的单据视图显示，审核信息取自本系统的审核扩展表 =====

        [Fact]
        public void A3SalesOrderAndSellOutShowFromA3WithTheirReviewRecords()
        {
            string sReturn = "";
            // Seeds an A3 sales order header, two entries (the second leaves the optional columns
            // empty) and a review row in the system table.
            Exec("insert into A3SeOrder (BillNo, BillDate, InnerBillNo, Address, CustCode, CurrencyCode, ExRate, EmpCode, DeptCode, CheckerID, Remark) values ('A3SO7716', '2026-03-05', 'NB16', '东门', 'C16', 'USD', 6.5, 'E16', 'D16', 9, '加急')");
            Exec("insert into A3SeOrderEntry (BillNo, RowNo, ItemCode, UnitCode, Qty, Price, Amount, TaxRate, Color, MeterWeight, Spec, PieceQty, Remark) values ('A3SO7716', 1, 'M16', 'U16', 10, 2, 20, 17, '红', '1.5', 'G20', 4, '首行')");
            Exec("insert into A3SeOrderEntry (BillNo, RowNo, ItemCode, UnitCode, Qty, Price, Amount) values ('A3SO7716', 2, 'M17', 'U16', 3, 5, 15)");
            Exec("insert into A3_SeOrderBill_CheckExtend (HBillNo, HManager, HManagerNote) values ('A3SO7716', '经理甲', '可接')");
            ClsA3_SeOrderBill oOrder = new ClsA3_SeOrderBill();
            Assert.True(oOrder.ShowBill("A3SO7716", ref sReturn), sReturn);
            Model.ClsA3_SeOrderBillMain m = oOrder.omodel;
            // HInterID takes the bill number itself, and manager and note come from the system's
            // review row.
            Assert.Equal(new object[] { "A3SO7716", "A3SO7716", new DateTime(2026, 3, 5), "NB16", "东门", "C16", "USD", 6.5, "E16", "D16", "加急", "经理甲", "可接" },
                new object[] { m.HInterID, m.HBillNo, m.HDate, m.HInnerBillNo, m.HAddress, m.HCusID, m.HCurID, m.HExRate, m.HEmpID, m.HDeptID, m.HRemark, m.HManager, m.HManagerNote });
            // 有审核记录时 HCheckerID 为该记录的内码（不是 A3 的审核人）
            Assert.Equal(ClsPub.isLong(Rows("select HItemID from A3_SeOrderBill_CheckExtend where HBillNo='A3SO7716'").Rows[0][0]), m.HCheckerID);
            // In the second entry the empty optional columns show as 0 for tax rate and piece
            // count and as empty text for the others.
            Assert.Equal(new[] { "A3SO7716 1 M16 U16 10 2 20 17 红 1.5 G20 4 首行", "A3SO7716 2 M17 U16 3 5 15 0    0 " },
                oOrder.DetailColl.OrderBy(d => d.HEntryID).Select(d => string.Join(" ", d.HInterID, d.HEntryID, d.HMaterID, d.HUnitID, d.HQty, d.HPrice, d.HMoney, d.HTaxRate, d.HColor, d.HUnitWeight, d.HGuiGe, d.HPieceQty, d.HRemark)));

            // This sell-out has no review row, so the A3 CheckerID 9 is not used.
            Exec("insert into A3SellOut (BillNo, BillDate, InnerBillNo, CustCode, EmpCode, DeptCode, CheckerID, Remark) values ('A3FH7716', '2026-03-06', 'NB17', 'C16', 'E16', 'D16', 9, '自提')");
            Exec("insert into A3SellOutEntry (BillNo, RowNo, ItemCode, UnitCode, QtyMust, Qty, Price, Amount, StockCode) values ('A3FH7716', 1, 'M16', 'U16', 10, 8, 2, 16, 'W1')");
            Exec("insert into A3SellOutEntry (BillNo, RowNo, ItemCode, UnitCode, QtyMust, Qty, Price, Amount, StockCode) values ('A3FH7716', 2, 'M17', 'U16', 3, 3, 5, 15, 'W2')");
            ClsA3_SellOutBill oOut = new ClsA3_SellOutBill();
            Assert.True(oOut.ShowBill("A3FH7716", ref sReturn), sReturn);
            // With no review row, HCheckerID is 0 and HAccManager is empty.
            Assert.Equal(new object[] { "A3FH7716", "A3FH7716", new DateTime(2026, 3, 6), "NB17", "C16", "E16", "D16", "自提", 0L, "" },
                new object[] { oOut.omodel.HInterID, oOut.omodel.HBillNo, oOut.omodel.HDate, oOut.omodel.HInnerBillNo, oOut.omodel.HSupID, oOut.omodel.HEmpID, oOut.omodel.HDeptID, oOut.omodel.HRemark, oOut.omodel.HCheckerID, oOut.omodel.HAccManager });
            Assert.Equal(new[] { "1 M16 U16 10 8 2 16 W1", "2 M17 U16 3 3 5 15 W2" },
                oOut.DetailColl.OrderBy(d => d.HEntryID).Select(d => string.Join(" ", d.HEntryID, d.HMaterID, d.HUnitID, d.HQtyMust, d.HQty, d.HPrice, d.HMoney, d.HWHID)));
            // An unknown bill number fails with the message that the bill was not found.
            Assert.False(new ClsA3_SellOutBill().ShowBill("A3FH-none", ref sReturn));
            Assert.Equal("单据未找到！", sReturn);
        }

        // ===== 价格：按客户取该客户的价格 =====

        [Fact]
        public void CustomerPriceIsThatCustomersCheckedCurrentPrice()
        {
            // For material 7708, customer 1 has checked prices 10 and then 12 (by begin date) and
            // a later unchecked 99; customer 2 has one checked price of 20.
            Exec("insert into Gy_MatePriceCus (HMaterID, HRelationID, HPrice, HChecker, HStopflag, HBeginDate) values (7708, 1, 10, '审核人', 0, '2026-01-01')");
            Exec("insert into Gy_MatePriceCus (HMaterID, HRelationID, HPrice, HChecker, HStopflag, HBeginDate) values (7708, 2, 20, '审核人', 0, '2026-01-01')");
            Exec("insert into Gy_MatePriceCus (HMaterID, HRelationID, HPrice, HChecker, HStopflag, HBeginDate) values (7708, 1, 12, '审核人', 0, '2026-02-01')");
            Exec("insert into Gy_MatePriceCus (HMaterID, HRelationID, HPrice, HChecker, HStopflag, HBeginDate) values (7708, 1, 99, '', 0, '2026-03-01')");
            ClsGy_FESTOMaterRelation_Ctl oCtl = new ClsGy_FESTOMaterRelation_Ctl();
            // 12 is the latest checked price; the later 99 has no checker and is ignored.
            Assert.Equal(12, oCtl.GetMatePriceByCus(7708, 1));
            Assert.Equal(20, oCtl.GetMatePriceByCus(7708, 2));
            // A customer with no price row gets 0.
            Assert.Equal(0, oCtl.GetMatePriceByCus(7708, 3));
        }
        // ===== 审核、状态调用对其他记录的改动 =====

        static long AddRouting(long lngMater)
        {
            // Adds a routing whose number comes from the material, and returns the key that
            // AddBill wrote into the model.
            string sReturn = "";
            ClsGy_RoutingBill o = new ClsGy_RoutingBill();
            o.omodel.HMaterID = lngMater;
            o.omodel.HBillNo = "GY" + lngMater;
            o.omodel.HDate = DateTime.Today;
            Assert.True(o.AddBill(ref sReturn), sReturn);
            return o.omodel.HInterID;
        }

        [Fact]
        public void OnlyTheLastCheckedRoutingOfAMaterialIsInUse()
        {
            ClsPub.CurUserName = "工艺甲";
            // A and B share material 7709; the other routing is for 7719.
            long lngA = AddRouting(7709), lngB = AddRouting(7709), lngOther = AddRouting(7719);
            ClsGy_RoutingBill oRouting = new ClsGy_RoutingBill();
            // Checking a routing also puts it in use.
            Assert.True(oRouting.Sub_RoutingCheckAndUsed(lngOther));
            Assert.True(oRouting.Sub_RoutingCheckAndUsed(lngA));
            Assert.True(oRouting.Sub_RoutingCheckAndUsed(lngB));
            Func<long, string> Used = l => Rows("select HUseFlag, HChecker from Gy_RoutingBillMain where HInterID=" + l).Rows.Cast<DataRow>().Select(r => ClsPub.isBool(r[0]) + " " + r[1]).Single();
            // Checking B takes A out of use for the same material, but A keeps its checker.
            Assert.Equal("False 工艺甲", Used(lngA));
            Assert.Equal("True 工艺甲", Used(lngB));
            // A routing for another material is not affected.
            Assert.Equal("True 工艺甲", Used(lngOther));
            // Undoing B's in-use state clears both its flag and its checker.
            Assert.True(oRouting.Sub_RoutingUsed_Back(lngB));
            Assert.Equal("False ", Used(lngB));
        }

        [Fact]
        public void CheckedPriceRequestUpdatesTheCurrentProcessPriceOrAddsOne()
        {
            string sReturn = "";
            // Material 7710, process 3, source 1 already has an active price of 1 and a stopped
            // price of 0.5.
            Exec("insert into Gy_ProcPrice (HMaterID, HProcID, HSourceID, HPrice, HStopflag) values (7710, 3, 1, 1, 0)");
            Exec("insert into Gy_ProcPrice (HMaterID, HProcID, HSourceID, HPrice, HStopflag) values (7710, 3, 1, 0.5, 1)");
            ClsPay_ProcPriceRequestBill oBill = new ClsPay_ProcPriceRequestBill();
            oBill.omodel.HBillNo = "GJ7710";
            oBill.omodel.HDate = DateTime.Today;
            oBill.DetailColl.Add(new Model.ClsPay_ProcPriceRequestBillSub { HEntryID = 1, HMaterID = 7710, HProcID = 3, HSourceID = 1, HPrice = 2.5, HBeginDate = DateTime.Today, HEndDate = DateTime.Today.AddYears(1) });
            oBill.DetailColl.Add(new Model.ClsPay_ProcPriceRequestBillSub { HEntryID = 2, HMaterID = 7710, HProcID = 4, HSourceID = 1, HPrice = 4, HBeginDate = DateTime.Today, HEndDate = DateTime.Today.AddYears(1) });
            Assert.True(oBill.AddBill(ref sReturn), sReturn);
            ClsPub.CurUserName = "工价审核";
            // Checking the request updates the active price for process 3 to 2.5, leaves the
            // stopped 0.5 as it is, and adds an active price of 4 for process 4.
            Assert.True(oBill.CheckBill(oBill.omodel.HInterID, ref sReturn), sReturn);
            Assert.Equal(new[] { "3 0.5 1", "3 2.5 0", "4 4 0" }, Rows("select HProcID, HPrice, HStopflag from Gy_ProcPrice where HMaterID=7710").Rows.Cast<DataRow>()
                .Select(r => r[0] + " " + ClsPub.isDoule(r[1]) + " " + r[2]).OrderBy(x => x));
        }

        [Fact]
        public void SellChanceChangeComesFromTheChanceAndSetsItsStatus()
        {
            string sReturn = "";
            ClsCrm_SellChanceBill oChance = new ClsCrm_SellChanceBill();
            oChance.omodel.HBillNo = "JH7711";
            oChance.omodel.HChanceName = "年度采购";
            oChance.omodel.HCusID = 7711;
            oChance.omodel.HCusName = "甲公司";
            oChance.omodel.HSellStatus = "初步接触";
            oChance.omodel.HDate = DateTime.Today;
            Assert.True(oChance.AddBill(ref sReturn), sReturn);
            // The chance id is passed as text; the change bill is created with HSourceInterID set
            // to that id.
            Assert.True(oChance.ProcessPlanBill_Add(oChance.omodel.HInterID.ToString(), ref sReturn), sReturn);
            // An id with no chance behind it fails with the message that the sales chance does not
            // exist.
            Assert.False(oChance.ProcessPlanBill_Add("999999", ref sReturn));
            Assert.Equal("销售机会不存在！", sReturn);

            long lngChange = ClsPub.isLong(Rows("select HInterID from Crm_SellChanceChangeBillMain where HSourceInterID=" + oChance.omodel.HInterID).Rows[0][0]);
            ClsCrm_SellChanceChangeBill oChange = new ClsCrm_SellChanceChangeBill();
            Assert.True(oChange.ShowBill(lngChange, ref sReturn), sReturn);
            // The change bill copies name, customer and sales status from the chance.
            Assert.Equal(new object[] { "年度采购", 7711L, "甲公司", "初步接触" }, new object[] { oChange.omodel.HChanceName, oChange.omodel.HCusID, oChange.omodel.HCusName, oChange.omodel.HSellStatus });
            // Checking the change with a new status writes that status back to the chance.
            Assert.True(oChange.CheckBill_UpDate(lngChange, "方案报价", ref sReturn), sReturn);
            Assert.True(oChance.ShowBill(oChance.omodel.HInterID, ref sReturn), sReturn);
            Assert.Equal("方案报价", oChance.omodel.HSellStatus);
        }

        [Fact]
        public void MaterialCostIsTheLatestPeriodsMaterialPlusPay()
        {
            string sReturn = "";
            // Material costs are 10 for period 1 and 20 for period 2.
            foreach (int iPeriod in new[] { 1, 2 })
            {
                ClsCB_MaterMoneyCost_D oMater = new ClsCB_MaterMoneyCost_D();
                oMater.omodel.HYear = 2026; oMater.omodel.HPeriod = iPeriod; oMater.omodel.HMaterID = 7712; oMater.omodel.HPrice = 10 * iPeriod;
                Assert.True(oMater.AddBill(ref sReturn));
            }
            ClsCB_PayMoneyCost_D oPay = new ClsCB_PayMoneyCost_D();
            // The only pay cost row for the material is 3.
            oPay.omodel.HYear = 2026; oPay.omodel.HPeriod = 1; oPay.omodel.HMaterID = 7712; oPay.omodel.HPrice = 3;
            Assert.True(oPay.AddBill(ref sReturn));
            double dMater = 0, dSum = 0;
            Assert.True(new ClsCB_UnQualiFiedCheckBill().GetPriceCostByHMaterID(7712, ref dMater, ref dSum));
            // dMater is the latest period's 20, and dSum is 20 + 3 = 23.
            Assert.Equal(new[] { 20d, 23d }, new[] { dMater, dSum });
            Assert.False(new ClsCB_UnQualiFiedCheckBill().GetPriceCostByHMaterID(7713, ref dMater, ref dSum));
            // An unknown material returns false and resets both refs from 20 and 23 to 0.
            Assert.Equal(new[] { 0d, 0d }, new[] { dMater, dSum });
        }

        [Fact]
        public void MessageIsMarkedReadWhenItsReceiverOpensIt()
        {
            string sReturn = "";
            ClsOA_EmpMessageBill oMessage = new ClsOA_EmpMessageBill();
            oMessage.omodel.HBillNo = "XX7713";
            oMessage.omodel.HDate = DateTime.Today;
            oMessage.omodel.HSendMan = "甲";
            oMessage.omodel.HReceiveMan = "乙";
            oMessage.omodel.HDescription = "明天开会";
            Assert.True(oMessage.AddBill(ref sReturn), sReturn);
            Func<object> Read = () => ClsPub.isBool(Rows("select HReadFlag from OA_EmpMessageBillMain where HInterID=" + oMessage.omodel.HInterID).Rows[0][0]);
            // The sender opens the message first, which must leave it unread.
            ClsPub.CurUserName = "甲";
            Assert.True(new ClsOA_EmpMessageBill().ShowBill(oMessage.omodel.HInterID, ref sReturn), sReturn);
            Assert.Equal(false, Read());
            ClsPub.CurUserName = "乙";
            ClsOA_EmpMessageBill oShown = new ClsOA_EmpMessageBill();
            Assert.True(oShown.ShowBill(oMessage.omodel.HInterID, ref sReturn), sReturn);
            Assert.Equal("明天开会", oShown.omodel.HDescription);
            // When the receiver opens it, the message is marked read.
            Assert.Equal(true, Read());
        }

        [Fact]
        public void CheckedFileChangeRequestRemovesTheFile()
        {
            string sReturn = "";
            ClsOA_ComFileBill oFile = new ClsOA_ComFileBill();
            oFile.omodel.HBillNo = "WJ7714";
            oFile.omodel.HDate = DateTime.Today;
            oFile.DetailColl.Add(new Model.ClsOA_ComFileBillSub { HEntryID = 1 });
            Assert.True(oFile.AddBill(ref sReturn), sReturn);
            ClsOA_FileChangeRequestBill oRequest = new ClsOA_FileChangeRequestBill();
            oRequest.omodel.HBillNo = "BG7714";
            oRequest.omodel.HDate = DateTime.Today;
            oRequest.omodel.HFileInterID = oFile.omodel.HInterID;
            Assert.True(oRequest.AddBill(ref sReturn), sReturn);
            // Checking the request takes both the request's key and the file's key.
            Assert.True(oRequest.CheckBill(oRequest.omodel.HInterID, oFile.omodel.HInterID, ref sReturn), sReturn);
            // The file's header and entries are removed, but the request itself can still be
            // shown.
            Assert.False(new ClsOA_ComFileBill().ShowBill(oFile.omodel.HInterID, ref sReturn));
            Assert.Equal(0, Rows("select HInterID from OA_ComFileBillSub where HInterID=" + oFile.omodel.HInterID).Rows.Count);
            Assert.True(new ClsOA_FileChangeRequestBill().ShowBill(oRequest.omodel.HInterID, ref sReturn), sReturn);
        }
        [Fact]
        public void CustomerFileEntriesCarryTheirSalesOrderQuantityAndMoney()
        {
            string sReturn = "";
            // Sales order entry 7715/1 has quantity 8 and amount 80.
            Exec("insert into SEOrderEntry (FInterID, FEntryID, FQty, FAllAmount) values (7715, 1, 8, 80)");
            ClsCrm_CustomerFile oFile = new ClsCrm_CustomerFile();
            oFile.omodel.HBillNo = "KH7715";
            oFile.omodel.HName = "乙公司";
            oFile.DetailColl.Add(new Model.ClsCrm_CustomerFileSub { HEntryID = 1, HSourceInterID = 7715, HSourceEntryID = 1, HSourceBillType = "81" });
            // The second entry has no source, so it shows 0 and 0.
            oFile.DetailColl.Add(new Model.ClsCrm_CustomerFileSub { HEntryID = 2 });
            Assert.True(oFile.AddBill(ref sReturn), sReturn);
            ClsCrm_CustomerFile oShown = new ClsCrm_CustomerFile();
            Assert.True(oShown.ShowBill(oFile.omodel.HInterID, ref sReturn), sReturn);
            // Related quantity and money are read from the sales order entry when the file is
            // shown.
            Assert.Equal(new[] { "8 80", "0 0" }, oShown.DetailColl.OrderBy(d => d.HEntryID).Select(d => d.HRelationQty + " " + d.HRelationMoney));
            // The source entry changes to 5 and 50 after the file was shown.
            Exec("update SEOrderEntry set FQty = 5, FAllAmount = 50 where FInterID = 7715");
            Assert.True(oShown.ModifyBill(oFile.omodel.HInterID, ref sReturn), sReturn);
            // Modify stores the current source quantity of 5, not the 8 that was shown.
            Assert.Equal(5, ClsPub.isDoule(Rows("select HRelationQty from Crm_CustomerFileSub where HInterID=" + oFile.omodel.HInterID + " and HEntryID=1").Rows[0][0]));
        }
    }
}
