/*
 * Saves a unit extension row through the base control class: the constructor points it at table
 * A3_Unit_Extend and creates an empty model. AddNew begins a transaction on its own connection,
 * calls the base delete with the model's HNumber, inserts HItemID and HNumber, then commits, or
 * rolls back and rethrows.
 */
using System;
using System.Data .SqlClient ;
using DBUtility ;
using SQLHelper;
using Pub_Class;
using Model;

namespace DAL
{
	/// <summary>
    /// 数据层：计量单位设置
	/// </summary>
	public class ClsA3_Unit_Ctl : ClsGy_Base_Ctl
	{
		ClsCN  oCn =new ClsCN ();

        public Model.ClsA3_Unit_Model oModel = null;
		/// <summary>
        /// 公共属性，使得架构完整性
		/// </summary>
		public ClsA3_Unit_Ctl()
		{
			// MvarItemKey is also the table name AddNew inserts into, so changing it retargets the
			// insert.
			base.MvarItemKey="A3_Unit_Extend";
			base.MvarReportTitle="计量单位设置";
            oModel = new Model.ClsA3_Unit_Model();
		}

        /// <summary>
        /// 重写增加函数
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                base.DeleteByNumber(oModel.HNumber);
                // HNumber falls back to an empty string when null, and single quotes are doubled
                // so the value stays inside its SQL literal, e.g. a'b becomes 'a''b'. HItemID is
                // written as a bare number.
                oCn.RunProc( "Insert into " + base.MvarItemKey  +
                    "  (HItemID,HNumber) " +
                    " Values(" + oModel.HItemID.ToString() + ",'" +
                    (oModel.HNumber ?? "").Replace("'", "''") + "')", ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (System.Exception f)
            {
                // A failure in either the delete or the insert rolls back the transaction begun on
                // oCn and rethrows, so AddNew never returns false.
                oCn.RollBack();
                throw f;
            }
        }

	}
}
