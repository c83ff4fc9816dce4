/*
 * Writes the K3 warehouse extension row held in oModel into K3_Warehouse_Extend. AddNew opens a
 * transaction and calls the inherited DeleteByID with the model's HItemID. It then inserts
 * HItemID, HNumber, HhgNumber, HBarCode and HProcID and commits, or rolls back and rethrows on
 * failure.
 */
using System;
using DBUtility;
using SQLHelper;
using Model;
using Pub_Class;

namespace DAL
{
    //仓库 
    public class ClsK3_Warehouse_Ctl : ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        public ClsK3_Warehouse_Model oModel;

        public ClsK3_Warehouse_Ctl()
        {
            MvarItemKey = "K3_Warehouse_Extend";
            MvarReportTitle = "仓库设置";
            oModel = new Model.ClsK3_Warehouse_Model();
        }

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
                this.DeleteByID(oModel.HItemID);
                // HItemID and HProcID are written as bare numbers. The three text fields go
                // through SqlStr, so embedded quotes are doubled.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HItemID,HNumber,HhgNumber,HBarCode,HProcID)  Values(" + oModel.HItemID.ToString() + ",'" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HhgNumber) + "','" + SqlStr(oModel.HBarCode) + "'," + oModel.HProcID.ToString() + ")", ref ClsPub.sExeReturnInfo);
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
