/*
 * Configures both base-bill list slots over the h_v_K3_POInStockBillList_Lite view, selecting all
 * columns with no extra condition or ordering.
 */
using DBUtility;
using SQLHelper;
using Pub_Class;
using Model;

namespace DAL
{
    public class Cls_S_K3_POInStockBill_Lite : Cls_S_Xt_BaseBill
    {
        public Cls_S_K3_POInStockBill_Lite()
        {
            ViewName = "h_v_K3_POInStockBillList_Lite";
            sShowItemSql = " * ";
            sCondtion = "";
            sOrderSql = "";


            ViewName2 = "h_v_K3_POInStockBillList_Lite";
            sShowItemSql2 = " * ";
            sCondtion2 = "";
            sOrderSql2 = "";

        
        }
    }
}
