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
        const string User = "K3测试员";
        const long UserID = 16401;

        //自己写入 K3 的单据类，以及各类不存（或按 K3 规则改写）的成员：样例值不回显，不比较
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
        };

        //单据类自己写入的制单人等
        static readonly string[] Own = { "HMaker", "HMakeDate", "HBillType", "HBillerID", "HChecker", "HCheckDate" };

        public K3BillTests()
        {
            ClsPub.CurUserName = User;
            ClsPub.VersionNum = "12.1";
            if (Query("select FUserID from t_User where FUserID = " + UserID).Rows.Count == 0)
                Exec("insert into t_User (FUserID, FName) values (" + UserID + ", '" + User + "')");
        }

        static DataTable Query(string sSql)
        {
            return new SQLHelper.ClsCNK3().RunProcReturn(sSql, "t").Tables[0];
        }

        static void Exec(string sSql)
        {
            new SQLHelper.ClsCNK3().RunProc(sSql);
        }

        static object Scalar(string sSql)
        {
            DataTable t = Query(sSql);
            return t.Rows.Count == 0 ? null : t.Rows[0][0];
        }

        static T Call<T>(object o, string sMethod, params object[] oArgs)
        {
            MethodInfo m = o.GetType().GetMethods().First(x => x.Name == sMethod && x.GetParameters().Length == oArgs.Length);
            try { return (T)m.Invoke(o, oArgs); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        [Fact]
        public void EveryK3BillAddsShowsModifiesAndDeletes()
        {
            List<string> oErrors = new List<string>();
            foreach (KeyValuePair<Type, string[]> o in Writers)
            {
                string sError;
                try { sError = BillRoundTrip.Run(o.Key, Own.Concat(o.Value).ToList()); }
                catch (Exception e) { sError = o.Key.Name + ": " + e.Message; }
                if (sError != null) oErrors.Add(sError);
            }
            Assert.Empty(oErrors);
        }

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
            Assert.Equal("QTRK-001|10|" + UserID + "|0|1", string.Join("|", oMain.Rows[0].ItemArray.Select(Convert.ToString)));
            DataTable oSub = Query("select ltrim(FItemID) + '|' + ltrim(convert(int, FQty)) + '|' + ltrim(FDCStockID) + '|' + FBatchNo from ICStockBillEntry where FInterID = " + oBill.omodel.HInterID + " order by FEntryID");
            Assert.Equal(new[] { "101|5|3|B1", "102|10|3|B2" }, oSub.Rows.Cast<DataRow>().Select(r => (string)r[0]));

            ClsKf_OtherInBill_K3 oShow = new ClsKf_OtherInBill_K3();
            Assert.True(oShow.ShowBill(oBill.omodel.HInterID, ref sReturn), sReturn);
            Assert.Equal(User, oShow.omodel.HMaker);
            Assert.True(oShow.DeleteBill(oBill.omodel.HInterID, ref sReturn), sReturn);
            Assert.Equal(0L, Convert.ToInt64(Scalar("select count(*) from ICStockBillEntry where FInterID = " + oBill.omodel.HInterID)));
        }
    }
}
