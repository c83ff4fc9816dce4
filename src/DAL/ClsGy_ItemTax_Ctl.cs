/*
 * Writes tax item records to the Gy_ItemTax table. AddNew inserts the record held in oModel,
 * ModifyByID overwrites an existing row, and HavParentCode looks for another active row with a
 * given number. Each write method runs its statements in one transaction on oCn. It commits only
 * after every statement has run, and on any exception it rolls back and rethrows. Callers fill
 * oModel before writing, and for ModifyByID they also fill HOldNumber.
 */
using System;
using System.Data;

using DBUtility;
using Model;
using SQLHelper;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// ClsGy_ItemTax_Ctl
    /// </summary>
    public class ClsGy_ItemTax_Ctl : ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        public ClsGy_ItemTax_Model oModel = new ClsGy_ItemTax_Model();
        /// <summary>
        /// Holds the number the record had before editing. ModifyByID sends it to
        /// h_p_Gy_UpdateNumber, and a null value is sent as an empty string followed by a dot.
        /// </summary>
        public string HOldNumber;
        #region 构造

        /// <summary>
        /// ClsGy_ItemTax_Ctl
        /// </summary>
        public ClsGy_ItemTax_Ctl()
        {
            MvarItemKey = "Gy_ItemTax";
            MvarReportTitle = "税目资料设置";
            oModel = new ClsGy_ItemTax_Model();
        }

        #endregion

        #region 基本方法 AddNew

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();

                // HItemID is left out of the column list, so the database supplies it. The two
                // flags are written as 1 or 0, and every text value has its single quotes doubled.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)"
                    + "  Values('" + (oModel.HNumber ?? "").Replace("'", "''") + "','" + (oModel.HName ?? "").Replace("'", "''") + "','" + (oModel.HHelpCode ?? "").Replace("'", "''") + "','" + (oModel.HShortNumber ?? "").Replace("'", "''")
                    + "'," + oModel.HParentID + "," + oModel.HLevel + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0)
                    + ",'" + (oModel.HRemark ?? "").Replace("'", "''") + "')", ref ClsPub.sExeReturnInfo);
                // Once the parent has a child, it is marked as not an end node. For example,
                // inserting a child with HParentID 5 sets HEndflag=0 on row 5. If no row has that
                // ID, the update changes nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ee)
            {
                oCn.RollBack();
                throw ee;
            }
        }

        #endregion

        #region 基本方法 ModifyByID

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();

                // Every column, including HParentID and HLevel, is rewritten from oModel, so
                // fields the caller did not load are overwritten with the model's defaults.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + (oModel.HNumber ?? "").Replace("'", "''") + "',HName='" + (oModel.HName ?? "").Replace("'", "''")
                    + "',HShortNumber='" + (oModel.HShortNumber ?? "").Replace("'", "''") + "',HHelpCode='" + (oModel.HHelpCode ?? "").Replace("'", "''") + "',HLevel=" + oModel.HLevel.ToString()
                    + ",HParentID=" + oModel.HParentID.ToString()
                    + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0)
                    + ",HRemark= '" + (oModel.HRemark ?? "").Replace("'", "''") + "' Where HItemID=" + sItemID
                    , ref ClsPub.sExeReturnInfo);
                // Runs after the row update and passes the table name, the new number and the old
                // number, each with a dot appended. A new number 0102 and an old number 0101 are
                // sent as '0102.' and '0101.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + (oModel.HNumber ?? "").Replace("'", "''") + ".','" + (HOldNumber ?? "").Replace("'", "''") + ".'", ref ClsPub.sExeReturnInfo);
                // Whatever HParentID the model now holds receives HEndflag 0, whether or not the
                // parent changed in this edit.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ee)
            {
                oCn.RollBack();
                throw ee;
            }
        }

        #endregion

        #region 基本方法 HavParentCode

        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet DS = new DataSet();

                // Stopped rows are excluded, and so is the row with ID sItemID, so a record being
                // edited cannot match itself. A duplicate number on another active row returns
                // true.
                DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + (sCode ?? "").Replace("'", "''") + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                // Overwrites the model's own HItemID with the ID of the matching row. A caller
                // that goes on to save oModel must account for this.
                oModel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        #endregion
    }
}
