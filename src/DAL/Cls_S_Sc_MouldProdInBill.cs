/*
 * Configures a list over view h_v_Sc_MouldStockBillList with the title 模具入库单, a blank condition,
 * and rows sorted by HMaterID descending.
 */
using System.Data.SqlClient;
using Model;
using SQLHelper;

namespace DAL
{
	/// <summary>
	/// Cls_S_Sc_MouldProdInBill
	/// </summary>
	public class Cls_S_Sc_MouldProdInBill : Cls_S_Xt_BaseBill
	{		
        public Cls_S_Sc_MouldProdInBill()
        {
            ViewName = "h_v_Sc_MouldStockBillList";
            mvarReportTitle = "模具入库单";
            mvarItemKey = "";
            sCondtion = "    ";
            sOrderSql = " order by HMaterID desc ";
            // HMaterID is both the sort column and the key column.
            sKeyCol = "HMaterID";
        }
	}
}
