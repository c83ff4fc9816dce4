/*
 * Reads and writes rows of the ICMrpResult table for one transaction type, using the connection
 * oK3Cn from the base class and the shared model omodel. AddBill and ModifyBill turn the fields
 * the caller has put in omodel into a single INSERT, and ShowBill loads one row back into omodel.
 * AddBill first asks the database for a new FInterID and a run ID. ModifyBill keeps the caller's
 * key by deleting the row and inserting it again inside one transaction. IsExistBillNo lets
 * callers check that a bill number is unique before saving.
 */
using System;
using Pub_Class;

namespace DAL
{
    public class ClsSc_ICMrpResultBill_K3 : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Holds the row's values: callers fill it before AddBill or ModifyBill, and ShowBill
        /// overwrites it. ModifyBill also reads HInterID and HRunID from it, so it must already
        /// hold a loaded or fully set bill.
        /// </summary>
        public Model.ClsSc_ICMrpResultBillMain_K3 omodel = new Model.ClsSc_ICMrpResultBillMain_K3();

        public ClsSc_ICMrpResultBill_K3()
            : base()
        {
            this.MvarItemKeySub = "";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "ICMrpResult";
            this.MvarReportTitle = "计划订单";
            // BillType is put into the SQL as text: quoted in IsExistBillNo's SELECT, unquoted as
            // the FTranType value in the INSERTs.
            this.BillType = "500";
        }

        ~ClsSc_ICMrpResultBill_K3()
        {
        }

        #region 单号相关
        public bool IsExistBillNo(ref string sReturn, string sBillNo, ClsPub.Enum_BillStatus oBillStatus, long lngBillKey)
        {
            try
            {
                string sSql = "";
                // When adding, any row with this number and type counts as a duplicate. Otherwise
                // the bill's own FInterID is left out so that saving it again does not find
                // itself. A number such as A'1 has its quote doubled and is sent as 'A''1'.
                if (oBillStatus == ClsPub.Enum_BillStatus.Add)
                    sSql = "Select FInterID from ICMrpResult where FTranType='" + BillType + "' and FBillNo ='" + (sBillNo ?? "").Replace("'", "''") + "'";
                else
                    sSql = "Select FInterID from ICMrpResult where FTranType='" + BillType + "' and FBillNo ='" + (sBillNo ?? "").Replace("'", "''") + "' and FInterID<>" + lngBillKey;

                System.Data.DataSet oDs = new System.Data.DataSet();
                oDs = oK3Cn.RunProcReturn(sSql, "ICMrpResult");

                // True only when a matching row exists. An exception also returns false with the
                // error text in sReturn, so false alone does not prove the number is free.
                if (oDs.Tables[0].Rows.Count != 0)
                {
                    sReturn = "单号重复";
                    return true;
                }
                sReturn = "单号未重复";
                return false;
            }
            catch (System.Exception err)
            {
                sReturn = err.Message;
                return false;
            }
        }

        #endregion

