/*
 * Loads one field-mapping record of bill type 4527 into a header model and a list of detail
 * models. The same key value is matched against HItemID in the header table and HInterID in the
 * detail table. The constructor registers the table names, title and bill type on the base bill
 * class. ShowBill then fills the public omodel and rebuilds DetailColl, and both keep their
 * contents between calls.
 */
#region 命名空间

using System;
using System.Data;
using Pub_Class;
using System.Collections.Generic;
using DBUtility;

#endregion


namespace DAL
{   
    /// <summary>
    /// 字段转换表数据访问层 
    ///</summary>
    public class ClsOA_FieldToChange : ClsXt_BaseBill
    {
        #region ==构造函数==
        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsOA_FieldToChange()
        {
            // These two keys name the header and detail tables that ShowBill also queries by
            // literal name.
            MvarItemKeySub = "OA_FieldToChangeSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "OA_FieldToChangeMain";
            MvarReportTitle = "字段对应表";
            // The bill type and the bill subtype are given the same code.
            this.BillType = "4527";
            this.HBillSubType = "4527";
        }
        /// <summary>
        /// ShowBill overwrites this header model in place, so it still holds the earlier record
        /// after a not-found result.
        /// </summary>
        public Model.ClsOA_FieldToChangeMain omodel = new Model.ClsOA_FieldToChangeMain();
        /// <summary>
        /// ShowBill refills this list of detail lines after each successful header read.
        /// </summary>
        public List<Model.ClsOA_FieldToChangeSub> DetailColl = new List<Model.ClsOA_FieldToChangeSub>();


        ~ClsOA_FieldToChange()
        {
            DetailColl = null;
        }
        #endregion

        #region ==方法==


        /// <summary>
        /// 显示单据(用于单据维护)
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">反馈信息</param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The header is located by HItemID, not by HInterID as in the detail query below.
                DataSet dsMain = oCn.RunProcReturn("Select * from OA_FieldToChangeMain Where HItemID=" + lngBillKey.ToString(), "OA_FieldToChangeMain");

                // A missing header returns false with a message, leaving omodel and DetailColl
                // exactly as the previous call left them.
                if (dsMain.Tables[0].Rows.Count == 0) { sReturn = "单据未找到！"; return false; }
                //单据头

                omodel.HItemID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HItemID"]);
                // Every header text column goes through isStrNull, and the stop flag goes through
                // isBool.
                omodel.HStopflag = ClsPub.isBool(dsMain.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HRemark"]);
                omodel.HBillType = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillName = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HBillName"]);
                omodel.HText = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HText"]);
                omodel.HTableName = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HTableName"]);
                omodel.HType = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HType"]);
                omodel.HFieldName = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HFieldName"]);
                omodel.HBaseTable = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HBaseTable"]);
                omodel.HShowFieldName = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HShowFieldName"]);
                //单据体
                DataSet dsDetail = oCn.RunProcReturn("Select * from OA_FieldToChangeSub Where HInterID=" + lngBillKey.ToString(), "OA_FieldToChangeSub");
                // The list is emptied before the rows are added, so calling ShowBill again does
                // not duplicate lines. An empty detail result still counts as success.
                DetailColl.Clear();
                for (int iRow = 0; iRow < dsDetail.Tables[0].Rows.Count; iRow++)
                {
                    Model.ClsOA_FieldToChangeSub od = new Model.ClsOA_FieldToChangeSub();

                    // Only the shared line columns are copied: the keys, the source link, the
                    // related quantity and money, the close fields and the remark.
                    od.HInterID = ClsPub.isLong(dsDetail.Tables[0].Rows[iRow]["HInterID"]);
                    od.HEntryID = ClsPub.isLong(dsDetail.Tables[0].Rows[iRow]["HEntryID"]);
                    od.HSourceInterID = ClsPub.isLong(dsDetail.Tables[0].Rows[iRow]["HSourceInterID"]);
                    od.HSourceEntryID = ClsPub.isLong(dsDetail.Tables[0].Rows[iRow]["HSourceEntryID"]);
                    od.HSourceBillType = dsDetail.Tables[0].Rows[iRow]["HSourceBillType"].ToString().Trim();
                    od.HSourceBillNo = dsDetail.Tables[0].Rows[iRow]["HSourceBillNo"].ToString().Trim();
                    od.HRelationQty = ClsPub.isDoule(dsDetail.Tables[0].Rows[iRow]["HRelationQty"]);
                    od.HRelationMoney = ClsPub.isDoule(dsDetail.Tables[0].Rows[iRow]["HRelationMoney"]);
                    od.HCloseMan = ClsPub.isStrNull(dsDetail.Tables[0].Rows[iRow]["HCloseMan"]);
                    od.HCloseType = ClsPub.isBool(dsDetail.Tables[0].Rows[iRow]["HCloseType"]);
                    od.HEntryCloseDate = ClsPub.isDate(dsDetail.Tables[0].Rows[iRow]["HEntryCloseDate"]);
                    od.HRemark = dsDetail.Tables[0].Rows[iRow]["HRemark"].ToString().Trim();
                    DetailColl.Add(od);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception Err)
            {
                // The error message goes into sReturn before the exception is rethrown, so a
                // caller that catches it can show the same text.
                sReturn = Err.Message;
                throw Err;
            }
        }
        #endregion
    }
}
