/*
 * Saves material records in table Gy_Material, which is arranged as a tree through HParentID,
 * HLevel and HEndFlag. The caller fills the public oModel, and for edits HOldNumber too, then
 * calls AddNew or ModifyByID. Each of those runs its statements inside one transaction on the
 * shared oCn helper and rolls back and rethrows on any failure. Both also clear HEndflag on the
 * parent row, so a node that gains a child is no longer marked as a leaf. HavParentCode checks
 * whether another active row already uses a given number and, if so, writes that row's ID into
 * oModel.
 */
using System;
using System.Data;

namespace DAL
{
    public class ClsGy_Material_Ctl : DBUtility.ClsGy_Base_Ctl 
    {
        public override bool AddNew()
        {
            try
            {
                // The insert and the parent update below run in one transaction, so a failure in
                // either leaves no new row behind.
                oCn.BeginTran();
                // The table name is written literally here, while the other statements use
                // MvarItemKey. They agree only because the constructor sets MvarItemKey to
                // Gy_Material. Booleans are written as 1 or 0, and text values pass through
                // SqlStr.
                oCn.RunProc("Insert into Gy_Material (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HModel,HUnitID,HMaterClsID,HMaterTypeID,HUnitGroupID,HWhID,HRoutingID,HBomID,HSecUnitID,HSecUnitRate,HHighStock,HLowStock,HSafeStock,HOrderPrice,HSalePrice,HKeepDays,HPlanPrice,HstdPrice,HQtyMin,HQtyMax,HSubjoin,HSubjoin2,HColor,HVersion,HEngName,HEngModel,HPropertyTypeID,HSPGroupID,HSPID)  " +
                                "Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," + oModel.HParentID + ", " +
                                oModel.HLevel + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," +Convert.ToString (oModel.HStopflag ? 1 : 0)+ ",'" + 
                                SqlStr(oModel.HRemark) + "','"  + SqlStr(oModel.HModel) + "'," + oModel.HUnitID + "," +
                                oModel.HMaterClsID + "," + oModel.HMaterTypeID + "," +oModel.HUnitGroupID  +", " + oModel.HWhID+"," +oModel.HRoutingID + "," + oModel.HBomID + "," +
                                oModel.HSecUnitID + "," + oModel.HSecUnitRate + ", "+oModel.HHighStock+"," + oModel.HLowStock +  "," + oModel.HSafeStock + "," + oModel.HOrderPrice+",'"+ oModel.HSalePrice+"', "+
                                oModel.HKeepDays  + "," + oModel.HPlanPrice + "," + oModel.HstdPrice + "," +oModel.HQtyMin+","+oModel.HQtyMax+ ",'"+SqlStr(oModel.HSubjoin) + "','" +SqlStr(oModel.HSubjoin2)+"','"+SqlStr(oModel.HColor)+
                                 "','" + SqlStr(oModel.HVersion) + "','" + SqlStr(oModel.HEngName) + "','" + SqlStr(oModel.HEngModel) + "'," + oModel.HPropertyTypeID + "," + oModel.HSPGroupID + "," + oModel.HSPID + ")", ref Pub_Class.ClsPub.sExeReturnInfo);

                // If HParentID is 0, this update targets HItemID=0. The insert itself is not
                // affected.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref Pub_Class.ClsPub.sExeReturnInfo);  //父节点不能是末级
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rolls back both statements before the exception is rethrown to the caller.
                oCn.RollBack();
                throw ex;
            }
        }

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Overwrites every column of the row with the values in oModel, so any field the
                // caller did not load is written as the model's default value.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "'," +
                    "HName='" + SqlStr(oModel.HName) + "'," +
                    "HShortNumber='" + SqlStr(oModel.HShortNumber) + "'," +
                    "HParentID=" + oModel.HParentID.ToString() + "," +
                    "HLevel=" + oModel.HLevel.ToString() + "," +
                    "HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," +
                    "HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + "," +
                    "HRemark= '" + SqlStr(oModel.HRemark) + "'," +
                    "HHelpCode='" + SqlStr(oModel.HHelpCode) + "'," +
                    "HModel='" + SqlStr(oModel.HModel) + "'," +
                    "HUnitID=" + oModel.HUnitID.ToString() + "," +
                    "HMaterClsID=" + oModel.HMaterClsID.ToString() + "," +
                    "HMaterTypeID=" + oModel.HMaterTypeID.ToString() + "," +
                    "HUnitGroupID=" + oModel.HUnitGroupID.ToString() + "," +
                    "HWhID=" + oModel.HWhID.ToString() + "," +
                    "HRoutingID=" + oModel.HRoutingID.ToString() + "," +
                    "HBomID=" + oModel.HBomID.ToString() + "," +
                    "HSecUnitID=" + oModel.HSecUnitID.ToString() + "," +
                    "HSecUnitRate=" + oModel.HSecUnitRate.ToString() + "," +
                    "HHighStock=" + oModel.HHighStock.ToString() + "," +
                    "HLowStock=" + oModel.HLowStock.ToString() + "," +
                    "HSafeStock=" + oModel.HSafeStock.ToString() + "," +
                    "HOrderPrice=" + oModel.HOrderPrice.ToString() + "," +
                    "HSalePrice=" + oModel.HSalePrice.ToString() + "," +
                    "HKeepDays=" + oModel.HKeepDays.ToString()+"," +
                    "HPlanPrice=" + oModel.HPlanPrice.ToString()  + "," +
                    "HstdPrice=" + oModel.HstdPrice.ToString() + "," +
                    "HQtyMin=" + oModel.HQtyMin.ToString()+"," +
                    "HQtyMax=" + oModel.HQtyMax.ToString() +","+
                    "HVersion='" + SqlStr(oModel.HVersion) + "'," +
                    "HEngName='" +SqlStr(oModel.HEngName) + "'," +
                    "HEngModel='" + SqlStr(oModel.HEngModel) + "'," +
                      "HSubjoin='" + SqlStr(oModel.HSubjoin) + "'," +
                     "HSubjoin2='" + SqlStr(oModel.HSubjoin2) + "'," +
                    "HColor='" + SqlStr(oModel.HColor) + "'," +
                    "HSPGroupID=" + oModel.HSPGroupID.ToString() + "," +
                     "HSPID=" + oModel.HSPID.ToString() + "," +
                    "HPropertyTypeID=" + oModel.HPropertyTypeID.ToString() +
                    "Where HItemID=" + sItemID, ref Pub_Class.ClsPub.sExeReturnInfo);
                // Runs after the row itself is updated. Both numbers get a trailing dot: with old
                // number 01 and new number 02 the call passes '02.' and '01.', and as strings
                // '01.' is not a prefix of 010. HOldNumber must be set before this call. If it is
                // null, the old-number argument becomes just '.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref Pub_Class.ClsPub.sExeReturnInfo);//更新所有子节点编号
                // Clears the leaf flag on the new parent. This covers edits that move the node
                // under a parent that had no children.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref Pub_Class.ClsPub.sExeReturnInfo);  //父节点不能是末级
                // Commits the row update, the renumbering and the parent flag change together.
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }

        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Matches only active rows with the same number and a different HItemID. Passing
                // the record's own ID keeps an edited row from matching itself.
                DataSet iDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (iDs.Tables[0].Rows.Count == 0)
                    return false;
                else
                {
                    // Besides returning true, this overwrites oModel.HItemID with the ID of the
                    // conflicting row. A later ModifyByID that reads oModel's ID would then target
                    // that row.
                    oModel.HItemID = Convert.ToInt64(iDs.Tables[0].Rows[0]["HItemID"]);
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Doubles single quotes so a value like 5'X is stored as 5'X. Null is returned as null and
        /// concatenates as an empty literal.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// BeginTran, Commit and RollBack all act on this one helper, so transaction state belongs
        /// to this instance.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public Model.ClsGy_Material_Model oModel = new Model.ClsGy_Material_Model();

        /// <summary>
        /// Number of the record as it was before editing. ModifyByID sends it to
        /// h_p_Gy_UpdateNumber.
        /// </summary>
        public String HOldNumber;

        public ClsGy_Material_Ctl()
        {
            // Sets the table key used by every statement here except the insert.
            this.MvarItemKey = "Gy_Material";
            this.MvarReportTitle = "物料设置";
            oModel = new Model.ClsGy_Material_Model();
        }
    }
}
