/*
 * Writes the supplier extension row held in oModel into A3_Supplier_Extend. AddNew opens a
 * transaction on its own connection object and calls the inherited DeleteByNumber with the model's
 * number. It then inserts HItemID, HNumber and HBarCode and commits, or rolls back and rethrows on
 * any failure.
 */
using System;
using DBUtility;
using SQLHelper;
using Model;
using Pub_Class;

namespace DAL
{
    public class ClsA3_Supplier_Ctl : ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        public ClsA3_Supplier_Model oModel;

        public ClsA3_Supplier_Ctl()
        {
            MvarItemKey = "A3_Supplier_Extend";
            MvarReportTitle = "供应商设置";
            oModel = new Model.ClsA3_Supplier_Model();
        }

        /// <summary>
        /// Doubles single quotes so the value can sit in a quoted SQL literal; null becomes an
        /// empty string.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        //增加
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                this.DeleteByNumber(oModel.HNumber);
                oCn.RunProc("Insert into " + MvarItemKey + "  (HItemID,HNumber,HBarCode)  Values(" + oModel.HItemID.ToString() + ",'" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HBarCode) + "')", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (System.Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }       
    }
}
