/*
 * Loads, inserts, updates and changes the status of rows in Sc_ICMOBillStatus_Tmp, all keyed by
 * HInterID. The public omodel field is the state these calls share: ShowBill fills it from the
 * first matching row, and AddBill and ModifyBill turn its fields into literal SQL values. A caller
 * therefore sets or loads omodel before saving. IsStarted and IsEnded read the begin and end
 * dates. Fun_SetStart and Fun_SetEnd write those dates together with the status flags. Each write
 * runs between BeginTran and Commit, and any exception rolls back and is rethrown after its
 * message is copied to sReturn.
 */
using System;
using System.Data;
using SQLHelper;
using Model;
using DBUtility;
using Pub_Class;
using Pub_Control;

namespace DAL
{
    public  class ClsSc_ICMOBillStatus_Tmp : ClsXt_BaseBill
    {
        /// <summary>
        /// Filled by ShowBill and read by AddBill and ModifyBill, so one instance keeps the last
        /// bill loaded or assigned until the next call overwrites it.
        /// </summary>
        public Model.ClsSc_ICMOBillStatus_Tmp omodel = new Model.ClsSc_ICMOBillStatus_Tmp();

        public ClsSc_ICMOBillStatus_Tmp()
        {
            MvarItemKeySub = "";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // The SQL in this class names Sc_ICMOBillStatus_Tmp directly instead of reading this
            // value.
            MvarItemKey = "Sc_ICMOBillStatus_Tmp";
            MvarReportTitle = "生产状态临时表";
            // AddBill passes this bill type to CreateBillID when it allocates a new HInterID.
            BillType = "3722";
        }

        ~ClsSc_ICMOBillStatus_Tmp()
        {
        }

        /// <summary>
        /// Doubles each single quote, so a'b is stored as a''b inside the quoted literal; null
        /// comes back as null and concatenates as an empty string.
        /// </summary>
        private static string SqlStr(string s)
        {
            return s == null ? null : s.Replace("'", "''");
        }

        //修改单据
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();

                // Rewrites every column except HInterID from omodel. Dates are written with the
                // current culture's ToShortDateString, and booleans go through BoolToString. If no
                // row has HInterID equal to lngBillKey, no row changes and the method still
                // reports success.
                oCn.RunProc("UpDate Sc_ICMOBillStatus_Tmp set   HYear="+omodel.HYear+",HPeriod="+omodel.HPeriod+",HBillType='"+SqlStr(omodel.HBillType)+"',HDate='"+ omodel.HDate.ToShortDateString()+"',HICMOInterID="+omodel.HICMOInterID+",HICMOBillNo='"+SqlStr(omodel.HICMOBillNo)+"',HSplitNO='"+SqlStr(omodel.HSplitNO)+"',HICMOStatus="+omodel.HICMOStatus+",HMaterID="+ omodel.HMaterID+",HMaterNumber='"+SqlStr(omodel.HMaterNumber)+"',HUnitID="+omodel.HUnitID+",HUnitNumber='"+ SqlStr(omodel.HUnitNumber)+"',HSourceID="+ omodel.HSourceID+",HSourceNumber='"+ SqlStr(omodel.HSourceNumber)+"',HPlanQty="+ omodel.HPlanQty+",HSplitPlanQty="+ omodel.HSplitPlanQty+",HSplitRelationQty="+omodel.HSplitRelationQty+",HDatePlanQty="+omodel.HDatePlanQty+",HUnitFinishQty="+omodel.HUnitFinishQty+",HDateFinishQty="+omodel.HDateFinishQty+",HBadQty="+omodel.HBadQty+",HUnitBadQty="+ omodel.HUnitBadQty+",HWasterQty="+ omodel.HWasterQty+",HSumTimes="+ omodel.HSumTimes+",HFinishFlag="+Pub_Class.ClsPub.BoolToString(omodel.HFinishFlag)+",HCurWorkFlag="+Pub_Class.ClsPub.BoolToString(omodel.HCurWorkFlag)+",HCurQualityFlag="+ Pub_Class.ClsPub.BoolToString(omodel.HCurQualityFlag)+",HBeginDate='"+omodel.HBeginDate.ToShortDateString()+"',HEndDate='"+omodel.HEndDate.ToShortDateString()+"',HRemark='"+SqlStr(omodel.HRemark)+"',HSourceInterID="+omodel.HSourceInterID+",HSourceEntryID="+omodel.HSourceEntryID+",HSourceBillNo='"+SqlStr(omodel.HSourceBillNo)+"',HSourceBillType='"+SqlStr(omodel.HSourceBillType)+ "',HRelationInterID=" + omodel.HRelationInterID + " where HInterID="+lngBillKey);

