/*
 * Configures a list over view h_v_K3_PPBomList_Lite that shows every column, with no preset filter
 * and no extra ordering; only settings are made here.
 */
using System.Data.SqlClient;
using Model;
using SQLHelper;

namespace DAL
{
	/// <summary>
	/// Cls_S_K3_PPBomList_Lite
	/// </summary>
	public class Cls_S_K3_PPBomList_Lite : Cls_S_Xt_BaseBill
    {
        public Cls_S_K3_PPBomList_Lite() // 不带明细数据集的视图
        {
            ViewName = "h_v_K3_PPBomList_Lite"; // 视图( 名称一点要和数据库里的一致)
            sShowItemSql = " * "; // 显示的字段
            sCondtion = ""; // 主查询条件，用户通过Grid里的查询按钮输入的条件在这里附加
            sOrderSql = ""; // 附加的排行语句            
        }
	}
}
