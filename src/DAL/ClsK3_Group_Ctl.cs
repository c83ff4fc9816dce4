/*
 * Saves the extension record of a work group in K3_Group_Extend, keyed by the group's own HItemID
 * rather than a newly generated one. AddNew first removes any row with that HItemID through the
 * base class. It then inserts the ID, code and bar code from oModel within a transaction on oCn.
 */
using System;
using System.Windows.Forms;
using Pub_Class;
using SQLHelper;
using DBUtility;
using Model;

namespace DAL
{
    public class ClsK3_Group_Ctl : ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// 定义班组模型对象
        /// </summary>
        public ClsK3_Group_Model oModel;
        
        /// <summary>
        /// 班组设置构造函数
        /// </summary>
        public ClsK3_Group_Ctl()
        {
            MvarItemKey = "K3_Group_Extend";
            MvarReportTitle = "班组设置";
            oModel = new ClsK3_Group_Model();
            



        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 增加方法
        /// </summary>
      public override bool AddNew()
      {
        try
        {
          oCn.BeginTran();
          //删除重复的班组对应的对象
          base.DeleteByID(oModel.HItemID);

            // HItemID is written explicitly, so oModel.HItemID must be set before AddNew is
            // called; the same value drives the delete just above.
            oCn.RunProc("Insert into " + MvarItemKey + "  (HItemID,HNumber,HBarCode)  Values(" +
                oModel.HItemID.ToString()    + ",'" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HBarCode) + "')", ref ClsPub.sExeReturnInfo);

          oCn.Commit();
          return true;
        }
        catch (Exception e)
        {
          oCn.RollBack();

          throw e;
        }
      }
    }
}
