/*
 * Saves a currency record into the A3_Currency_Extend table, replacing any earlier row with the
 * same number. AddNew opens a transaction on the class's own ClsCN. It calls the base class's
 * DeleteByNumber with the model's HNumber, then inserts the model's HItemID and HNumber.
 */
using System;
using DBUtility ;
using SQLHelper;

namespace DAL
{
    public class ClsA3_Currency_Ctl : ClsGy_Base_Ctl
    {
        public  Model.ClsA3_Currency_Model oModel;

        private  ClsCN oCn = new ClsCN();
        public ClsA3_Currency_Ctl()
        {
            MvarItemKey = "A3_Currency_Extend";
            MvarReportTitle = "币别设置";
            this.oModel = new Model.ClsA3_Currency_Model();
        }

        public override bool AddNew()
        {
            try
            {
                // The insert runs inside this transaction. On any exception the catch rolls back
                // and rethrows, so a failure never comes back as a false return.
                oCn.BeginTran();

                //根据币别编码删除已存在的编码
                base.DeleteByNumber(this.oModel.HNumber);
                //增加新编码
                oCn.RunProc("Insert into " + MvarItemKey + "  (HItemID,HNumber)  Values("
                    + this.oModel.HItemID.ToString() + ",'"
                    + (this.oModel.HNumber ?? "").Replace("'", "''") + "')", ref Pub_Class.ClsPub.sExeReturnInfo);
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
