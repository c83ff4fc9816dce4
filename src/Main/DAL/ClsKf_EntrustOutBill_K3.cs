/*
 * Writes, reads and deletes stock bills with FTranType equal to BillType in the ICStockBill header
 * table and the ICStockBillEntry entry table through oCnK3, and hands WMS scan rows to stored
 * procedures through the inherited oCn connection. Bill state lives on the instance: omodel holds
 * the header, DetailColl the entry lines and DetailSubColl the WMS rows, so ShowBill fills the
 * fields that a later save writes back. AddBill, ModifyBill and the two K3 PDA methods each open a
 * transaction, insert the ICStockBill header only after the detail step and then run
 * h_p_K3_UpdateBillRelateData_EntrustOut_New. They commit on success, and on any error they roll
 * back, put the message in sReturn and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLHelper;
using Pub_Class;
using System.Data;
namespace DAL
{
    /// <summary>
    /// One instance holds one bill at a time in omodel, DetailColl and DetailSubColl, so successive
    /// calls on the same instance read and overwrite that shared state.
    /// </summary>
    public class ClsKf_EntrustOutBill_K3 : DBUtility.ClsXt_BaseBill
    {
        #region 变量
        //单据类
		public Model.ClsKf_EntrustOutBillMain_K3  omodel = new Model.ClsKf_EntrustOutBillMain_K3();
        //单据体的数据集合
		public List<Model.ClsKf_EntrustOutBillSub_K3> DetailColl = new List<Model.ClsKf_EntrustOutBillSub_K3>();
        /// <summary>
        /// Filled only by ShowBill_Scheme from Kf_ICStockBillSub_WMS; none of the ICStockBill save
        /// methods read it.
        /// </summary>
        public List<Model.ClsKf_EntrustOutBillScheme_K3> DetailSubColl = new List<Model.ClsKf_EntrustOutBillScheme_K3>();

        /// <summary>
        /// Connection for ICStockBill, ICStockBillEntry and t_User; its BeginTran, Commit and
        /// RollBack bracket each write to those tables. The WMS methods and the barcode lookup use
        /// the inherited oCn instead, so they never share a transaction with this one.
        /// </summary>
        public ClsCNK3 oCnK3 = new ClsCNK3();
        #endregion 变量

        public ClsKf_EntrustOutBill_K3()
        {
            // Table names for this bill: ICStockBillEntry holds the entries, ICStockBill the
            // header, and the empty strings mark that there are no second, third or fourth entry
            // tables.
            MvarItemKeySub = "ICStockBillEntry";
            MvarItemKeySub2 = ""; //单据体重分录的表名（没有用""）
            MvarItemKeySub3 = ""; //单据体重第二个分录的表名（没有用""）
            MvarItemKeySub4 = ""; //单据体重第三个分录的表名（没有用""）
            MvarItemKey = "ICStockBill"; //单据的表名
            MvarReportTitle = "委外加工出库单";   //单子的名称（如果不再添加什么changed_,就是单子的名称）
            // BillType is written into FTranType on every header insert and also filters
            // IsExistBillNo, the WMS procedures and ShowBill_Scheme, so changing it moves every
            // one of those onto other rows.
            BillType = "28";
        }
        ~ClsKf_EntrustOutBill_K3()
        {
            // Runs at garbage collection and only drops the DetailColl reference; omodel and
            // DetailSubColl are left as they are.
            DetailColl = null;
        }

        /// <summary>
        /// SQL 文本转义（单引号）
        /// </summary>
        private static string SqlText(string sValue)
        {
            // Doubles each single quote so the value can sit inside a '...' SQL literal, e.g.
            // O'Neil becomes O''Neil. Null stays null, and string concatenation then turns it into
            // nothing, so a null field is written as ''.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 更新单据
        /// </summary>
        /// <param name="lngBillKey">单据欧冠int</param>
        /// <returns>成功或失败</returns>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // hRoB is written into the header's FBillerID column; FROB itself gets the literal
                // 1 in the header insert below.
                long hRoB = 16394;
                this.oCnK3.BeginTran();
                // The key is copied into omodel so the reinserted entry and header rows keep the
                // same FInterID as the rows deleted next.
                omodel.HInterID = lngBillKey;
                // The bill is rebuilt whole rather than updated column by column: old header and
                // entries are deleted inside the transaction, so a failure later brings them back
                // on rollback.
                this.oCnK3.RunProc("Delete From ICStockBill  where FInterID=" + lngBillKey.ToString());
                this.oCnK3.RunProc("Delete From ICStockBillEntry  where FInterID=" + lngBillKey.ToString());
                // Each DetailColl item becomes one ICStockBillEntry row; an empty list leaves the
                // bill with a header and no entries.
                foreach (Model.ClsKf_EntrustOutBillSub_K3 tabDetailModel in DetailColl)
                {
                    // Several model values fill two columns each: HQty goes to FQty and Fauxqty,
                    // HQtyMust to FQtyMust and FAuxQtyMust, HPrice to Fauxprice and FRealPrice,
                    // HAmount to Famount and FRealAmount, and the source bill number, interior ID
                    // and entry ID also fill the FOrder columns. HPPBomInterID goes into
                    // FICMOInterID, which ShowBill reads back into HPPBomInterID. HSourceTranType
                    // is text and is converted with ClsPub.isLong before insertion.
                    this.oCnK3.RunProc("INSERT INTO ICStockBillEntry "
                    + "(FInterID,FEntryID,FBrNo,FMapNumber,FMapName "
                    + ",FItemID,FAuxPropID,FBatchNo,FQty,FQtyMust "
                    + ",FUnitID,FAuxQtyMust,Fauxqty,FSecCoefficient,FSecQty "
                    + ",FAuxPlanPrice,FPlanAmount,Fauxprice,Famount,FRealPrice "
                    + ",FRealAmount,Fnote,FKFDate,FKFPeriod,FPeriodDate "
                    + ",FIsVMI,FEntrySupply,FDCStockID,FDCSPID,FSNListID "
                    + ",FSourceBillNo,FSourceTranType,FSourceInterId,FSourceEntryID "
                    + ",FOrderBillNo,FOrderInterID,FOrderEntryID,FFatherProductID "
                    + ",FICMOInterID,FPPBomEntryID,FInStockID,FPlanMode,FMTONo "
                    + ",FPositionNo,FItemSize,FItemSuite,FDiscardID "
                    + ") VALUES ("
                    + omodel.HInterID.ToString() + "," + tabDetailModel.HEntryID.ToString() + ",'0','','',"
                    + tabDetailModel.HMaterID.ToString() + ",0,'" + SqlText(tabDetailModel.HBatchNo) + "',"
                    + tabDetailModel.HQty.ToString() + "," + tabDetailModel.HQtyMust.ToString() + ","
                    + tabDetailModel.HUnitID.ToString() + "," + tabDetailModel.HQtyMust.ToString() + "," + tabDetailModel.HQty.ToString() + ",0,0,"
                    + tabDetailModel.HPlanPrice.ToString() + "," + tabDetailModel.HPlanAmount.ToString() + ","
                    + tabDetailModel.HPrice.ToString() + "," + tabDetailModel.HAmount.ToString() + ","
                    + tabDetailModel.HPrice.ToString() + "," + tabDetailModel.HAmount.ToString() + ",'"
                    + SqlText(tabDetailModel.HRemark) + "',null,0,null,0,0,"
                    + tabDetailModel.HWhID.ToString() + "," + tabDetailModel.HSPID.ToString() + ",0,'"
                    + SqlText(tabDetailModel.HSourceBillNo) + "'," + ClsPub.isLong(tabDetailModel.HSourceTranType).ToString() + "," + tabDetailModel.HSourceInterID.ToString() + ","
                    + tabDetailModel.HSourceEntryID.ToString() + ",'" + SqlText(tabDetailModel.HSourceBillNo) + "'," + tabDetailModel.HSourceInterID.ToString() + ","
                    + tabDetailModel.HSourceEntryID.ToString() + "," + tabDetailModel.HProductID.ToString() + ","
                    + tabDetailModel.HPPBomInterID.ToString() + "," + tabDetailModel.HPPBomEntryID.ToString() + ",0,14036,'','','','',0)");

                }
                // Header values: FTranType comes from BillType, Fdate from omodel.HDate as a
                // quoted string, FSupplyID from HSupID, FSManagerID from HKeeperID, FFManagerID
                // from HSecManagerID and FBillerID from hRoB. FCheckDate and the six multi-check
                // dates are written as null.
                this.oCnK3.RunProc("INSERT INTO ICStockBill "
                   + "(FInterID,FBillNo,FBrNo,FTranType,FCancellation "
                   + ",FStatus,FUpStockWhenSave,FROB,FHookStatus,Fdate "
                   + ",FSupplyID,FPurposeID,Fnote,FCheckDate "
                   + ",FSManagerID,FFManagerID,FBillerID "
                   + ",FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3 "
                   + ",FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6 "
                   + ",FVchInterID,FSelTranType,FBackFlushed,FManageType "
                   + ",FRelateBrID,FPOOrdBillNo,FBrID,FPrintCount "
                   + ") VALUES ("
                   + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','0','" + BillType + "',0,0,0,1,0,'" + omodel.HDate.ToString() + "',"
                   + omodel.HSupID + ",14190,'" + SqlText(omodel.HRemark) + "',null,"
                   + omodel.HKeeperID + "," + omodel.HSecManagerID + "," + hRoB + ",null,null,null,null,null,null,0,1007105,0,0,0,'',0,0"
                   + ")");
                // Runs after the entry and header rows both exist and still inside the
                // transaction, so its effects commit or roll back together with them.
                this.oCnK3.RunProc("EXEC h_p_K3_UpdateBillRelateData_EntrustOut_New " + omodel.HInterID.ToString());

                sReturn = "修改单据成功！";
                // sReturn is set before Commit; if Commit throws, the catch overwrites it with the
                // error message.
                this.oCnK3.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // This method never returns false: every error is rolled back and rethrown, so
                // callers have to catch the exception as well as read sReturn.
                sReturn = ex.Message;
                this.oCnK3.RollBack();
                throw ex;
            }
        }
        /// <summary>
        /// 新建单据
        /// </summary>
        /// <returns>成功或失败</returns>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                long hRoB = 16394;

                // GetICMaxNumOld returns the new ICStockBill FInterID through its output
                // parameter, which is then selected as text via ltrim. This call runs before
                // BeginTran, so it is not part of the save transaction.
                DataSet ds = this.oCnK3.RunProcReturn("declare @InterID int set @InterID=0 exec GetICMaxNumOld  'ICStockBill',@InterID output select ltrim(@InterID)", "xt_xtgnb");

                // If no row comes back, HInterID keeps whatever value omodel already held.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0][0]);
                }
                // From here the steps match ModifyBill without the two deletes: entries first,
                // then the header, then the related-data procedure.
                this.oCnK3.BeginTran();
                foreach (Model.ClsKf_EntrustOutBillSub_K3 tabDetailModel in DetailColl)
                {
                    // Same column mapping as ModifyBill's entry insert; a column change must be
                    // made in both places.
                    this.oCnK3.RunProc("INSERT INTO ICStockBillEntry "
                    + "(FInterID,FEntryID,FBrNo,FMapNumber,FMapName "
                    + ",FItemID,FAuxPropID,FBatchNo,FQty,FQtyMust "
                    + ",FUnitID,FAuxQtyMust,Fauxqty,FSecCoefficient,FSecQty "
                    + ",FAuxPlanPrice,FPlanAmount,Fauxprice,Famount,FRealPrice "
                    + ",FRealAmount,Fnote,FKFDate,FKFPeriod,FPeriodDate "
                    + ",FIsVMI,FEntrySupply,FDCStockID,FDCSPID,FSNListID "
                    + ",FSourceBillNo,FSourceTranType,FSourceInterId,FSourceEntryID "
                    + ",FOrderBillNo,FOrderInterID,FOrderEntryID,FFatherProductID "
                    + ",FICMOInterID,FPPBomEntryID,FInStockID,FPlanMode,FMTONo "
                    + ",FPositionNo,FItemSize,FItemSuite,FDiscardID "
                    + ") VALUES ("
                    + omodel.HInterID.ToString() + "," + tabDetailModel.HEntryID.ToString() + ",'0','','',"
                    + tabDetailModel.HMaterID.ToString() + ",0,'" + SqlText(tabDetailModel.HBatchNo) + "',"
                    + tabDetailModel.HQty.ToString() + "," + tabDetailModel.HQtyMust.ToString() + ","
                    + tabDetailModel.HUnitID.ToString() + "," + tabDetailModel.HQtyMust.ToString() + "," + tabDetailModel.HQty.ToString() + ",0,0,"
                    + tabDetailModel.HPlanPrice.ToString() + "," + tabDetailModel.HPlanAmount.ToString() + ","
                    + tabDetailModel.HPrice.ToString() + "," + tabDetailModel.HAmount.ToString() + ","
                    + tabDetailModel.HPrice.ToString() + "," + tabDetailModel.HAmount.ToString() + ",'"
                    + SqlText(tabDetailModel.HRemark) + "',null,0,null,0,0,"
                    + tabDetailModel.HWhID.ToString() + "," + tabDetailModel.HSPID.ToString() + ",0,'"
                    + SqlText(tabDetailModel.HSourceBillNo) + "'," + ClsPub.isLong(tabDetailModel.HSourceTranType).ToString() + "," + tabDetailModel.HSourceInterID.ToString() + ","
                    + tabDetailModel.HSourceEntryID.ToString() + ",'" + SqlText(tabDetailModel.HSourceBillNo) + "'," + tabDetailModel.HSourceInterID.ToString() + ","
                    + tabDetailModel.HSourceEntryID.ToString() + "," + tabDetailModel.HProductID.ToString() + ","
                    + tabDetailModel.HPPBomInterID.ToString() + "," + tabDetailModel.HPPBomEntryID.ToString() + ",0,14036,'','','','',0)");

                }
                // Same header mapping as ModifyBill, with hRoB in FBillerID and FROB set to 1.
                this.oCnK3.RunProc("INSERT INTO ICStockBill "
                   + "(FInterID,FBillNo,FBrNo,FTranType,FCancellation "
                   + ",FStatus,FUpStockWhenSave,FROB,FHookStatus,Fdate "
                   + ",FSupplyID,FPurposeID,Fnote,FCheckDate "
                   + ",FSManagerID,FFManagerID,FBillerID "
                   + ",FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3 "
                   + ",FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6 "
                   + ",FVchInterID,FSelTranType,FBackFlushed,FManageType "
                   + ",FRelateBrID,FPOOrdBillNo,FBrID,FPrintCount "
                   + ") VALUES ("
                   + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','0','" + BillType + "',0,0,0,1,0,'" + omodel.HDate.ToString() + "',"
                   +  omodel.HSupID+ ",14190,'" + SqlText(omodel.HRemark) + "',null,"
                   + omodel.HKeeperID + "," + omodel.HSecManagerID + "," + hRoB + ",null,null,null,null,null,null,0,1007105,0,0,0,'',0,0"
                   + ")");
                this.oCnK3.RunProc("EXEC h_p_K3_UpdateBillRelateData_EntrustOut_New " + omodel.HInterID.ToString());

                // As in ModifyBill, success is reported only through true and this message, and
                // failures come back as rethrown exceptions.
                sReturn = "新增单据成功！";
                this.oCnK3.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                this.oCnK3.RollBack();
                throw ex;
            }


        }
        /// <summary>
        /// 显示表头单据体
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Reads outside any transaction; a missing key returns false with a message
                // instead of throwing.
                DataSet ds = this.oCnK3.RunProcReturn("Select * from ICStockBill Where FInterID=" + lngBillKey.ToString(), "ICStockBill");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only the first row is used; FInterID is unique per bill in every insert in this
                // class.
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["FInterID"].ToString());
                omodel.HBillNo = ds.Tables[0].Rows[0]["FBillNo"].ToString().Trim();
                // Convert.ToDateTime throws on an empty or unparsable FDate, and that lands in the
                // catch and is rethrown.
                omodel.HDate = Convert.ToDateTime(ds.Tables[0].Rows[0]["FDate"].ToString().Trim());
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["FDeptID"].ToString());
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["FEmpID"].ToString());
                omodel.HManagerID = ClsPub.isLong(ds.Tables[0].Rows[0]["FManagerID"].ToString());
                omodel.HSupID = ClsPub.isLong(ds.Tables[0].Rows[0]["FSupplyID"].ToString());
                omodel.HKeeperID = ClsPub.isLong(ds.Tables[0].Rows[0]["FSManagerID"].ToString());
                omodel.HSecManagerID = ClsPub.isLong(ds.Tables[0].Rows[0]["FFManagerID"].ToString());
                omodel.HWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["FDCStockID"].ToString());
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["FExplanation"].ToString());
                omodel.HRemark = ClsPub.isStrNull(ds.Tables[0].Rows[0]["FNote"].ToString());
                // The maker's name is looked up from FBillerID in t_User; with no matching user,
                // HMaker keeps its previous value.
                DataSet dsName = this.oCnK3.RunProcReturn("select fname from t_User where fuserid=" + ClsPub.isLong(ds.Tables[0].Rows[0]["FBillerID"]), "t_User");
                if (dsName.Tables[0].Rows.Count > 0)
                {
                    omodel.HMaker=dsName.Tables[0].Rows[0][0].ToString();
                }
                // FCheckDate is kept as trimmed text, so a null column becomes an empty string.
                omodel.HCheckDate = ds.Tables[0].Rows[0]["FCheckDate"].ToString().Trim();
                // The checker's name is looked up only for a nonzero FCheckerID; zero clears
                // HChecker to an empty string.
                if (ClsPub.isLong(ds.Tables[0].Rows[0]["FCheckerID"]) != 0)
                {
                    dsName = this.oCnK3.RunProcReturn("select fname from t_User where fuserid=" + ClsPub.isLong(ds.Tables[0].Rows[0]["FCheckerID"]), "t_User");
                    if (dsName.Tables[0].Rows.Count > 0)
                    {
                        omodel.HChecker = dsName.Tables[0].Rows[0][0].ToString();
                    }
                }
                else
                {
                    omodel.HChecker = "";
                }
                //显示单据体
                ds = this.oCnK3.RunProcReturn("Select * from ICStockBillEntry Where FInterID=" + lngBillKey.ToString(), "ICStockBillEntry");
                // Cleared before filling, so entries from an earlier ShowBill or a pending save
                // are discarded.
                DetailColl.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    Model.ClsKf_EntrustOutBillSub_K3 tabDetailModel = new Model.ClsKf_EntrustOutBillSub_K3();

                    tabDetailModel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["FInterID"].ToString());
                    tabDetailModel.HEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["FEntryID"].ToString());
                    tabDetailModel.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[i]["FItemID"].ToString());
                    tabDetailModel.HAuxPropID = ClsPub.isLong(ds.Tables[0].Rows[i]["FAuxPropID"].ToString());
                    tabDetailModel.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[i]["FUnitID"].ToString());
                    tabDetailModel.HSecCoefficient = ClsPub.isDoule(ds.Tables[0].Rows[i]["FSecCoefficient"].ToString());
                    tabDetailModel.HBatchNo = ds.Tables[0].Rows[i]["FBatchNo"].ToString().Trim();
                    tabDetailModel.HQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["FQty"].ToString());
                    tabDetailModel.HQtyMust = ClsPub.isDoule(ds.Tables[0].Rows[i]["FQtyMust"].ToString());
                    tabDetailModel.HSecQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["FSecQty"].ToString());
                    // Price and amount are read from Fauxprice and FAmount, two of the columns the
                    // save methods fill from HPrice and HAmount.
                    tabDetailModel.HPrice = ClsPub.isDoule(ds.Tables[0].Rows[i]["Fauxprice"].ToString());
                    tabDetailModel.HAmount = ClsPub.isDoule(ds.Tables[0].Rows[i]["FAmount"].ToString());
                    tabDetailModel.HPlanAmount = ClsPub.isDoule(ds.Tables[0].Rows[i]["FPlanAmount"].ToString());
                    tabDetailModel.HWhID = ClsPub.isLong(ds.Tables[0].Rows[i]["FDCStockID"].ToString());
                    tabDetailModel.HSPID = ClsPub.isLong(ds.Tables[0].Rows[i]["FDCSPID"].ToString());
                    tabDetailModel.HRemark = ds.Tables[0].Rows[i]["FNote"].ToString().Trim();
                    tabDetailModel.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["FSourceInterId"].ToString());
                    tabDetailModel.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["FSourceEntryID"].ToString());
                    tabDetailModel.HSourceBillNo = ds.Tables[0].Rows[i]["FSourceBillNo"].ToString().Trim();
                    tabDetailModel.HSourceTranType = ds.Tables[0].Rows[i]["FSourceTranType"].ToString().Trim();
                    tabDetailModel.HOrderInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["FOrderInterID"].ToString());
                    tabDetailModel.HOrderEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["FOrderEntryID"].ToString());
                    tabDetailModel.HOrderBillNo = ds.Tables[0].Rows[i]["FOrderBillNo"].ToString().Trim();
                    // FICMOInterID maps back to HPPBomInterID, reversing the save mapping, so a
                    // load followed by ModifyBill keeps the value.
                    tabDetailModel.HPPBomInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["FICMOInterID"].ToString());
                    tabDetailModel.HPPBomEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["FPPBomEntryID"].ToString());
                    DetailColl.Add(tabDetailModel);
                }
                sReturn = "显示单据成功！";
                // An existing header with no entry rows still returns true, with an empty
                // DetailColl.
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// 删除单据
        /// </summary>
        /// <param name="lngBillKey">单据欧冠int</param>
        /// <returns>成功或失败</returns>
        public virtual bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Header and entries are removed together in one transaction, matching on FInterID
                // alone; a failure rolls back both deletes.
                this.oCnK3.BeginTran();
                this.oCnK3.RunProc("Delete From icstockbill where FInterID=" + lngBillKey.ToString());
                this.oCnK3.RunProc("Delete From ICStockBillEntry where FInterID=" + lngBillKey.ToString());
                sReturn = "删除单据成功！";
                this.oCnK3.Commit();
                return true;

            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                this.oCnK3.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// 如果不涉及关联数据，提供一个空函数
        /// </summary>
        /// <param name="sReturn"></param>
        /// <param name="lngBillKey"></param>
        public override void DeleteRelation(ref string sReturn, long lngBillKey)
        {
        }

        /// <summary>
        /// 判断单据号码是否已在用
        /// </summary>
        /// <param name="sReturn">是否已在用的说明</param>
        /// <param name="lngBillKey">单据欧冠int</param>
        /// <returns>已在用：True，不在用：false</returns>
        public virtual bool IsExistBillNo(ref string sReturn, string sBillNo, ClsPub.Enum_BillStatus oBillStatus, long lngBillKey)
        {
            try
            {
                string sSql = "";
                // For a new bill any header of this BillType with the same number counts as a
                // clash. When editing, the bill's own FInterID is excluded so that saving it
                // unchanged is not flagged.
                if (oBillStatus == ClsPub.Enum_BillStatus.Add)
                {
                    sSql = "Select FInterID from ICStockBill where FTranType='" + BillType + "' and FBillNo ='" + SqlText(sBillNo) + "'";
                }
                else
                {
                    sSql = "Select FInterID from ICStockBill where FTranType='" + BillType + "' and FBillNo ='" + SqlText(sBillNo) + "' and FInterID<>" + lngBillKey.ToString();
                }
                DataSet ds = this.oCnK3.RunProcReturn(sSql, "ICStockBill");
                // Any matching row means the number is in use, e.g. number A001 on bill 5 clashes
                // when editing bill 7 but not when editing bill 5.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    sReturn = "单号重复";
                    return true;
                }
                else
                {
                    sReturn = "单号未重复";
                    return false;
                }
            }
            catch (Exception ex)
            {
                // A query failure returns false, the same result as "not in use", with only
                // sReturn carrying the error.
                sReturn = ex.Message;
                return false;
            }
        }
        /// <summary>
        /// 返回委外加工单条码对应单号、品名代码等
        /// </summary>
        /// <param name="sBarCode"></param>
        /// <returns></returns>
        public Model.ClsKf_EntrustOutBillSub_K3 get_EntrustOutInfoByBarCode(string sBarCode)
        {
            try
            {
                Model.ClsKf_EntrustOutBillSub_K3 get_PackDownBillModel = new Model.ClsKf_EntrustOutBillSub_K3();
                // Runs on the inherited oCn connection, not oCnK3, and passes the escaped barcode
                // as the procedure's single text argument.
                DataSet ds= this.oCn.RunProcReturn("exec h_p_Kf_EntrustOutInfoByBarCode '" + SqlText(sBarCode) + "'", "xt_xtgnb", ref ClsPub.sExeReturnInfo);
                // A null DataSet or an empty first table yields null.
                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {
                    return null;
                }
             
                return get_PackDownBillModel;
            }
            catch (Exception ex)
            {
                // Errors are appended to the shared ClsPub.sExeReturnInfo text rather than thrown,
                // and the caller gets null.
                ClsPub.sExeReturnInfo = ClsPub.sExeReturnInfo + "根据条码获取相应信息失败！" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// PAD 委外加工出库单
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AddBill_PDA(ref string sReturn)
        {
            try
            {
                // Uses the HInterID already in omodel; nothing in this method allocates a new one.
                this.oCnK3.BeginTran();
                // Only the ICStockBill header with this FInterID is removed, so a repeated call
                // does not leave two headers under one key.
                this.oCnK3.RunProc("Delete From ICStockBill  where FInterID=" + omodel.HInterID.ToString());
                
                // The detail step is delegated to h_p_Kf_EntrustOutBillSub_Insert_K3 with the
                // interior ID and escaped bill number; DetailColl is not used here.
                this.oCnK3.RunProc("EXEC h_p_Kf_EntrustOutBillSub_Insert_K3 " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'");
                // Unlike AddBill, Fdate is the server date: convert style 120 gives yyyy-mm-dd
                // hh:mi:ss, and varchar(10) keeps only yyyy-mm-dd. FBillerID comes from
                // omodel.HBillerID and FROB is 1.
                this.oCnK3.RunProc("INSERT INTO ICStockBill "
                  + "(FInterID,FBillNo,FBrNo,FTranType,FCancellation "
                  + ",FStatus,FUpStockWhenSave,FROB,FHookStatus,Fdate "
                  + ",FSupplyID,FPurposeID,Fnote,FCheckDate "
                  + ",FSManagerID,FFManagerID,FBillerID "
                  + ",FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3 "
                  + ",FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6 "
                  + ",FVchInterID,FSelTranType,FBackFlushed,FManageType "
                  + ",FRelateBrID,FPOOrdBillNo,FBrID,FPrintCount "
                  + ") VALUES ("
                  + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','0','" + BillType + "',0,0,0,1,0,convert(varchar(10),getdate(),120),"
                  + omodel.HSupID + ",14190,'" + SqlText(omodel.HRemark) + "',null,"
                  + omodel.HKeeperID + "," + omodel.HSecManagerID + "," + omodel.HBillerID.ToString() + ",null,null,null,null,null,null,0,1007105,0,0,0,'',0,0 )");
                // Related-data update and then the check procedure run in that order inside the
                // transaction, so the check sees the finished header.
                this.oCnK3.RunProc("EXEC h_p_K3_UpdateBillRelateData_EntrustOut_New " + omodel.HInterID.ToString());
                // If the check procedure throws, the whole bill, header and detail step included,
                // is rolled back.
                this.oCnK3.RunProc("EXEC h_p_Kf_EntrustOutBill_Check_K3 " + omodel.HInterID.ToString());
                sReturn = "新增单据成功！";
                this.oCnK3.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                this.oCnK3.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// PAD 委外加工出库单 (退货)
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AddBill_PDA_Red(ref string sReturn)
        {
            try
            {
                this.oCnK3.BeginTran();
                // Same sequence as AddBill_PDA; the differences are the detail procedure name and
                // FROB being -1 instead of 1.
                this.oCnK3.RunProc("Delete From ICStockBill  where FInterID=" + omodel.HInterID.ToString());

                // Red counterpart of the detail procedure, called with the same interior ID and
                // escaped bill number.
                this.oCnK3.RunProc("EXEC h_p_Kf_EntrustOutBillSub_Red_Insert_K3 " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'");
                // FROB is -1 here, where AddBill_PDA writes 1; every other header column is
                // written the same way.
                this.oCnK3.RunProc("INSERT INTO ICStockBill "
                  + "(FInterID,FBillNo,FBrNo,FTranType,FCancellation "
                  + ",FStatus,FUpStockWhenSave,FROB,FHookStatus,Fdate "
                  + ",FSupplyID,FPurposeID,Fnote,FCheckDate "
                  + ",FSManagerID,FFManagerID,FBillerID "
                  + ",FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3 "
                  + ",FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6 "
                  + ",FVchInterID,FSelTranType,FBackFlushed,FManageType "
                  + ",FRelateBrID,FPOOrdBillNo,FBrID,FPrintCount "
                  + ") VALUES ("
                  + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','0','" + BillType + "',0,0,0,-1,0,convert(varchar(10),getdate(),120),"
                  + omodel.HSupID + ",14190,'" + SqlText(omodel.HRemark) + "',null,"
                  + omodel.HKeeperID + "," + omodel.HSecManagerID + "," + omodel.HBillerID.ToString() + ",null,null,null,null,null,null,0,1007105,0,0,0,'',0,0 )");
                // Same related-data and check procedures as AddBill_PDA, in the same order.
                this.oCnK3.RunProc("EXEC h_p_K3_UpdateBillRelateData_EntrustOut_New " + omodel.HInterID.ToString());
                this.oCnK3.RunProc("EXEC h_p_Kf_EntrustOutBill_Check_K3 " + omodel.HInterID.ToString());
                sReturn = "新增单据成功！";
                this.oCnK3.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                this.oCnK3.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// WMS_PDA 委外加工出库单
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AddBill_WMS_PDA(ref string sReturn)
        {
            try
            {
                // Runs entirely on the inherited oCn connection, so nothing here is part of an
                // oCnK3 transaction.
                this.oCn.BeginTran();
                // A single procedure receives the interior ID, BillType and escaped bill number;
                // the WMS rows it writes are the ones ShowBill_Scheme reads by HInterID and
                // HBillType.
                this.oCn.RunProc("EXEC h_p_Kf_ICStockBillSub_WMS_Insert "+omodel.HInterID.ToString() +",'"+ BillType+"','" + SqlText(omodel.HBillNo) + "'" );
               
                sReturn = "新增成功！";
                this.oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                this.oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// WMS_PDA 单条统一调用
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AddBill_WMS_PDA(long sHSourceInterID, long sHSourceEntryID, ref string sReturn)
        {
            try
            {
                this.oCn.BeginTran();
                // Per-row variant keyed by the source interior and entry IDs plus BillType, with
                // no bill number passed.
                this.oCn.RunProc("EXEC h_p_Kf_ICStockBillSub_WMS_RowInsert " + sHSourceInterID.ToString() + "," + sHSourceEntryID.ToString() + ",'" + BillType + "'");

                // The status update runs in the same transaction as the row insert, so either both
                // commit or both roll back.
                this.oCn.RunProc("EXEC h_p_K3_EntrustOut_Status_UPDate " + sHSourceInterID.ToString() + "," + sHSourceEntryID.ToString() + ",'" + BillType + "'");
               
                sReturn = "新增成功！";
                this.oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                this.oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// 显示表头单据体
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <returns></returns>
        public bool ShowBill_Scheme(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The nolock hint reads without taking shared locks, so rows from uncommitted
                // transactions can appear. Only rows whose HBillType equals BillType are returned.
                DataSet ds = this.oCn.RunProcReturn("Select * from Kf_ICStockBillSub_WMS   with (nolock) Where HInterID=" + lngBillKey.ToString()
                    + " and HBillType='"+BillType+"'", "Kf_ICStockBillSub_WMS");
                // Cleared first, so DetailSubColl reflects only this read; no matching rows gives
                // an empty list and still returns true.
                DetailSubColl.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    Model.ClsKf_EntrustOutBillScheme_K3 tabDetailModel = new Model.ClsKf_EntrustOutBillScheme_K3();
                    tabDetailModel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"].ToString());
                    tabDetailModel.HEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HEntryID"].ToString());
                    tabDetailModel.HItemID = ClsPub.isLong(ds.Tables[0].Rows[i]["HItemID"].ToString());
                    tabDetailModel.HBillType = ds.Tables[0].Rows[i]["HBillType"].ToString();
                    tabDetailModel.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HMaterID"].ToString());
                    tabDetailModel.HProcID = ClsPub.isLong(ds.Tables[0].Rows[i]["HProcID"].ToString());
                    tabDetailModel.HWhID = ClsPub.isLong(ds.Tables[0].Rows[i]["HWhID"].ToString());
                    tabDetailModel.HGroupID = ClsPub.isLong(ds.Tables[0].Rows[i]["HGroupID"].ToString());
                    tabDetailModel.HQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HQty"].ToString());
                    tabDetailModel.HBarCode = ds.Tables[0].Rows[i]["HBarCode"].ToString();
                    tabDetailModel.HAddr = ds.Tables[0].Rows[i]["HAddr"].ToString();
                    tabDetailModel.HMaker = ds.Tables[0].Rows[i]["HMaker"].ToString(); 
                    // HMakeDate goes through ClsPub.isDate, while the text fields such as HBarCode
                    // and HMaker are taken untrimmed.
                    tabDetailModel.HMakeDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HMakeDate"].ToString());
                    tabDetailModel.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    tabDetailModel.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    tabDetailModel.HSourceBillType = ds.Tables[0].Rows[i]["HSourceBillType"].ToString();
                    tabDetailModel.HSourceBillNo = ds.Tables[0].Rows[i]["HSourceBillNo"].ToString();
                    tabDetailModel.HSourceItemID =  ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceItemID"].ToString());
                    DetailSubColl.Add(tabDetailModel);
                }
                sReturn = "显示单据成功！";
                // Unlike ShowBill, there is no not-found check; a missing key simply leaves
                // DetailSubColl empty.
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }

    }
}
