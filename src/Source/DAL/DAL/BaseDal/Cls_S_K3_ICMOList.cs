/*
 * Sets up the base list to show h_v_K3_ICMOBillList rows where 任务数量 exceeds 入库数量 (null counted as
 * 0) and 状态 is not 结案, ordered by 单据号, with 部门 as the key column.
 */
using Model;
using DBUtility;
using Pub_Class;

namespace DAL
{
    public class Cls_S_K3_ICMOList : Cls_S_Xt_BaseBill //继承   K3系统公共类

    {
              
        public Cls_S_K3_ICMOList()
        {
            ViewName = "h_v_K3_ICMOBillList";
            mvarReportTitle = "KD生产任务单";//报表显示标题
            mvarItemKey = "85";
            this.sCondtion = " and 任务数量>isnull(入库数量,0)  and 状态<>'结案' ";
            this.sOrderSql = "   order by 单据号  ";

            this.sKeyCol = "部门";
        }
        
        
        
        

    }
}
