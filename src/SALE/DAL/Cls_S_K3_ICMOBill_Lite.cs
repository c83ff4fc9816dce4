/*
 * Points both the main and the auxiliary list definitions at h_v_K3_ICMOBillList_Lite, selecting
 * all columns with empty filter and ordering text.
 */
namespace DAL
{
    public class Cls_S_K3_ICMOBill_Lite : Cls_S_Xt_BaseBill
    {
        public Cls_S_K3_ICMOBill_Lite()
        {
            ViewName = "h_v_K3_ICMOBillList_Lite";
            sShowItemSql = " * ";
            sCondtion = "";
            sOrderSql = "";
            //*******辅助表定义*********
            ViewName2 = "h_v_K3_ICMOBillList_Lite";//视图名称或表名称
            sShowItemSql2 = " * ";
            sCondtion2 = "";
            sOrderSql2 = "";
        }

    }
}
