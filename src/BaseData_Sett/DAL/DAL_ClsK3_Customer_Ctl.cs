/*
 * Writes a customer's extension row to K3_Customer_Extend, holding HItemID, HNumber and HBarCode
 * taken from oModel. AddNew, the only operation, runs inside a transaction on oCn and rolls back
 * and rethrows on any exception.
 */
using System;


using Pub_Class;
using DBUtility;


namespace DAL
{
    public class ClsK3_Customer_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();  //数据库操作实例
        public Model.ClsK3_Customer_Model oModel;   //数据模型对象


        public ClsK3_Customer_Ctl()
        {
            this.MvarItemKey = "K3_Customer_Extend";
            this.MvarReportTitle = "客户设置";
            oModel = new Model.ClsK3_Customer_Model();
        }

        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();

                // The base DeleteByID is called with the same HItemID that the insert then writes,
                // so the caller supplies the ID instead of the table generating it.
                base.DeleteByID(this.oModel.HItemID);
                oCn.RunProc("Insert into " + MvarItemKey + "  (HItemID,HNumber,HBarCode)  Values(" +
                    this.oModel.HItemID.ToString() +
                    ",'" + SqlText(this.oModel.HNumber) +
                    "','" + SqlText(this.oModel.HBarCode) +
                    "')", ref Pub_Class.ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }

    }
}
