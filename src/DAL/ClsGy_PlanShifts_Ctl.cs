/*
 * Stores the shift plan for a resource on a given day in Gy_PlanShifts. AddNew opens a transaction
 * on oCn, removes any existing rows for the same HSourceID and date through Delete, inserts the
 * values from oModel and commits. On failure it rolls back and rethrows. The class has no base
 * class and declares MvarItemKey and MvarReportTitle itself.
 */
using System;
using System.Windows.Forms;
using Pub_Class;
using SQLHelper;


namespace DAL
{
    public class ClsGy_PlanShifts_Ctl
    {
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// 单据所对应的数据库表名，可理解为单据代码
        /// </summary>
        public string MvarItemKey;

        /// <summary>
        /// 单据对应的别名，可以理解为单据名
        /// </summary>
        public string MvarReportTitle;
        /// <summary>
        /// 资源能力模型对象
        /// </summary>
        public Model.ClsGy_PlanShifts_Model oModel = new Model.ClsGy_PlanShifts_Model();

        /// <summary>
        /// 资源能力设置构造函数
        /// </summary>
        public ClsGy_PlanShifts_Ctl()
        {
            MvarItemKey = "Gy_PlanShifts";
            MvarReportTitle = "资源能力设置";
            oModel = new Model.ClsGy_PlanShifts_Model();

        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 资源能力增加方法
        /// </summary>
        public bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Deleting first replaces the day's plan: saving resource 5 for a date removes its
                // old rows before the new one is inserted, and both steps commit or roll back
                // together.
                Delete(oModel.HSourceID, oModel.HDate.ToShortDateString());

                // The date is written as ToShortDateString text, the same text Delete matches on,
                // so its format follows the current culture.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HDate,HSourceID,HShiftsID,HOverTimes,HRemark)  Values('" + oModel.HDate.ToShortDateString() + "'," + oModel.HSourceID.ToString() + "," +
                    oModel.HShiftsID.ToString() + "," + oModel.HOverTimes.ToString() + ",'" + SqlText(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();

                throw e;
            }
        }

        /// <summary>
        /// 按资源内码和日期删除
        /// </summary>
        /// <param name="sItemID">资源内码</param>
        /// <param name="sDate">日期</param>
        public bool Delete(long sItemID, string sDate)
        {
            try
            {
                // The table name is fixed here instead of coming from MvarItemKey. When this
                // method is called on its own, outside AddNew, it opens no transaction.
                oCn.RunProc("Delete From Gy_PlanShifts where HSourceID=" + sItemID.ToString() + " and HDate='" + SqlText(sDate)+"'");

                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
