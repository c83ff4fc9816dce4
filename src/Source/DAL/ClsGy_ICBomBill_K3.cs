/*
 * Reads and writes production BOM records in a second database reached through oK3Cn, using its
 * ICBom header and ICBomChild row tables. Their F-prefixed columns are mapped onto H-prefixed
 * models. It checks bill numbers for duplicates, deletes a header with its rows in one
 * transaction, and loads one BOM into omodel and DetailColl. AddBomBill reserves a new FInterID
 * and bill number through oK3Cn. It then passes them, with the local bill key and the user key, to
 * local stored procedures run on oCn inside a transaction. CheckBomMater and Fun_CheckMakerIsSame
 * ask local stored procedures and use only the first cell of the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLHelper;
using System.Data;
using Pub_Class;
using Model;
using DBUtility;

namespace DAL
{
    public class ClsGy_ICBomBill_K3 : ClsXt_BaseBill
    {
        public ClsGy_ICBomBillMain_K3 omodel = new ClsGy_ICBomBillMain_K3();
        public List<ClsGy_ICBomBillSub_K3> DetailColl = new List<ClsGy_ICBomBillSub_K3>();
        public ClsGy_ICBomBill_K3()
            : base()
        {
            this.MvarItemKeySub = "ICBomChild";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";

            MvarItemKey = "ICBom";
            MvarReportTitle = "生产BOM";
            // BillType filters FTranType in IsExistBillNo and is passed to HX_GetICBillNo in
            // AddBomBill.
            BillType = "50";
        }


        ~ClsGy_ICBomBill_K3()
        {
            this.DetailColl = null;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; for example
        /// O'Neil becomes O''Neil. A null value becomes an empty string.
        /// </summary>
        private static string EscapeSqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Returns true when another ICBom row of this BillType already uses sBillNo.
        /// </summary>
        public bool IsExistBillNo(ref string sReturn, string sBillNo, ClsPub.Enum_BillStatus oBillStatus, Int64 lngBillKey)
        {
            try
            {
                string SQLText = "";
                // In Add mode any match counts. For any other status, the row with lngBillKey is
                // excluded, so saving a bill with its own number is not reported as a duplicate.
                if (oBillStatus == ClsPub.Enum_BillStatus.Add)
                {
                    SQLText = "Select FInterID from ICBom where FTranType='" + this.BillType + "' and FBomNumber ='" + EscapeSqlText(sBillNo) + "'";
                }
                else
                {
                    SQLText = "Select FInterID from ICBom where FTranType='" + this.BillType + "' and FBomNumber ='" + EscapeSqlText(sBillNo) + "' and FInterID<>" + lngBillKey.ToString();
                }
                DataSet oDs = oK3Cn.RunProcReturn(SQLText, "ICBom");
                if (oDs.Tables[0].Rows.Count != 0)
                {
                    sReturn = "单号重复";
                    return true;
                }
                sReturn = "单号未重复";
                return false;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Neither delete helper opens a transaction itself. DeleteBill wraps them in one.
        /// </summary>
        public void DeleteBillSub(long lngBillKey)
        {
            oK3Cn.RunProc("Delete From ICBomChild where FInterID=" + lngBillKey.ToString());
        }

        public void DeleteBillMain(long lngBillKey)
        {
            oK3Cn.RunProc("Delete From ICBom where FInterID=" + lngBillKey.ToString());
        }

        public bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            DataSet oDs = new DataSet();
            try
            {
                oK3Cn.BeginTran();
                // The child rows are deleted before the header, and both run in one oK3Cn
                // transaction. If either fails, the rollback restores both tables.
                this.DeleteBillSub(lngBillKey);
                this.DeleteBillMain(lngBillKey);
                sReturn = "删除单据成功！";
                oK3Cn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oK3Cn.RollBack();
                return false;
            }
        }

        /// <summary>
        /// Uses the same contract as the base ShowBill: false with a message when no header exists,
        /// true after loading, and an exception is rethrown with its text in sReturn.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDs = oK3Cn.RunProcReturn("Select * from ICBom Where FInterID=" + lngBillKey.ToString(), "ICBom");
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                this.omodel.HInterID = ClsPub.isLong(oDs.Tables[0].Rows[0]["FInterID"]);
                this.omodel.HBillNo = oDs.Tables[0].Rows[0]["FBOMNumber"].ToString().Trim();
                // Convert.ToDateTime parses the text of FCheckDate. If the text is empty or cannot
                // be parsed, it throws, which goes to the catch and is rethrown. FCheckDate also
                // supplies HMakeDate below.
                this.omodel.HDate = Convert.ToDateTime(oDs.Tables[0].Rows[0]["FCheckDate"].ToString().Trim());
                this.omodel.HRemark = oDs.Tables[0].Rows[0]["FNote"].ToString().Trim();
                this.omodel.HParentID = ClsPub.isLong(oDs.Tables[0].Rows[0]["FParentID"]);
                this.omodel.HVersion = oDs.Tables[0].Rows[0]["FVersion"].ToString();
                this.omodel.HStatus = oDs.Tables[0].Rows[0]["FStatus"].ToString();
                this.omodel.HMaterID = ClsPub.isLong(oDs.Tables[0].Rows[0]["FItemID"]);
                this.omodel.HUnitID = ClsPub.isLong(oDs.Tables[0].Rows[0]["FUnitID"]);
                this.omodel.HQty = ClsPub.isDoule(oDs.Tables[0].Rows[0]["FAuxQty"]);
                this.omodel.HProdRate = ClsPub.isSingle(oDs.Tables[0].Rows[0]["FYield"]);
                this.omodel.HJump = oDs.Tables[0].Rows[0]["FBOMSkip"].ToString();
                // The maker, updater and checker fields receive the raw ID column text, not names.
                this.omodel.HMaker = oDs.Tables[0].Rows[0]["FCheckID"].ToString().Trim();
                this.omodel.HMakeDate = oDs.Tables[0].Rows[0]["FCheckDate"].ToString().Trim();
                this.omodel.HUpDater = oDs.Tables[0].Rows[0]["FOperatorID"].ToString().Trim();
                this.omodel.HUpDateDate = oDs.Tables[0].Rows[0]["FEntertime"].ToString().Trim();
                this.omodel.HChecker = oDs.Tables[0].Rows[0]["FCheckerID"].ToString().Trim();
                this.omodel.HCheckDate = oDs.Tables[0].Rows[0]["FAudDate"].ToString().Trim();

                //显示子表
                DataSet oDsS = oK3Cn.RunProcReturn("Select * from ICBomChild Where FInterID=" + lngBillKey.ToString(), "ICBomChild");
                DetailColl.Clear();
                for (int j = 0; j < oDsS.Tables[0].Rows.Count; j++)
                {
                    ClsGy_ICBomBillSub_K3 omodelS = new ClsGy_ICBomBillSub_K3();

                    // Each child value is turned into a string before conversion, so a DBNull
                    // reaches the converter as an empty string.
                    omodelS.HInterID = ClsPub.isLong(oDsS.Tables[0].Rows[j]["FInterID"].ToString());
                    omodelS.HEntryID = ClsPub.isLong(oDsS.Tables[0].Rows[j]["FEntryID"].ToString());
                    omodelS.HWhID = ClsPub.isLong(oDsS.Tables[0].Rows[j]["FStockID"].ToString());
                    omodelS.HSPID = ClsPub.isLong(oDsS.Tables[0].Rows[j]["FSPID"].ToString());
                    omodelS.HWasteRate = ClsPub.isSingle(oDsS.Tables[0].Rows[j]["FScrap"].ToString());
                    omodelS.HMaterID = ClsPub.isLong(oDsS.Tables[0].Rows[j]["FItemID"].ToString());
                    omodelS.HUnitID = ClsPub.isLong(oDsS.Tables[0].Rows[j]["FUnitID"].ToString());
                    // HRelQty takes FAuxQty as a single, while HQty takes FQty as a double.
                    omodelS.HRelQty = ClsPub.isSingle(oDsS.Tables[0].Rows[j]["FAuxQty"].ToString());
                    omodelS.HQty = ClsPub.isDoule(oDsS.Tables[0].Rows[j]["FQty"].ToString());
                    omodelS.HProcID = ClsPub.isLong(oDsS.Tables[0].Rows[j]["FOperID"].ToString());
                    omodelS.HChildType = ClsPub.isStrNull(oDsS.Tables[0].Rows[j]["FMaterielType"]);                    omodelS.HRemark = oDsS.Tables[0].Rows[j]["FNote"].ToString().Trim();
                    omodelS.HRemark2 = oDsS.Tables[0].Rows[j]["FNote1"].ToString().Trim();
                    omodelS.HRemark3 = oDsS.Tables[0].Rows[j]["FNote2"].ToString().Trim();
                    omodelS.HRemark4 = oDsS.Tables[0].Rows[j]["FNote3"].ToString().Trim();                    this.DetailColl.Add(omodelS);
                }

                sReturn = "显示单据成功！";
                return true;
            
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// Looks up the first icbom row for the material whose FUseStatus is 1072. When none exists
        /// it returns false and leaves both ref parameters unchanged. This lookup runs through the
        /// oCnK3 field, not oK3Cn.
        /// </summary>
        public bool Get_BOMIDByMaterID(Int64 HMaterID, ref Int64 HBOMID, ref string HBOMNumber)
        {
            try
            {
                DataSet oDs = oCnK3.RunProcReturn("Select FInterID,FBOMNumber from icbom Where FItemID=" + HMaterID.ToString() + " and FUseStatus=1072", "icbom");
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                HBOMID = ClsPub.isLong(oDs.Tables[0].Rows[0]["FInterID"]);
                HBOMNumber = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["FBOMNumber"]);
                return true;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 检查金蝶BOM是否少系统BOM物料
        /// </summary>
        /// <param name="HInterID"></param>
        /// <param name="sReturn"></param>
        /// <returns>true:不缺 false:缺少</returns>
        public bool CheckBomMater(Int64 HInterID, ref string sReturn)
        {
            try
            {
                // The procedure returns text, and an empty first cell or no rows at all means the
                // check passed.
                DataSet oDs = oCn.RunProcReturn("exec h_p_Sc_ICBomBill_Tmp_MaterCheck " + HInterID.ToString(), "xt_xtgnb");

                if (oDs.Tables[0].Rows.Count == 0)
                {
                    return true;
                }

                sReturn = ClsPub.isStrNull(oDs.Tables[0].Rows[0][0]);
                if (sReturn == "")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Returns false with a message before reserving anything if the current user has no key in
        /// the second database. It returns true with an empty sReturn on success, and rethrows
        /// after a rollback on failure.
        /// </summary>
        public bool AddBomBill(Int64 HInterID, ref string sReturn)
        {
            DataSet oDs;
            Int64 lngNewBillInterID = 0;
            string HNewBillNo = "";
            Int64 HBomKey = ClsPub.GetUser_K3(ClsPub.CurUserName);
            if (HBomKey == 0)
            {
                sReturn = "当前用户无效，金蝶中未添加";
                return false;
            }
            // GetICMaxNum hands back a number, and 10000000 is added to it; for example, 123
            // becomes 10000123. This step and the bill number request below run on oK3Cn outside
            // the transaction, so a later rollback does not undo them.
            oDs = oK3Cn.RunProcReturn("declare @InterID int set @InterID=0 exec GetICMaxNum 'ICBom', @InterID output, 1, 16394 select ltrim(@InterID)", "GetICMaxNum");
            lngNewBillInterID = ClsPub.isLong(oDs.Tables[0].Rows[0][0]) + 10000000;

            oDs = oK3Cn.RunProcReturn("exec HX_GetICBillNo 1," + BillType, "t_billcodeby");
            HNewBillNo = ClsPub.isStrNull(oDs.Tables[0].Rows[0][0]);
            // HCheckKey comes from the same call with the same user name as HBomKey.
            Int64 HCheckKey = ClsPub.GetUser_K3(ClsPub.CurUserName);

            try
            {
                // The transaction covers only the two local procedure calls that follow.
                this.oCn.BeginTran();

                //插入单据
                oDs = oCn.RunProcReturn("exec h_p_Sc_ICBomBill_Add " + HInterID.ToString() + "," + lngNewBillInterID.ToString() + ",'" + HNewBillNo + "'," + HBomKey.ToString(), "xt_xtgnb");
                oCn.RunProc("EXEC h_p_K3_Gy_ICBomCheckAndUsed " + lngNewBillInterID.ToString() + "," + HCheckKey + "");

                this.oCn.Commit();

                sReturn = "";
                return true;

            }
            catch (Exception ex)
            {
                // Rolls back before rethrowing, so neither local procedure's work is kept.
                this.oCn.RollBack();
                sReturn = ex.Message;
                throw ex;
            }


        }

        /// <summary>
        /// 判断是否是一个制单人创建的BOM
        /// </summary>
        /// <returns></returns>
        public bool Fun_CheckMakerIsSame(Int64 iBomInterID)
        {
            try
            {
                DataSet oDs;
                Int64 lngMakerInterID = ClsPub.GetUser_K3(ClsPub.CurUserName);
                if (lngMakerInterID == 0)
                {
                    return false;
                }

                //检查权限
                oDs = oCn.RunProcReturn("exec h_p_Sc_CheckMakerIsSame " + iBomInterID.ToString() + "," + lngMakerInterID.ToString(), "h_p_Sc_CheckMakerIsSame");
                if (oDs == null || oDs.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    if (ClsPub.isLong(oDs.Tables[0].Rows[0][0]) == 1)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
        }   




    }


}