        #region 删除单据相关
        /// <summary>
        /// Runs without a transaction of its own. It joins one only when called after BeginTran, as
        /// DeleteBill and ModifyBill do.
        /// </summary>
        public void DeleteBillMain(long lngBillKey)
        {
            oK3Cn.RunProc("Delete From ICMrpResult where FInterID=" + lngBillKey);
        }
        public bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            System.Data.DataSet oDs = new System.Data.DataSet();
            try
            {
                this.oK3Cn.BeginTran();

                //删除核心表记录
                DeleteBillMain(lngBillKey);

                sReturn = "删除单据成功！";


                this.oK3Cn.Commit();
                return true;
            }
            catch (System.Exception err)
            {
                sReturn = err.Message;
                this.oK3Cn.RollBack();
                return false;
            }
        }
        #endregion

        #region 修改和保存单据相关
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                this.oK3Cn.BeginTran();

                //删除核心表记录
                DeleteBillMain(lngBillKey);

                // FInterID takes lngBillKey, but FPlanOrderInterID takes omodel.HInterID, so the
                // two match only if the model was loaded for the same key. HAuxPlanQty fills four
                // quantity columns. Dates are written with ToShortDateString, so their text
                // follows the current culture.
                oK3Cn.RunProc(@"Insert Into ICMrpResult (FInterID, FBillNo,FBrNo, FTranType, FCancellation, Fstatus,FMrpClosed, FItemID, FUseUnitID, FAuxNoBatchQty, FNeedDate, FAuxNeedQty,
                                FPlanBeginDate,FAuxPlanQty,FItemType,
                                FPlanEndDate,FSourceID                               ,FWorktypeID ,FAuxPutInQty ,FAuxHaveOrderQty,FOrgSaleInterID,FOrgPPOInterID                            ,FOrgEntyrID                       ,FCheckDate ,FSrcSaleInterID,FSrcPPOInterID,FSrcPPBomInterID,FSrcPlanOrderInterID,FSrcICMOInterID,FSrcReICMOInterID          ,FBom,FMRPDate,
                                FRunID ,FType ,FSupplyID ,FUnitID                        ,FCloseType ,FMrpLockFlag ,FPurchaserID,FPlanMode ,FMtoNo ,FBillerId ,FBillDate             ,FPlanCategory,FBomCategory, FPlanOrderNo, FPlanOrderInterID) 
                        values(" + lngBillKey + @",'" + (omodel.HBillNo ?? "").Replace("'", "''") + @"','0'," + BillType + @",0,0,0," + omodel.HMaterID + @"," + omodel.HUnitID + @"," + omodel.HAuxPlanQty + @",'" + omodel.HNeedDate.ToShortDateString() + @"'," + omodel.HAuxPlanQty + @",'" + omodel.HPlanBeginDate.ToShortDateString() + @"'," + omodel.HAuxPlanQty + @",11011,'" + omodel.HPlanEndDate.ToShortDateString() + @"'," + omodel.HDeptID + @",55," + omodel.HAuxPlanQty + @",0," + omodel.HSeOrderInterID + @",0," + omodel.HSeOrderEntryID + @",null,0,0,0,0,0,0,0,'" + ClsPub.GetServerDate(-1) + @"'," + omodel.HRunID + @",1,0," + omodel.HUnitID + @",-1,0,268,14036,'',16394,'" + omodel.HDate.ToShortDateString() + @"','1','36820','" + (omodel.HBillNo ?? "").Replace("'", "''") + @"'," + omodel.HInterID + @") ");


                sReturn = "修改单据成功！";

                this.oK3Cn.Commit();
                return true;
            }
            catch (System.Exception err)
            {
                sReturn = err.Message;
                this.oK3Cn.RollBack();
                throw err;
            }
        }
        //--------------------------------------------------------------------------------------------------
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                System.Data.DataSet oDs = new System.Data.DataSet();

                //获取一个新的FInterID
                oDs = oK3Cn.RunProcReturn("declare @InterID int set @InterID=0 exec GetICMaxNum 'ICMrpResult', @InterID output, 1, 16394" +
                 " select ltrim(@InterID)", "GetICMaxNum");
                omodel.HInterID = ClsPub.isLong(oDs.Tables[0].Rows[0][0]);


                // The run ID is the highest ICMRPInfo FInterID with FType 0 and FNumber other than
                // APS0001, or 0 if no row matches. Both lookups run before BeginTran, so they are
                // outside the transaction.
                oDs = oK3Cn.RunProcReturn("select ISNULL((SELECT MAX(FInterID) FROM ICMRPInfo WHERE FType=0 And FNumber<>'APS0001'),0)", "ICMRPInfo");

                omodel.HRunID = ClsPub.isLong(oDs.Tables[0].Rows[0][0]);


                this.oK3Cn.BeginTran();
                
                // Matches the insert in ModifyBill except that the new HInterID fills both
                // FInterID and FPlanOrderInterID. The bill number also goes into FPlanOrderNo.
                oK3Cn.RunProc(@"Insert Into ICMrpResult (FInterID, FBillNo,FBrNo, FTranType, FCancellation, Fstatus,FMrpClosed, FItemID, FUseUnitID, FAuxNoBatchQty, FNeedDate, FAuxNeedQty,
                                FPlanBeginDate,FAuxPlanQty,FItemType,
                                FPlanEndDate,FSourceID                               ,FWorktypeID ,FAuxPutInQty ,FAuxHaveOrderQty,FOrgSaleInterID,FOrgPPOInterID                            ,FOrgEntyrID                       ,FCheckDate ,FSrcSaleInterID,FSrcPPOInterID,FSrcPPBomInterID,FSrcPlanOrderInterID,FSrcICMOInterID,FSrcReICMOInterID          ,FBom,FMRPDate,
                                FRunID ,FType ,FSupplyID ,FUnitID                        ,FCloseType ,FMrpLockFlag ,FPurchaserID,FPlanMode ,FMtoNo ,FBillerId ,FBillDate             ,FPlanCategory,FBomCategory, FPlanOrderNo, FPlanOrderInterID) 
                        values(" + omodel.HInterID + @",'" + (omodel.HBillNo ?? "").Replace("'", "''") + @"','0'," + BillType + @",0,0,0," + omodel.HMaterID + @"," + omodel.HUnitID + @"," + omodel.HAuxPlanQty + @",'" + omodel.HNeedDate.ToShortDateString() + @"'," + omodel.HAuxPlanQty + @",'" + omodel.HPlanBeginDate.ToShortDateString() + @"'," + omodel.HAuxPlanQty + @",11011,'" + omodel.HPlanEndDate.ToShortDateString() + @"'," + omodel.HDeptID + @",55," + omodel.HAuxPlanQty + @",0," + omodel.HSeOrderInterID + @",0," + omodel.HSeOrderEntryID + @",null,0,0,0,0,0,0,0,'" + ClsPub.GetServerDate(-1) + @"'," + omodel.HRunID + @",1,0," + omodel.HUnitID + @",-1,0,268,14036,'',16394,'" + omodel.HDate.ToShortDateString() + @"','1','36820','" + (omodel.HBillNo ?? "").Replace("'", "''") + @"'," + omodel.HInterID + @") ");

                sReturn = "新增单据成功！";

                this.oK3Cn.Commit();
                return true;
            }
            catch (System.Exception err)
            {
                sReturn = err.Message;
                this.oK3Cn.RollBack();
                // The error text is put in sReturn and the transaction rolled back before the
                // exception is thrown again to the caller.
                throw err;
            }
        }
        #endregion

        #region 显示单据相关
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            System.Data.DataSet oDs = new System.Data.DataSet();

            try
            {
                oDs = oK3Cn.RunProcReturn("Select * from ICMrpResult Where FInterID=" + lngBillKey, "ICMrpResult");
                // A missing row returns false. A query or conversion error sets sReturn and throws
                // instead.
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HInterID = ClsPub.isLong(oDs.Tables[0].Rows[0]["FInterID"]);
                omodel.HBillNo = oDs.Tables[0].Rows[0]["FBillNo"].ToString().Trim();

                omodel.HDate = ClsPub.isDate(oDs.Tables[0].Rows[0]["FBillDate"]);
                omodel.HNeedDate = ClsPub.isDate(oDs.Tables[0].Rows[0]["FNeedDate"]);
                // The sales order number is not stored in this table, so it is cleared here rather
                // than keeping a value from an earlier bill.
                omodel.HSeOrderBillNo = "";
                omodel.HSeOrderInterID = ClsPub.isLong(oDs.Tables[0].Rows[0]["FOrgSaleInterID"]);
                omodel.HSeOrderEntryID = ClsPub.isLong(oDs.Tables[0].Rows[0]["FOrgEntyrID"]);
                omodel.HDeptID = ClsPub.isLong(oDs.Tables[0].Rows[0]["FSourceID"]);
                omodel.HMaterID = ClsPub.isLong(oDs.Tables[0].Rows[0]["FItemID"]);
                omodel.HUnitID = ClsPub.isLong(oDs.Tables[0].Rows[0]["FUnitID"]);
                omodel.HRunID = ClsPub.isLong(oDs.Tables[0].Rows[0]["FRunID"]);
                omodel.HAuxPlanQty = ClsPub.isDoule(oDs.Tables[0].Rows[0]["FAuxPlanQty"]);
                omodel.HPlanBeginDate = ClsPub.isDate(oDs.Tables[0].Rows[0]["FPlanBeginDate"]);
                omodel.HPlanEndDate = ClsPub.isDate(oDs.Tables[0].Rows[0]["FPlanEndDate"]);

                omodel.HMaker = oDs.Tables[0].Rows[0]["FBillerId"].ToString().Trim();
                // FBillDate fills two fields: HDate through ClsPub.isDate, and HMakeDate as the
                // raw trimmed text of the column.
                omodel.HMakeDate = oDs.Tables[0].Rows[0]["FBillDate"].ToString().Trim();
                sReturn = "显示单据成功！";
                return true;
            }
            catch (System.Exception err)
            {
                sReturn = err.Message;
                throw err;
            }
        }
        #endregion
    }
}
