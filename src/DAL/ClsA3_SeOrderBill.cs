/*
 * Loads one bill and its lines for display. ShowBill reads the same list view twice: its first row
 * supplies the header fields of omodel, and every row becomes one entry in DetailColl. In between,
 * approval names and notes come from a separate check-extension table, looked up with the same
 * key. omodel and DetailColl are public state that ShowBill fills and callers read afterwards.
 * Each successful call overwrites both.
 */
using System;
using System.Collections.Generic;
using Model;

namespace DAL
{
    /// <summary>
    /// Bill accessor built on ClsXt_BaseBill. Every query here casts the inherited oCn to
    /// Pub_Class.ClsSqlHelper and calls its RunProcReturn.
    /// </summary>
    public class ClsA3_SeOrderBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill most recently loaded by ShowBill. Only the fields ShowBill assigns
        /// are refreshed; any other fields keep the values they already held.
        /// </summary>
        public ClsA3_SeOrderBillMain omodel= new ClsA3_SeOrderBillMain();
        /// <summary>
        /// Lines of the loaded bill. ShowBill clears and refills this list, so after a successful
        /// call it holds exactly one entry per matching view row.
        /// </summary>
        public List<ClsA3_SeOrderBillSub> DetailColl =new List<ClsA3_SeOrderBillSub>();