                //删除关联表
                DeleteRelation(ref sReturn, lngBillKey);

                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
                sReturn = er.Message;
                oCn.RollBack();
                throw er;
            }
        }

        //新增单据
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // The ID is allocated before BeginTran, so a rollback of the insert does not undo
                // the ID request. HInterID is then set on omodel even when the insert fails.
                omodel.HInterID = Pub_Class.ClsPub.CreateBillID(BillType, ref Pub_Class.ClsPub.sExeReturnInfo);

                oCn.BeginTran();

                // Column list and value list must stay in the same order; adding a column means
                // editing both, and string columns need their surrounding quotes plus SqlStr.
                oCn.RunProc("Insert Into Sc_ICMOBillStatus_Tmp   (HInterID,HYear,HPeriod,HBillType,HDate,HICMOInterID,HICMOBillNo,HSplitNO,HICMOStatus,HMaterID,HMaterNumber,HUnitID,HUnitNumber,HSourceID,HSourceNumber,HPlanQty,HSplitPlanQty,HSplitRelationQty,HDatePlanQty,HUnitFinishQty,HDateFinishQty,HBadQty,HUnitBadQty,HWasterQty,HSumTimes,HFinishFlag,HCurWorkFlag,HCurQualityFlag,HBeginDate,HEndDate,HRemark,HSourceInterID,HSourceEntryID,HSourceBillNo,HSourceBillType,HRelationInterID)  values(" + omodel.HInterID + "," + omodel.HYear + "," + omodel.HPeriod + ",'" + SqlStr(omodel.HBillType) + "','" + omodel.HDate.ToShortDateString() + "'," + omodel.HICMOInterID + ",'" + SqlStr(omodel.HICMOBillNo) + "','" + SqlStr(omodel.HSplitNO) + "'," + omodel.HICMOStatus + "," + omodel.HMaterID + ",'" + SqlStr(omodel.HMaterNumber) + "'," + omodel.HUnitID + ",'" + SqlStr(omodel.HUnitNumber) + "'," + omodel.HSourceID + ",'" + SqlStr(omodel.HSourceNumber) + "'," + omodel.HPlanQty + "," + omodel.HSplitPlanQty + "," + omodel.HSplitRelationQty + "," + omodel.HDatePlanQty + "," + omodel.HUnitFinishQty + "," + omodel.HDateFinishQty + "," + omodel.HBadQty + "," + omodel.HUnitBadQty + "," + omodel.HWasterQty + "," + omodel.HSumTimes + "," + Pub_Class.ClsPub.BoolToString(omodel.HFinishFlag) + "," + Pub_Class.ClsPub.BoolToString(omodel.HCurWorkFlag) + "," + Pub_Class.ClsPub.BoolToString(omodel.HCurQualityFlag) + ",'" + omodel.HBeginDate.ToShortDateString() + "','" + omodel.HEndDate.ToShortDateString() + "','" + SqlStr(omodel.HRemark) + "'," + omodel.HSourceInterID + "," + omodel.HSourceEntryID + ",'" + SqlStr(omodel.HSourceBillNo) + "','" + SqlStr(omodel.HSourceBillType) + "'," + omodel.HRelationInterID + ") ");


                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
                sReturn = er.Message;
                oCn.RollBack();
                throw er;
            }
        }


        //显示单据
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
               // Only the first returned row is read. An empty result returns false with a
               // not-found message instead of throwing.
               DataSet  ds1 = oCn.RunProcReturn("Select * from Sc_ICMOBillStatus_Tmp Where HInterID=" + lngBillKey , "Sc_ICMOBillStatus_Tmp");
                if (ds1.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // isLong, isDoule, isStrNull, isDate and isBool convert each column to the model's
                // type, so database nulls are mapped by those helpers, not by the DataRow indexer.
                omodel.HYear = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HBillType"]);
                omodel.HDate = Pub_Class.ClsPub.isDate(ds1.Tables[0].Rows[0]["HDate"]);
                omodel.HICMOInterID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HICMOBillNo"]);
                omodel.HSplitNO = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HSplitNO"]);
                omodel.HICMOStatus = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[0]["HICMOStatus"]);
                omodel.HMaterID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[0]["HMaterID"]);
                omodel.HMaterNumber = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HMaterNumber"]);
                omodel.HUnitID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[0]["HUnitID"]);
                omodel.HUnitNumber = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HUnitNumber"]);
                omodel.HSourceID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[0]["HSourceID"]);
                omodel.HSourceNumber = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HSourceNumber"]);
                omodel.HPlanQty = Pub_Class.ClsPub.isDoule(ds1.Tables[0].Rows[0]["HPlanQty"]);
                omodel.HSplitPlanQty = Pub_Class.ClsPub.isDoule(ds1.Tables[0].Rows[0]["HSplitPlanQty"]);
                omodel.HSplitRelationQty = Pub_Class.ClsPub.isDoule(ds1.Tables[0].Rows[0]["HSplitRelationQty"]);
                omodel.HDatePlanQty = Pub_Class.ClsPub.isDoule(ds1.Tables[0].Rows[0]["HDatePlanQty"]);
                omodel.HUnitFinishQty = Pub_Class.ClsPub.isDoule(ds1.Tables[0].Rows[0]["HUnitFinishQty"]);
                omodel.HDateFinishQty = Pub_Class.ClsPub.isDoule(ds1.Tables[0].Rows[0]["HDateFinishQty"]);
                omodel.HBadQty = Pub_Class.ClsPub.isDoule(ds1.Tables[0].Rows[0]["HBadQty"]);
                omodel.HUnitBadQty = Pub_Class.ClsPub.isDoule(ds1.Tables[0].Rows[0]["HUnitBadQty"]);
                omodel.HWasterQty = Pub_Class.ClsPub.isDoule(ds1.Tables[0].Rows[0]["HWasterQty"]);
                omodel.HSumTimes = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[0]["HSumTimes"]);
                omodel.HFinishFlag = Pub_Class.ClsPub.isBool(ds1.Tables[0].Rows[0]["HFinishFlag"]);
                omodel.HCurWorkFlag = Pub_Class.ClsPub.isBool(ds1.Tables[0].Rows[0]["HCurWorkFlag"]);
                omodel.HCurQualityFlag = Pub_Class.ClsPub.isBool(ds1.Tables[0].Rows[0]["HCurQualityFlag"]);
                omodel.HBeginDate = Pub_Class.ClsPub.isDate(ds1.Tables[0].Rows[0]["HBeginDate"]);
                omodel.HEndDate = Pub_Class.ClsPub.isDate(ds1.Tables[0].Rows[0]["HEndDate"]);
                omodel.HRemark = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HRemark"]);
                omodel.HSourceInterID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[0]["HSourceInterID"]);
                omodel.HSourceEntryID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[0]["HSourceEntryID"]);
                omodel.HSourceBillNo = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HSourceBillNo"]);
                omodel.HSourceBillType = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[0]["HSourceBillType"]);
                omodel.HRelationInterID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[0]["HRelationInterID"]);
               

                sReturn = "显示单据成功！";

                // omodel.HInterID is not assigned here; it keeps whatever value it had before the
                // call.
                return true;
            }
            catch (Exception er)
            {
                sReturn = er.Message;

                // No transaction is opened by this read, so nothing is rolled back; only the
                // message is captured.
                throw er;
            }
        }
        //获取 单据 状态 是否已开工
        public bool IsStarted(long HInterID, long HEntryID, ref string sReturn) 
        {
            try
            {
                // HEntryID is passed in but the query filters on HInterID alone.
                DataSet ds1 = oCn.RunProcReturn("select HBeginDate from Sc_ICMOBillStatus_Tmp where HInterID=" + HInterID + " ", "Sc_ICMOBillStatus_Tmp");
                if (ds1.Tables[0].Rows.Count == 0)
                {
                    // A missing row also returns false, the same as not started, so callers must
                    // check sReturn to tell the two apart.
                    sReturn = "单据未找到！";
                    return false;
                }
                else
                {
                    // A bill counts as started only when its begin date is strictly after
                    // 1900-01-01; a stored value of exactly 1900-01-01, or whatever isDate yields
                    // for an empty value when that is not later, reads as not started.
                    if (Pub_Class.ClsPub.isDate(ds1.Tables[0].Rows[0]["HBeginDate"]) > Pub_Class.ClsPub.isDate("1900-01-01"))
                    {
                        sReturn = "已开工！";
                        return true ;
                    }
                    else 
                    {
                        sReturn = "未开工！";
                        return false ;
                    }
                }
            }
            catch (Exception er)
            {
                sReturn = er.Message;

                throw er;
            }
        }


        //修改 设置开工
        public bool Fun_SetStart(long HInterID, long HEntryID, long HSourceID,ref string sReturn) 
        {
            try
            {
                // Both updates share one transaction, so the clearing and the setting commit or
                // roll back together.
                oCn.BeginTran();

                // Clears HCurWorkFlag on every row with the given HSourceID first. If the target
                // row shares that HSourceID, it then ends as the only one among them with
                // HCurWorkFlag = 1. Reversing the two statements would clear the flag just set.
                oCn.RunProc("UpDate Sc_ICMOBillStatus_Tmp set HCurWorkFlag=0 where HSourceID=" + HSourceID + " ");


                // Sets HICMOStatus to 1 and stamps HBeginDate from ClsPub.GetServerDate(-1). After
                // this, IsStarted reports started as long as that date is later than 1900-01-01.
                oCn.RunProc("UpDate Sc_ICMOBillStatus_Tmp set HICMOStatus=1,HCurWorkFlag=1,HBeginDate='" +
                         ClsPub.GetServerDate(-1)+"' where HInterID=" + HInterID + " ");

                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
                sReturn = er.Message;
                oCn.RollBack();
                throw er;
            }
        }

        //获取 单据 状态 是否已完工
        public bool IsEnded(long HInterID, long HEntryID, ref string sReturn)
        {
            try
            {
                DataSet ds1 = oCn.RunProcReturn("select HEndDate from Sc_ICMOBillStatus_Tmp where HInterID=" + HInterID + " ", "Sc_ICMOBillStatus_Tmp");
                if (ds1.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                else
                {
                    // Same rule as IsStarted but on HEndDate: only a date strictly after
                    // 1900-01-01 counts as ended, and a missing row also returns false with a
                    // not-found message.
                    if (Pub_Class.ClsPub.isDate(ds1.Tables[0].Rows[0]["HEndDate"]) > Pub_Class.ClsPub.isDate("1900-01-01"))
                    {
                        sReturn = "已完工！";
                        return true;
                    }
                    else
                    {
                        sReturn = "未完工！";
                        return false;
                    }
                }
            }
            catch (Exception er)
            {
                sReturn = er.Message;

                throw er;
            }
        }

        //修改 设置完工
        public bool Fun_SetEnd(long HInterID, long HEntryID, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                
                // Sets HICMOStatus to 3, clears HCurWorkFlag, sets HFinishFlag to 1 and stamps
                // HEndDate from GetServerDate(-1). Unlike Fun_SetStart, it does not touch the
                // flags of other rows with the same HSourceID.
                oCn.RunProc("UpDate Sc_ICMOBillStatus_Tmp set HICMOStatus=3,HCurWorkFlag=0,HFinishFlag=1,HEndDate='" +
                   ClsPub.GetServerDate(-1) + "' where HInterID=" + HInterID + " ");
                
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
                sReturn = er.Message;
                oCn.RollBack();
                throw er;
            }
        }

    }
}
