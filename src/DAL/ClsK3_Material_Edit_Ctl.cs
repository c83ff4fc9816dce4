/*
 * Writes material records through stored procedures on the ClsCNK3 connection, and checks for
 * duplicates through ClsCN against the h_v_K3_Material view. Callers fill the public oModel first.
 * AddNew and ModifyByID then send its fields as one exec statement inside a transaction. They
 * commit on success, and roll back and rethrow on failure. Every string argument passes through
 * SqlText, which doubles single quotes and turns null into an empty string.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DBUtility;
using SQLHelper;
using Pub_Class;
using Model;

namespace DAL
{
    public class ClsK3_Material_Edit_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Input for AddNew and ModifyByID. It is created once in the constructor and reused, so
        /// its values carry over from one call to the next until the caller changes them.
        /// </summary>
        public Model.ClsK3_Material_Edit_Model oModel;

        /// <summary>
        /// Connection for the insert and update procedures and their transactions; the duplicate
        /// check uses oCn instead.
        /// </summary>
        private ClsCNK3 oCnK3 = new ClsCNK3();
        private ClsCN oCn = new ClsCN();

        public ClsK3_Material_Edit_Ctl()
        {
            MvarItemKey = "h_v_K3_Material";
            MvarReportTitle = "物料设置";

            oModel = new ClsK3_Material_Edit_Model();
        }

        /// <summary>
        /// Escapes a value for a quoted SQL literal: null becomes empty and O'Neil becomes O''Neil.
        /// The caller adds the surrounding quotes.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return (sValue ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Argument order follows the procedure call: user ID and name, parent, level, number,
        /// short number, name, model, unit group, unit, ERP class, account and remark. Numeric
        /// fields go in through ToString without quotes.
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                oCnK3.BeginTran();
                oCnK3.RunProc("exec h_p_K3_Gy_AddMaterial " + oModel.HUserID.ToString() + ",'"
                                                           + SqlText(oModel.HUserName) + "',"
                                                           + oModel.HParentID.ToString() + ","
                                                           + oModel.HLevel.ToString() + ",'"
                                                           + SqlText(oModel.HNumber) + "','"
                                                           + SqlText(oModel.HShortNumber) + "','"
                                                           + SqlText(oModel.HName) + "','"
                                                           + SqlText(oModel.HModel) + "',"
                                                           + oModel.HUnitGroupID.ToString() + ","
                                                           + oModel.HUnitID.ToString() + ","
                                                           + oModel.HErpClsID.ToString() + ","
                                                           + oModel.HAcctID.ToString() + ",'"
                                                            + SqlText(oModel.HRemark) + "'", ref ClsPub.sExeReturnInfo);
                // Commit runs only when RunProc returns without throwing; any exception rolls back
                // instead.
                oCnK3.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCnK3.RollBack();
                throw e;
            }
        }

        /// <summary>
        /// sItemID is sent after the remark and before the short number and number. Parent, level,
        /// ERP class and account are not passed to the update procedure.
        /// </summary>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCnK3.BeginTran();
                oCnK3.RunProc("exec h_p_K3_Gy_UpdateMaterial " + oModel.HUserID.ToString() + ",'"
                                                                + SqlText(oModel.HUserName) + "','"                                                             
                                                                + SqlText(oModel.HName) + "','"
                                                                + SqlText(oModel.HModel) + "',"
                                                                + oModel.HUnitGroupID.ToString() + ","
                                                                + oModel.HUnitID.ToString() + ",'"                                                              
                                                                + SqlText(oModel.HRemark) + "'," + sItemID.ToString() + ",'"
                                                                + SqlText(oModel.HShortNumber) + "','"
                                                                + SqlText(oModel.HNumber) + "'", ref ClsPub.sExeReturnInfo);
                oCnK3.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCnK3.RollBack();
                throw e;
            }
        }

        /// <summary>
        /// Returns true when a row in h_v_K3_Material has HNumber equal to HLongNumber, and false
        /// when none does. If the query throws, it also returns true, so a failed check reads the
        /// same as a match.
        /// </summary>
        public bool IsExistsSameMaterial(string HLongNumber,string HChartNumber)
       {
           try
           {
               DataSet ds = oCn.RunProcReturn("Select HItemID from h_v_K3_Material Where   HNumber='" + SqlText(HLongNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
               // A null DataSet is treated the same as an empty result: no match.
               if (ds == null || ds.Tables[0].Rows.Count == 0)
                   return false;
               return true;
           }
           catch (Exception)
           {
               return true;
           }
       }

    }
}
