/* ***************************************************************************************
 *
 * 设备设置控制类
 *
 * ***********************************************************************************/

using System;
using System.Data;
using SQLHelper;
using Model;
using DBUtility;
using Pub_Class;


namespace DAL
{
        /// <summary>
        /// 设备设置控制类
        /// </summary>
        public class ClsGy_EquipMent_Ctl : DBUtility.ClsGy_Base_Ctl
    {
            /// <summary>
            /// HOldNumber is the record's number before editing. ModifyByID sends it to the
            /// number-update procedure, so the caller must set it first.
            /// </summary>
            public string HOldNumber;
            SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
            /// <summary>
            /// oModel supplies the values written by AddNew and ModifyByID. HavParentCode writes
            /// the matching HItemID into it.
            /// </summary>
            public Model.ClsGy_EquipMent_Model oModel = new Model.ClsGy_EquipMent_Model();
            public ClsGy_EquipMent_Ctl()
            {
                MvarItemKey = "Gy_EquipMent";
                MvarReportTitle = "设备设置";
                // This instance replaces the one created by the field initializer.
                oModel = new Model.ClsGy_EquipMent_Model();

            }
            /// <summary>
            /// The new row is inserted and its parent is marked as a non-leaf in one transaction.
            /// For example, with HParentID 7, row 7 gets HEndflag=0. When HParentID is 0, the
            /// update matches only a row whose HItemID is 0. Failures roll back both statements and
            /// rethrow.
            /// </summary>
            public override bool AddNew()
            {
                try
                {
                    oCn.BeginTran();
                    // Text fields are null-coalesced and have their single quotes doubled. Flags
                    // are written as 1 or 0, and numeric fields through ToString().
                    oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HMadeMoney,HStdPay)  Values('" + (oModel.HNumber ?? "").Replace("'", "''") + "','" + (oModel.HName ?? "").Replace("'", "''") + "','" + (oModel.HHelpCode ?? "").Replace("'", "''") + "','" + (oModel.HShortNumber ?? "").Replace("'", "''") + "'," + oModel.HParentID + "," + oModel.HLevel + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + (oModel.HRemark ?? "").Replace("'", "''") + "'," + oModel.HMadeMoney.ToString() + "," + oModel.HStdPay.ToString() + ")", ref ClsPub.sExeReturnInfo);                 
                    oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref ClsPub.sExeReturnInfo);
                    oCn.Commit();
                    return true;
                }
                catch (Exception err)
                {
                    oCn.RollBack();
                    throw err;
                }

            }
            /// <summary>
            /// ModifyByID updates the row, runs h_p_Gy_UpdateNumber, and marks the parent as a
            /// non-leaf, all in one transaction.
            /// </summary>
            public override bool ModifyByID(long sItemID)
            {
                try
                {
                    oCn.BeginTran();
                    oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + (oModel.HNumber ?? "").Replace("'", "''") + "',HName='" + (oModel.HName ?? "").Replace("'", "''") + "',HShortNumber='" + (oModel.HShortNumber ?? "").Replace("'", "''") + "',HHelpCode='" + (oModel.HHelpCode ?? "").Replace("'", "''") + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HMadeMoney=" + oModel.HMadeMoney.ToString() + ",HStdPay=" + oModel.HStdPay.ToString() + ",HRemark= '" + (oModel.HRemark ?? "").Replace("'", "''") + "' Where HItemID=" + sItemID + "", ref ClsPub.sExeReturnInfo);
                    // The procedure receives the table name and then the new and old numbers, each
                    // with a "." appended. For example, new 01.02 and old 01.03 are passed as
                    // '01.02.' and '01.03.'.
                    oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + (oModel.HNumber ?? "").Replace("'", "''") + ".','" + (HOldNumber ?? "").Replace("'", "''") + ".'", ref ClsPub.sExeReturnInfo);
                    oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref ClsPub.sExeReturnInfo);
                    oCn.Commit();
                    return true;
                }
                catch (Exception err)
                {
                    oCn.RollBack();
                    throw err;
                }
            }
            /// <summary>
            /// HavParentCode looks for a non-stopped record with the given number other than
            /// sItemID. When one exists, its HItemID is copied into oModel and the method returns
            /// true. If several rows match, the first row is used.
            /// </summary>
            public override bool HavParentCode(string sCode, long sItemID)
            {
                DataSet oDs;
                try
                {
                    oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + (sCode ?? "").Replace("'", "''") + "' and HItemID<>" + sItemID + "", MvarItemKey, ref ClsPub.sExeReturnInfo);
                    if (oDs.Tables[0].Rows.Count == 0) return false;
                    oModel.HItemID = Convert.ToInt64(oDs.Tables[0].Rows[0]["HItemID"]);
                    return true;
                }
                catch (Exception err)
                {
                    throw err;
                }
            }
    }
}
