/*
 * Configures the K3 sales-out bill list: view h_v_Kf_SeOutBillList_K3, key 21, newest bill number
 * first, with the customer column as the key column.
 */
using System.Data.SqlClient;
using SQLHelper;
using DBUtility;
using Pub_Class;
using Model;

namespace DAL
{
    public class Cls_S_K3_SeOutBillList : Cls_S_Xt_BaseBill
    {
        public Cls_S_K3_SeOutBillList()
        {

            ViewName = "h_v_Kf_SeOutBillList_K3";
            mvarReportTitle = "KD销售出库单";
            mvarItemKey = "21";
            sCondtion = "  ";
            sOrderSql = "  order by 单据号 desc ";
            sKeyCol = "客户";
        }       

    }
}
