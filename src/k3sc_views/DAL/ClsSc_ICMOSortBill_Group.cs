/*
 * Saves and reloads the employees assigned to one group of a production order split. Each
 * assignment is a row in Sc_ICMOSortBill_Group, keyed by HICMOInterID, HSplitNO, HSourceID and
 * HGroupID. AddBill reads the key and the header values from omodel and the employees from
 * DetailColl. Inside one transaction it deletes every row with that key, then inserts one row per
 * employee. ShowBill takes the key as arguments and fills omodel from the first matching row. It
 * then fills DetailColl with the HEmpID of every matching row, so header and details come from the
 * same table.
 */
using System;
using Pub_Class;
using SQLHelper;
using Model;
using System.Collections.Generic;
using System.Data; 
namespace DAL
{
	public class ClsSc_ICMOSortBill_Group
	{
        /// <summary>
        /// 原BillType,不使用库存的HBillSubType
        /// </summary>
        public string MvarItemKey;
        public string MvarReportTitle;
        /// <summary>
        /// 主表结构
        /// </summary>
        public Model.ClsSc_ICMOSortBill_GroupMain omodel = new Model.ClsSc_ICMOSortBill_GroupMain();
        /// <summary>
        /// 明细表结构
        /// </summary>
        public List<Model.ClsSc_ICMOSortBill_GroupSub> DetailColl = new List<Model.ClsSc_ICMOSortBill_GroupSub>();
        /// <summary>
        /// Each instance uses its own connection object, which carries the transaction that AddBill
        /// begins, commits or rolls back.
        /// </summary>
        private SQLHelper.ClsCN oCn = new ClsCN();
        public bool FillTag = false;

        public ClsSc_ICMOSortBill_Group()
        {
            MvarItemKey = "3708";
            MvarReportTitle = "生产计划排程";
        }
        ~ClsSc_ICMOSortBill_Group()
        {
            DetailColl = null;
        }
        public void DeleteBillSub(long lngBillKey)
        {
           
        }
        public void DeleteBillMain(long lngBillKey)
        {
        }
        public bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            
            return true;
        }
        public bool AddBill(ref string sReturn)
        {
            try
            {
                // The transaction starts before the delete, so the delete and all inserts either
                // commit together or are all undone in the catch block.
                oCn.BeginTran();
                //删除已保存的
                string sss = "delete from Sc_ICMOSortBill_Group where HICMOInterID="+omodel.HICMOInterID.ToString()+" and HSplitNO='"+(omodel.HSplitNO ?? "").Replace("'", "''")+"' and HSourceID="+omodel.HSourceID.ToString()+" and HGroupID="+omodel.HGroupID.ToString();
                oCn.RunProc(sss);
                // With an empty DetailColl the delete still runs and nothing is inserted, so
                // saving clears the group for that key.
                foreach (Model.ClsSc_ICMOSortBill_GroupSub item in DetailColl)
                {
                    sss = "Insert into Sc_ICMOSortBill_Group " +
                        " (HICMOInterID,HICMOBillNo,HSplitNO,HMaterID,HSourceID,HGroupID,HEmpID) " +
                        " values (" + omodel.HICMOInterID.ToString() + ",'" + omodel.HICMOBillNo.ToString().Replace("'", "''") + "','" + omodel.HSplitNO.ToString().Replace("'", "''") + "'," + omodel.HMaterID.ToString() + "," + omodel.HSourceID.ToString() + "," + omodel.HGroupID.ToString() + "," + item.HEmpID.ToString() + ") ";
                    oCn.RunProc(sss );
                }
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (System.Exception ex)
            {
                // On any failure the message goes back through sReturn and the transaction is
                // rolled back.
                sReturn = ex.Message;
                oCn.RollBack();
                return false;
            }
        }
        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="sReturn">返回的提示信息，正确则为“显示单据成功！”，否则返回出错原因</param>
        /// <returns>成功返回True，否则返回False</returns>
        public bool ShowBill(long HICMOInterID, string HSplitNO, long HSourceID, long HGroupID, ref string sReturn)
        {
            try
            {
                DataSet DS;
                DataSet DS2;
                //获取主表内容
                DS = oCn.RunProcReturn("Select * from Sc_ICMOSortBill_Group where HICMOInterID=" + HICMOInterID.ToString() + " and HSplitNO='" + (HSplitNO ?? "").Replace("'", "''") + "' and HSourceID=" + HSourceID.ToString() + " and HGroupID=" + HGroupID.ToString(), "Sc_ICMOSortBill_Group");
                if (DS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Each matching row carries the key and header columns, so the header is taken
                // from row 0 alone.
                omodel.HMaterID = ClsPub.isLong(DS.Tables[0].Rows[0]["HMaterID"]);
                omodel.HGroupID = ClsPub.isLong(DS.Tables[0].Rows[0]["HGroupID"]);
                omodel.HSourceID = ClsPub.isLong(DS.Tables[0].Rows[0]["HSourceID"]);
                omodel.HSplitNO = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HSplitNO"].ToString());
                omodel.HICMOInterID = ClsPub.isLong(DS.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HICMOBillNo"].ToString());
                //显示明细表
                DS2 = oCn.RunProcReturn("Select * from Sc_ICMOSortBill_Group where HICMOInterID=" + omodel.HICMOInterID.ToString() + " and HSplitNO='" + (omodel.HSplitNO ?? "").Replace("'", "''") + "' and HSourceID=" + omodel.HSourceID.ToString() + " and HGroupID=" + omodel.HGroupID.ToString(), "Sc_ICMOSortBill_Group");
                // The list is cleared first so that employees from an earlier load do not pile up.
                DetailColl.Clear();
                for (int i = 0; i < DS2.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_ICMOSortBill_GroupSub oModel = new Model.ClsSc_ICMOSortBill_GroupSub();
                    oModel.HEmpID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HEmpID"]);
                    DetailColl.Add(oModel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // Errors are reported through sReturn and false, not rethrown.
                sReturn = ex.Message;
                return false;
            }
        }
    }


}
