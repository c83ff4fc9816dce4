/*
 * Records a material cost row: the caller fills omodel, then AddBill writes it as one row of
 * CB_MaterMoneyCost inside a transaction on the inherited connection oCn. Text fields pass through
 * SqlText before being spliced into the SQL, and the maker name and make date come from the
 * current user and the server clock rather than from the model.
 */
using System;
using Pub_Class;
using System.Windows.Forms ;
using DBUtility ;
using Model ;
using SQLHelper;

namespace DAL
{
    public class ClsCB_MaterMoneyCost_D :ClsXt_BaseBill
    {
        #region 成员变量
        /// <summary>
        /// Values that AddBill inserts; callers set its fields before calling AddBill.
        /// </summary>
        public ClsCB_MaterMoneyCost_M omodel = new ClsCB_MaterMoneyCost_M();
        #endregion

        public ClsCB_MaterMoneyCost_D()
            : base()
        {
            this.MvarItemKeySub = "";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";

            this.MvarItemKey = "CB_MaterMoneyCost";
            this.MvarReportTitle = "材料成本表";

            this.BillType = "1812";
            this.HBillSubType = "1812";
        }


        ~ClsCB_MaterMoneyCost_D()
        {

        }

        private static string SqlText(string sValue)
        {
            // Doubles each single quote so the value stays inside a quoted SQL literal, e.g.
            // O'Neil becomes O''Neil; null becomes an empty string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool AddBill(ref string sReturn)
        {

            try
            {
                this.oCn.BeginTran();

                this.oCn.RunProc("Insert into CB_MaterMoneyCost  (HYear,HPeriod,HBillType,HRelationInterID,HMaterID,HQty,HPrice,HMoney,HSumMoney,HRate,HDeptID,HRemark,HMaker,HMakeDate,HPrice_New,HPrice_H,HPrice_L) Values(" + this.omodel.HYear.ToString() + "," + this.omodel.HPeriod.ToString() + ",'" + SqlText(this.omodel.HBillType) + "'," + this.omodel.HRelationInterID.ToString() + "," +
                                    this.omodel.HMaterID.ToString() + "," + this.omodel.HQty.ToString() + "," + this.omodel.HPrice.ToString() + "," + this.omodel.HMoney.ToString() + "," + this.omodel.HSumMoney.ToString() + "," + this.omodel.HRate.ToString() + "," + this.omodel.HDeptID.ToString() + ",'" + SqlText(this.omodel.HRemark) + "','" + SqlText(ClsPub.CurUserName) + "',getdate()," + this.omodel.HPrice_New.ToString() + "," + this.omodel.HPrice_H.ToString() + "," + this.omodel.HPrice_L.ToString() + ") ");

                
                sReturn = "新增单据成功！";
                this.oCn.Commit();
                return true;
            }

            catch (Exception ex)
            {
                // Undoes the transaction opened above and rethrows, so sReturn is left unchanged
                // on failure.
                this.oCn.RollBack();
                throw ex;
            }
        }
    }
}
