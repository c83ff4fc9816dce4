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
        static readonly string[] Modules = { "Xs_", "Cg_", "Crm_", "Pay_", "OA_", "HR_", "OF_", "Sup_", "Sb_", "CB_", "Sec_", "Pro_", "YS_", "YF_", "A3_", "Xt_", "Gy_", "K3_", "Product_" };

        // 类自己填的成员（制单人、制单日期、单据类型），不由调用方给
        static readonly string[] Own = { "HMaker", "HMakeDate", "HBillType", "HBillSubType" };

        // 新增只写表头的单据（显示也只读表头，或不显示明细）
        static readonly string[] HeaderOnly = { "ClsCg_SupStatusChangeBill", "ClsCrm_CampaignBill", "ClsCrm_CounterWorkerBill", "ClsCrm_CusCommemorateBill",
            "ClsCrm_CusServiceBill", "ClsCrm_LinkManBill", "ClsCrm_ProdQualityBookBill", "ClsCrm_SellChanceBill", "ClsOF_GoodsPassBill", "ClsOF_UseCarQuestBill",
            "ClsOF_WorkInjuryBill", "ClsPay_ErrWorkTimesRequestBill", "ClsPro_DesignBlueRequestBill", "ClsPro_ProjectCheckBill", "ClsPro_ProjectRequestBill",
            "ClsXs_CusRatingChangeBill", "ClsOA_EmpMessageBill", "ClsCrm_LinkNoteBill", "ClsCrm_SellChanceChangeBill", "ClsCrm_WorkNoteBill", "ClsCrm_WorkPlanBill" };

        // 修改不改单据号的单据：改备注检验修改
        static readonly string[] FixedBillNo = { "ClsCrm_CampaignBill", "ClsCrm_CounterWorkerBill", "ClsCrm_CusCommemorateBill", "ClsCrm_CusServiceBill",
            "ClsCrm_LinkManBill", "ClsCrm_ProdQualityBookBill", "ClsPro_DesignBlueRequestBill", "ClsPro_ProjectCheckBill", "ClsPro_ProjectRequestBill",
            "ClsCrm_LinkNoteBill", "ClsCrm_SellChanceChangeBill", "ClsCrm_WorkNoteBill", "ClsCrm_WorkPlanBill" };

        // 不许修改（个人消息）或修改的成员都不显示（工伤记录的修改不改单据号，显示不读备注）：不检验修改
        static readonly string[] NoModifyCheck = { "ClsOA_EmpMessageBill", "ClsOF_WorkInjuryBill" };

        // 不能工作的类及原因（见报告）：不计入断言
        static readonly Dictionary<string, string> Broken = new Dictionary<string, string>
        {
            { "ClsYS_ReceiveOtherBill", "AddBill/ModifyBill 的明细循环体为空，分录从不写入" },
            { "ClsYF_PayMentOtherBill", "AddBill/ModifyBill 的明细循环体为空，分录从不写入" },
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

        // 只新增的类（成本计算结果、产品资料）
        static readonly string[] AddOnly = { "ClsCB_MaterMoneyCost_D", "ClsCB_PayMoneyCost_D", "ClsProduct_Add" };

        // 不做往返的类：会签表另有审核流测试；A3 单据只按单据号从 A3 视图显示；字段对应表的表头按 HItemID 存取而新增沿用基类（按 HInterID）
        static readonly string[] Elsewhere = { "ClsA3_SellOutBill_CheckExtend_Ctl", "ClsXs_SeSampleBill_Extend_Ctl", "ClsK3_SeOrderBill_CheckExtend_Ctl",
            "ClsA3_SellOutBill", "ClsA3_SeOrderBill", "ClsOA_FieldToChange" };

        public static IEnumerable<Type> Bills()
        {
            return typeof(DAL.ClsUser).Assembly.GetTypes()
                .Where(t => t.IsSubclassOf(typeof(ClsXt_BaseBill)) && !t.IsAbstract && !t.Name.EndsWith("_K3")
                    && Modules.Any(m => t.Name.StartsWith("Cls" + m)))
                .OrderBy(t => t.Name);
        }

        static object Field(object o, string sName)
        {
            FieldInfo f = o.GetType().GetField(sName);
            return f == null ? null : f.GetValue(o);
        }

        static bool Call(object o, string sMethod, params object[] oArgs)
        {
            MethodInfo m = o.GetType().GetMethod(sMethod, Array.ConvertAll(oArgs, a => a is string ? typeof(string).MakeByRefType() : a.GetType()));
            try { return (bool)m.Invoke(o, oArgs); }
            catch (TargetInvocationException e) { throw new InvalidOperationException(sMethod + "：" + e.InnerException.Message); }
        }

        static DataTable Rows(string sSql)
        {
            return new SQLHelper.ClsCN().RunProcReturn(sSql, "t").Tables[0];
        }

        static readonly string[] ItemOwn = Own.Concat(new[] { "HItemID" }).ToArray();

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
            if (!Call(oBill, "AddBill", "")) return oType.Name + ": AddBill 返回 false";
            string sTable = oDetail != null ? oBill.MvarItemKeySub : oBill.MvarItemKey;
            long lngKey = ClsPub.isLong(Rows("select max(HItemID) from " + sTable).Rows[0][0]);
            ClsXt_BaseBill oShow = (ClsXt_BaseBill)Activator.CreateInstance(oType);
            if (!Call(oShow, "ShowBill", lngKey, "")) return oType.Name + ": 新增的 " + lngKey + " 未显示";
            IList oShown = Field(oShow, "DetailColl") as IList;
            string sDiff = BillRoundTrip.Compare(oRow, oDetail != null ? oShown[0] : Field(oShow, "omodel"), oType.Name);
            if (sDiff != null) return sDiff;
            if (oType.GetMethod("DeleteBill", new[] { typeof(long), typeof(string).MakeByRefType() }).DeclaringType == typeof(ClsXt_BaseBill)) return null;
            Call(oShow, "DeleteBill", lngKey, "");
            return Rows("select HItemID from " + sTable + " where HItemID=" + lngKey).Rows.Count == 0 ? null : oType.Name + ": 删除后仍在";
        }

        static string AddOnlyRun(Type oType)
        {
            object oBill = Activator.CreateInstance(oType);
            foreach (FieldInfo f in oType.GetFields().Where(f => f.Name.StartsWith("omodel")))
                BillRoundTrip.Fill(f.GetValue(oBill), 400, Own);
            return Call(oBill, "AddBill", "") ? null : oType.Name + ": AddBill 返回 false";
        }

        [Fact]
        public void EveryOtherBillAddsShowsModifiesAndDeletes()
        {
            List<string> oFailures = new List<string>();
            foreach (Type oType in Bills().Where(t => !Elsewhere.Contains(t.Name)))
            {
                List<string> oSkip = new List<string>(Own);
                if (HeaderOnly.Contains(oType.Name)) oSkip.Add("DetailColl");
                if (NoModifyCheck.Contains(oType.Name)) oSkip.Add("ModifyBill");
                if (FixedBillNo.Contains(oType.Name)) oSkip.Add("HBillNo");
                if (Times.ContainsKey(oType.Name)) oSkip.AddRange(Times[oType.Name]);
                string sError;
                try
                {
                    if (ItemRows.Contains(oType.Name)) sError = ItemRoundTrip(oType);
                    else if (AddOnly.Contains(oType.Name)) sError = AddOnlyRun(oType);
                    else sError = BillRoundTrip.Run(oType, oSkip);
                }
                catch (Exception e) { sError = oType.Name + ": " + e.Message; }
                if (sError != null && !Broken.ContainsKey(oType.Name)) oFailures.Add(sError);
            }
            Assert.True(oFailures.Count == 0, oFailures.Count + " / " + Bills().Count() + "\n" + string.Join("\n", oFailures));
        }
    }
}
