/*
 * Stores scrap reasons as rows in a parent/child table, each carrying department, process and
 * barcode columns, and supports adding, editing and code lookup. The caller fills the public
 * oModel first and sets HOldNumber before an edit. Each write runs as one transaction on this
 * instance's connection and rolls back, then rethrows, on any error. HavParentCode searches active
 * rows by number and writes the ID of the first match back into oModel.HItemID. All SQL is built
 * by joining the table name from MvarItemKey with quote-escaped values.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Model;

namespace DAL
{
    public class ClsGy_ScrapReason_Ctl : DBUtility.ClsGy_Base_Ctl
    {

        ///<summary>
        ///报废原因设置
        ///</summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Supplies every column value written by AddNew and ModifyByID, including HDeptID,
        /// HDeptNumber, HProcID and HBarCode.
        /// </summary>
        public Model.ClsGy_ScrapReason_Model oModel = new Model.ClsGy_ScrapReason_Model();
        /// <summary>
        /// Holds the pre-edit number that ModifyByID hands to h_p_Gy_UpdateNumber. It must be
        /// assigned before ModifyByID is called.
        /// </summary>
        public string HOldNumber;

        public ClsGy_ScrapReason_Ctl()
        {
            // Also used as the table name in every statement this class builds.
            MvarItemKey = "Gy_ScrapReason";
            MvarReportTitle = "报废原因设置";
            oModel = new Model.ClsGy_ScrapReason_Model();
        }

        private static string SqlStr(string sValue)
        {
            // Turns each ' into '' so a text value cannot close its SQL literal early. For
            // example, a'b becomes a''b, and null becomes an empty string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            //添加新的编码，应该注意父结点的endflag
            try
            {
                oCn.BeginTran();

                // Numeric IDs are inserted unquoted, while text values such as HDeptNumber and
                // HBarCode are quoted and escaped. HEndFlag and HStopflag are stored as 1 or 0.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HDeptID,HDeptNumber,HProcID,HBarCode,HLevel,HEndFlag,HStopflag,HRemark)  Values('" +
                    SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," +
                    oModel.HParentID.ToString() + "," + oModel.HDeptID.ToString() + ",'" + SqlStr(oModel.HDeptNumber) + "'," +
                    oModel.HProcID.ToString() + ",'" + SqlStr(oModel.HBarCode) + "'," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," +
                    Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlStr(oModel.HRemark) + "')", ref Pub_Class.ClsPub.sExeReturnInfo);
                // Clears the parent's HEndflag in the same transaction, so the new row and the
                // parent flag commit or roll back together. If no row has HItemID equal to
                // HParentID, nothing changes.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref Pub_Class.ClsPub.sExeReturnInfo);

                oCn.Commit();

                return true;

            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }

        public override bool ModifyByID(Int64 sItemID)
        {

            try
            {
                oCn.BeginTran();

                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) +
                "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HDeptID=" + oModel.HDeptID.ToString() +
                ",HProcID=" + oModel.HProcID.ToString() + ",HDeptNumber='" + SqlStr(oModel.HDeptNumber) + "',HBarCode='" + SqlStr(oModel.HBarCode) +
                "',HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) +
                ",HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID, ref Pub_Class.ClsPub.sExeReturnInfo);

                // Both numbers are sent with a trailing dot. For example, new number 03 and old
                // number 01 become '03.' and '01.', and an unset HOldNumber becomes '.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref Pub_Class.ClsPub.sExeReturnInfo);
                // Repeats the parent flag update after the edit, so a parent newly chosen through
                // HParentID is flagged as having children.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref Pub_Class.ClsPub.sExeReturnInfo);
                oCn.Commit();

                return true;

            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }

        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            try
            {
                // Finds an active row (HStopflag=0) whose HNumber equals sCode. Rows whose ID
                // equals sItemID are skipped, so an edited row does not report its own number as
                // taken.
                DataSet oDataSet2 = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (oDataSet2.Tables[0].Rows.Count == 0) return false;
                // When more than one row matches, only the first row's ID is kept, and it is
                // stored in oModel.HItemID.
                oModel.HItemID = Convert.ToInt64(oDataSet2.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

    }
}
