using System;
using System.Data;
using Model;
using SQLHelper;
using Pub_Class;
using System.Windows.Forms;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// 类 ClsSc_PPBom_K3 单据业务实体对象。
    /// </summary>
    public class ClsSc_PPBom_K3 : ClsXt_BaseBill
    {
        /// <summary>
        /// Header fields for the last bill loaded by ShowBill.
        /// </summary>
        public ClsSc_PPBomMain_K3 omodel = new ClsSc_PPBomMain_K3();
        /// <summary>
        /// Cleared and refilled on every successful ShowBill, with one element per PPBomEntry row
        /// in the order the query returns them; the query has no ORDER BY.
        /// </summary>
        public System.Collections.Generic.List<ClsSc_PPBomSub_K3> DetailColl = new System.Collections.Generic.List<ClsSc_PPBomSub_K3>();

        /// <summary>
        /// BillType "88" and MvarItemKey "PPBom" go into the inherited fields; the queries in
        /// ShowBill name the same tables directly.
        /// </summary>
        public ClsSc_PPBom_K3()
        {
            MvarItemKeySub = "PPBomEntry";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "PPBom";
            MvarReportTitle = "生产投料单";
            BillType = "88"; 
        }
        ~ClsSc_PPBom_K3()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Returns true without touching the database; lngBillKey is not read and sReturn is left
        /// unchanged.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            return true;
        }
        
        /// <summary>
        /// Returns true without touching the database; sReturn is left unchanged.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            return true;
        }

        /// <summary>
        /// Runs two separate queries with the same key, the header first and then the entries, with
        /// no transaction around them. If the header is missing it returns false before the entries
        /// are read, leaving both omodel and DetailColl as they were.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ods;
                // A new helper is built on each call, so this read does not share oCn or any
                // transaction the base class may hold.
                ClsCNK3 SqlHelper = new ClsCNK3();
                ods = SqlHelper.RunProcReturn("Select * from PPBom Where FInterID=" + lngBillKey, "PPBom");
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.FICMOInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["FICMOInterID"]);
                // String fields use ToString().Trim(), so a NULL column becomes "".
                omodel.FOrderBillNo = ods.Tables[0].Rows[0]["FOrderBillNo"].ToString().Trim();
                omodel.FBillNo = ods.Tables[0].Rows[0]["FBillNo"].ToString().Trim();
                omodel.FDate = ClsPub.isDate(ods.Tables[0].Rows[0]["FDate"]);
                omodel.FItemID = ClsPub.isLong(ods.Tables[0].Rows[0]["FItemID"]);
                omodel.FWorkShop = ClsPub.isLong(ods.Tables[0].Rows[0]["FWorkShop"]);
                omodel.FUnitID = ClsPub.isLong(ods.Tables[0].Rows[0]["FUnitID"]);
                omodel.FAuxQty = ClsPub.isDoule(ods.Tables[0].Rows[0]["FAuxQty"]);
                omodel.FBillerID = ClsPub.isLong(ods.Tables[0].Rows[0]["FBillerID"]);
                omodel.FCheckerID = ClsPub.isLong(ods.Tables[0].Rows[0]["FCheckerID"]);
                omodel.FCheckDate = ClsPub.isDate(ods.Tables[0].Rows[0]["FCheckDate"]);

                ods = SqlHelper.RunProcReturn("Select * from PPBomEntry Where FInterID=" + lngBillKey, "PPBomEntry");
                // Clearing first keeps repeated calls from stacking lines; a bill with no entry
                // rows ends up with an empty list.
                DetailColl.Clear();
                for (int i = 0; i < ods.Tables[0].Rows.Count; i++)
                {
                    // Each cell is first turned into a string with ToString and then converted;
                    // FInterID and FEntryID are stored into HInterID and HEntryID on the line
                    // object.
                    ClsSc_PPBomSub_K3 ClsSc_PPBomSub_K3 = new ClsSc_PPBomSub_K3();
                    ClsSc_PPBomSub_K3.HInterID = ClsPub.isLong(ods.Tables[0].Rows[i]["FInterID"].ToString());
                    ClsSc_PPBomSub_K3.HEntryID = ClsPub.isLong(ods.Tables[0].Rows[i]["FEntryID"].ToString());
                    ClsSc_PPBomSub_K3.FItemID = ClsPub.isLong(ods.Tables[0].Rows[i]["FItemID"].ToString());//物料ID
                    ClsSc_PPBomSub_K3.FMaterielType = ClsPub.isLong(ods.Tables[0].Rows[i]["FMaterielType"].ToString());//物料类型
                    ClsSc_PPBomSub_K3.FQtyScrap = ClsPub.isDoule(ods.Tables[0].Rows[i]["FQtyScrap"].ToString());
                    ClsSc_PPBomSub_K3.FUnitID = ClsPub.isLong(ods.Tables[0].Rows[i]["FUnitID"].ToString());//单位ID
                    ClsSc_PPBomSub_K3.FBOMInPutAuxQTY = ClsPub.isDoule(ods.Tables[0].Rows[i]["FBOMInPutAuxQTY"].ToString());
                    ClsSc_PPBomSub_K3.FScrap= ClsPub.isDoule(ods.Tables[0].Rows[i]["FScrap"].ToString());
                    ClsSc_PPBomSub_K3.FAuxQtyLoss = ClsPub.isDoule(ods.Tables[0].Rows[i]["FAuxQtyLoss"].ToString());
                    ClsSc_PPBomSub_K3.FAuxQtyPick= ClsPub.isDoule(ods.Tables[0].Rows[i]["FAuxQtyPick"].ToString());
                    ClsSc_PPBomSub_K3.FAuxQtyMust = ClsPub.isDoule(ods.Tables[0].Rows[i]["FAuxQtyMust"].ToString());
                    ClsSc_PPBomSub_K3.FAuxStockQty= ClsPub.isDoule(ods.Tables[0].Rows[i]["FAuxStockQty"].ToString());
                    ClsSc_PPBomSub_K3.FDisCardAuxQty = ClsPub.isDoule(ods.Tables[0].Rows[i]["FDisCardAuxQty"].ToString());
                    ClsSc_PPBomSub_K3.FSendItemDate= ClsPub.isDate(ods.Tables[0].Rows[i]["FSendItemDate"].ToString());
                    ClsSc_PPBomSub_K3.FStockID= ClsPub.isLong(ods.Tables[0].Rows[i]["FStockID"].ToString());
                    ClsSc_PPBomSub_K3.FSPID= ClsPub.isLong(ods.Tables[0].Rows[i]["FSPID"].ToString());
                    ClsSc_PPBomSub_K3.FBatchNo = ods.Tables[0].Rows[i]["FBatchNo"].ToString().Trim();
                    ClsSc_PPBomSub_K3.FBackFlush= ClsPub.isLong(ods.Tables[0].Rows[i]["FBackFlush"].ToString());
                    ClsSc_PPBomSub_K3.FOPerID= ClsPub.isLong(ods.Tables[0].Rows[i]["FOPerID"].ToString());
                    ClsSc_PPBomSub_K3.FMachinePos = ClsPub.isLong(ods.Tables[0].Rows[i]["FMachinePos"].ToString());
                    ClsSc_PPBomSub_K3.FNote = ods.Tables[0].Rows[i]["FNote"].ToString().Trim();
                    ClsSc_PPBomSub_K3.FAuxQtySupply = ClsPub.isDoule(ods.Tables[0].Rows[i]["FAuxQtySupply"].ToString());
                    ClsSc_PPBomSub_K3.FOperSN= ClsPub.isLong(ods.Tables[0].Rows[i]["FOperSN"].ToString());
                    ClsSc_PPBomSub_K3.FBomInterID = ClsPub.isLong(ods.Tables[0].Rows[i]["FBomInterID"].ToString());
                    ClsSc_PPBomSub_K3.FPositionNo = ods.Tables[0].Rows[i]["FPositionNo"].ToString().Trim();
                    ClsSc_PPBomSub_K3.FItemSize = ods.Tables[0].Rows[i]["FItemSize"].ToString().Trim();
                    ClsSc_PPBomSub_K3.FItemSuite = ods.Tables[0].Rows[i]["FItemSuite"].ToString().Trim();
                    DetailColl.Add(ClsSc_PPBomSub_K3);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // Stores the message and rethrows; nothing is rolled back because nothing was
                // written.
                sReturn = e.Message;
                throw e;
            }
        }

    }
}