        /// <summary>
        /// Sets the inherited bill settings. Here the item keys are a single space or empty, and
        /// BillType and HBillSubType are given the same code.
        /// </summary>
        public ClsA3_SeOrderBill() {
            MvarItemKeySub = " ";
            MvarItemKeySub2 ="";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = " ";
            MvarReportTitle = "销售订单";
            BillType = "1401";
            HBillSubType = "1401";
        }
        /// <summary>
        /// Runs only when the garbage collector finalizes the object. All it does is drop the
        /// reference to the line list.
        /// </summary>
        ~ClsA3_SeOrderBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Turns any value into text for a quoted SQL literal by doubling single quotes, so a'b
        /// becomes a''b. Null becomes an empty string, so a null key is compared against an empty
        /// value.
        /// </summary>
        private static string SqlText(object sValue)
        {
            return sValue == null ? "" : sValue.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Returns false with a message when the view has no row for the key, and true after
        /// filling omodel and DetailColl. On a database error it writes the message to sReturn and
        /// rethrows, so the caller's variable holds the message even though the call throws. The
        /// key is compared as text against HMainID, and the same value is compared against HBillNo
        /// of the check table.
        /// </summary>
        public bool ShowBill(string lngBillKey, ref string sReturn )
        {
            try {
                System.Data.DataSet objDS;

                //11、显示主单
                objDS = ((Pub_Class.ClsSqlHelper)oCn).RunProcReturn("Select top 1 * from h_v_Xs_SeOrderBillList_A3 Where HMainID='" + SqlText(lngBillKey) + "'", "h_v_Xs_SeOrderBillList_A3");
                // An empty result is the only not-found path. Nothing in omodel or DetailColl has
                // been changed before this return.
                if (objDS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //22、把数据加到对应的空间
                omodel.HInterID = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[0]["hmainid"]);
                omodel.HDate = Pub_Class.ClsPub.isDate(objDS.Tables[0].Rows[0]["日期"]);
                // These columns use ToString().Trim() instead of isStrNull, so leading and
                // trailing spaces are removed from the stored values.
                omodel.HBillNo = objDS.Tables[0].Rows[0]["单据号"].ToString().Trim();
                omodel.HInnerBillNo = objDS.Tables[0].Rows[0]["内部编号"].ToString().Trim();
                omodel.HRemark = objDS.Tables[0].Rows[0]["表头备注"].ToString().Trim();
                omodel.HAddress = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[0]["交货地址"]);
                omodel.HSSID = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[0]["HSSID"]);
                omodel.HCusID = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[0]["客户代码"]);
                omodel.HCurID = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[0]["币别代码"]);
                omodel.HExRate = Pub_Class.ClsPub.isSingle(objDS.Tables[0].Rows[0]["汇率"]);
                omodel.HEmpID = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[0]["业务员代码"]);
                omodel.HDeptID = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[0]["部门代码"]);
                // This value never survives ShowBill. It is replaced below by the check record's
                // HItemID when one exists, and by 0 otherwise.
                omodel.HCheckerID = Pub_Class.ClsPub.isLong(objDS.Tables[0].Rows[0]["HCheckerID"]);

                ////////////////////////////////////////////检查记录
                 objDS = ((Pub_Class.ClsSqlHelper)oCn).RunProcReturn("Select top 1 * from A3_SeOrderBill_CheckExtend Where HBillNo='" + SqlText(lngBillKey) + "'", "A3_SeOrderBill_CheckExtend");
                 // When a check record exists, its approval names, notes and signatures are
                 // copied. Otherwise the else branch blanks every one of them, so values from a
                 // previously shown bill cannot carry over to this one.
                 if (objDS.Tables[0].Rows.Count != 0)
                 {
                     omodel.HCheckerID = Pub_Class.ClsPub.isLong(objDS.Tables[0].Rows[0]["HItemID"]);
                     omodel.HManager = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[0]["HManager"]);
                     omodel.HManagerNote = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[0]["HManagerNote"]);
                     omodel.HFstManager = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[0]["HFstManager"]);
                     omodel.HFstManagerNote = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[0]["HFstManagerNote"]);
                     omodel.HProdMan = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[0]["HProdMan"]);
                     omodel.HProdManNote = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[0]["HProdManNote"]);

                     omodel.HLstRequester = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[0]["HLstRequester"]);
                     omodel.HLstRequesterNote = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[0]["HLstRequesterNote"]);
                     omodel.HRequesterSign = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[0]["HRequesterSign"]);
                     omodel.HProdManSign = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[0]["HProdManSign"]);
                     omodel.HLstManager = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[0]["HLstManager"]);
                     omodel.HLstManagerNote = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[0]["HLstManagerNote"]);
                     
                 }
                 else
                 {
                     omodel.HCheckerID = 0;
                     omodel.HManager = "";
                     omodel.HManagerNote = "";
                     omodel.HFstManager = "";
                     omodel.HFstManagerNote = "";
                     omodel.HProdMan = "";
                     omodel.HProdManNote = "";
                     omodel.HLstRequester = "";
                     omodel.HLstRequesterNote = "";
                     omodel.HRequesterSign = "";
                     omodel.HProdManSign = "";
                     omodel.HLstManager = "";
                     omodel.HLstManagerNote = "";
                 }
                 /////////////////////////////////////////////
                //33、显示子表

                objDS = ((Pub_Class.ClsSqlHelper)oCn).RunProcReturn("Select * from h_v_Xs_SeOrderBillList_A3 Where HMainID='" + SqlText(lngBillKey) + "'", "h_v_Xs_SeOrderBillList_A3");
                // Cleared before adding so that repeated ShowBill calls do not pile up lines from
                // earlier bills. If the query above throws, this line is never reached and the old
                // lines stay in the list.
                DetailColl.Clear();
                // One entry per row of the view, so a bill whose view returns three rows yields
                // three entries in DetailColl.
                for (int i = 0; i < objDS.Tables[0].Rows.Count; i++)
                {
                    ClsA3_SeOrderBillSub oSubModel = new ClsA3_SeOrderBillSub();
                    oSubModel.HInterID = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[i]["hmainid"]);
                    oSubModel.HEntryID = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[i]["hsubid"]);
                    oSubModel.HRemark = objDS.Tables[0].Rows[i]["表体备注"].ToString().Trim();
                    oSubModel.HMaterID = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[i]["物料代码"]);
                     oSubModel.HUnitID =Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[i]["计量单位代码"]);
                    oSubModel.HQty = Pub_Class.ClsPub.isDoule(objDS.Tables[0].Rows[i]["数量"]);
                    oSubModel.HPrice =Pub_Class.ClsPub.isDoule( objDS.Tables[0].Rows[i]["单价"]);
                    oSubModel.HMoney =Pub_Class.ClsPub.isDoule(objDS.Tables[0].Rows[i]["金额"]);
                    oSubModel.HTaxRate = Pub_Class.ClsPub.isSingle(objDS.Tables[0].Rows[i]["税率"]);
                    oSubModel.HTaxMoney = Pub_Class.ClsPub.isDoule(objDS.Tables[0].Rows[i]["税额"]);
                    oSubModel.HColor = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[i]["颜色"]);
                    oSubModel.HLastCL = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[i]["后处理方式"]);
                    oSubModel.HSumMQty = Pub_Class.ClsPub.isDoule(objDS.Tables[0].Rows[i]["总米数"]);
                    oSubModel.HColor = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[i]["颜色"]);
                    oSubModel.HLastCL = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[i]["后处理方式"]);
                    // HUnitWeight is kept as a string, unlike the quantity, price and money
                    // fields, which go through isDoule.
                    oSubModel.HUnitWeight = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[i]["米重"]);
                    oSubModel.HGuiGe = Pub_Class.ClsPub.isStrNull(objDS.Tables[0].Rows[i]["规格"]);
                  
                    oSubModel.HPieceQty = Pub_Class.ClsPub.isDoule(objDS.Tables[0].Rows[i]["根数"]);
                   
                    DetailColl.Add(oSubModel);
                }

                sReturn = "显示单据成功！";
                return true;
            }

            catch (Exception Err)
            {
                // The message is stored before rethrowing, so a caller that catches the exception
                // can still read sReturn.
                sReturn = Err.Message;
                throw Err;
            }
        }

    }
}
