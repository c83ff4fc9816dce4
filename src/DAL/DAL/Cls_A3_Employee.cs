/*
 * Keeps one extension row per employee number in the table named by MvarItemKey. AddNew opens a
 * transaction on this class's own connection, removes any existing row for oModel.HNumber, and
 * then inserts the item id, number and bar code. It commits on success; on any exception it rolls
 * back and rethrows.
 */
using System;
using DBUtility;
using Pub_Class;
using SQLHelper;
using Model;
using System.Windows.Forms;
namespace DAL
{
    public class ClsA3_Employee_Ctl : ClsGy_Base_Ctl
    {
        public ClsA3_Employee_Model oModel;

        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsA3_Employee_Ctl()
        {
            this.MvarItemKey = "A3_Employee_Extend";
            this.MvarReportTitle = "职员设置";
            this.oModel = new Model.ClsA3_Employee_Model();
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, for example
        /// a'b becomes a''b; null gives an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                this.oCn.BeginTran();

                // Removing the old row before the insert is what leaves only one row for the
                // number.
                this.DeleteByNumber(oModel.HNumber);//只能记录一笔
                this.oCn.RunProc("Insert into " + MvarItemKey + "  (HItemID,HNumber,HBarCode)  Values(" + this.oModel.HItemID.ToString() + ",'"
                    + SqlText(this.oModel.HNumber) + "','" + SqlText(this.oModel.HBarCode) + "')", ref ClsPub.sExeReturnInfo);

                this.oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                this.oCn.RollBack();
                throw err;
            }
        }
    }
}
