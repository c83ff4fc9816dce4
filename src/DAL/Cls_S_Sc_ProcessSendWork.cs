/*
 * Configures the process dispatch bill list: view h_v_Sc_ProcessSendWorkList, key 3712, sorted by
 * bill number descending then hsubid, with department as the key column.
 */
using System.Data.SqlClient;
using SQLHelper;
using DBUtility;
using Pub_Class;
using Model;

namespace DAL
{
    public class Cls_S_Sc_ProcessSendWork : Cls_S_Xt_BaseBill
    {
        public Cls_S_Sc_ProcessSendWork()
        {
            ViewName = "h_v_Sc_ProcessSendWorkList";
            mvarReportTitle = "工序派工单";
            mvarItemKey = "3712";
            sCondtion = "     ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol = "部门";
        }       
    }
}
