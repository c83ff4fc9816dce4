/*
 * Loads a 方案组 bill and its detail lines from the flattened h_v_K3_PrjGroup_ExtendList view.
 * ShowBill selects every row for a given HMainID. It takes the header fields from the first row
 * and builds one ClsK3_PrjGroupSub_Extend per row into DetailColl. The outcome message goes back
 * to the caller through the ref string. The header table name is kept in MvarItemKeySub and the
 * detail table name in MvarItemKey.
 */
using System;
using System.Collections.Generic;
using SQLHelper;
using System.Data.SqlClient;
using DBUtility;
using Pub_Class;
using Model;

namespace DAL
{
    public class ClsK3_PrjGroup_Extend : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the most recently shown bill. A bill that is not found leaves it unchanged.
        /// </summary>
        public Model.ClsK3_PrjGroupMain_Extend omodel = new Model.ClsK3_PrjGroupMain_Extend();

        /// <summary>
        /// Detail lines of the last shown bill, cleared and refilled on each successful ShowBill.
        /// </summary>
        public List<Model.ClsK3_PrjGroupSub_Extend> DetailColl = new List<Model.ClsK3_PrjGroupSub_Extend>();



        public ClsK3_PrjGroup_Extend()
        {
            MvarItemKeySub = "K3_PrjGroupMain_Extend";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "K3_PrjGroupSub_Extend";
            MvarReportTitle = "方案组";
            BillType = "";
        }

        /// <summary>
        /// Only drops the list reference when the object is finalized.
        /// </summary>
        ~ClsK3_PrjGroup_Extend()
        {
            DetailColl = null;
        }


        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Uses the oCn connection inherited from the base class. The key is numeric, so it
                // is concatenated without quotes.
                System.Data.DataSet dSet = oCn.RunProcReturn("Select * from h_v_K3_PrjGroup_ExtendList Where HMainID=" + lngBillKey.ToString(), "h_v_K3_PrjGroup_ExtendList");

                // No rows means the bill does not exist: the caller gets 单据未找到！ and false.
                if (dSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //表头信息
                omodel.HInterID = Pub_Class.ClsPub.isLong(dSet.Tables[0].Rows[0]["HMainID"]);
                omodel.HName = Pub_Class.ClsPub.isStrNull(dSet.Tables[0].Rows[0]["方案组"]);
              

                omodel.HRemark = Pub_Class.ClsPub.isStrNull(dSet.Tables[0].Rows[0]["备注"]);

                
               
                //表身信息
                System.Data.DataSet dSub = oCn.RunProcReturn("Select * from h_v_K3_PrjGroup_ExtendList Where HMainID=" + lngBillKey.ToString(), "h_v_K3_PrjGroup_ExtendList");

                // Cleared first so that calling ShowBill again for another bill does not append to
                // the old lines.
                DetailColl.Clear();
                // Each view row is one detail line: HSubID is the entry ID, and 起始数量 and 截至数量 give
                // the line's quantity range.
                for (int i = 0; i < dSub.Tables[0].Rows.Count; i++)
                {
                    Model.ClsK3_PrjGroupSub_Extend md = new Model.ClsK3_PrjGroupSub_Extend();
                    md.HInterID = Pub_Class.ClsPub.isLong(dSub.Tables[0].Rows[i]["HMainID"]);
                    md.HEntryID = Pub_Class.ClsPub.isLong(dSub.Tables[0].Rows[i]["HSubID"]);

                    md.HBQty = Pub_Class.ClsPub.isDoule(dSub.Tables[0].Rows[i]["起始数量"]);
                    md.HEQty =  Pub_Class.ClsPub.isDoule(dSub.Tables[0].Rows[i]["截至数量"]);
                    md.HPrjID = Pub_Class.ClsPub.isLong(dSub.Tables[0].Rows[i]["方案编号"]);
                    md.HPrjName = Pub_Class.ClsPub.isStrNull(dSub.Tables[0].Rows[i]["计算方式"]);
                    DetailColl.Add(md);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is stored in the ref string before rethrowing, so a caller that
                // catches the exception can still read it.
                sReturn = ex.Message;
                throw ex;
            }
        }

    }
}
