/*
 * Sets the inherited bill-list options: view h_v_Sc_ProcessReportList_Source, no extra filter,
 * sorted by 单据号 descending then hsubid, with 工序 as the key column.
 */
using Pub_Class;
using SQLHelper;

namespace DAL
{
    public class Cls_S_Sc_ProcessReport : Cls_S_Xt_BaseBill
    {
        public Cls_S_Sc_ProcessReport()
        {
            //*******主表定义*********
            ViewName = "h_v_Sc_ProcessReportList_Source";//视图名称或表名称
           
            mvarReportTitle = "工序汇报单";
            mvarItemKey = "3714";
            sCondtion = "   ";
            sOrderSql = "  order by 单据号 desc,hsubid  ";
            sKeyCol = "工序";
        }
    }
}
