/*
 * Writes the warehouse extension row held in oModel into A3_WareHouse_Extend. AddNew opens a
 * transaction and calls the inherited DeleteByNumber with the model's number. It then inserts
 * HItemID, HNumber and HBarCode and commits, or rolls back and rethrows on error.
 */
using System;
using DBUtility;
using SQLHelper;
using Model;
using Pub_Class;

namespace DAL
{
    //仓库 
    public class ClsA3_WareHouse_Ctl : ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        public ClsA3_WareHouse_Model oModel;

        public ClsA3_WareHouse_Ctl()
        {
            MvarItemKey = "A3_WareHouse_Extend";
            MvarReportTitle = "仓库设置";
            oModel = new Model.ClsA3_WareHouse_Model();
        }

        /// <summary>
        /// Escapes a value for a quoted SQL literal by doubling single quotes; null yields an empty
        /// string.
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
