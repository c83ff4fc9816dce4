/*
 * Loads one row of hx_changebill, the table behind the net-weight settings, into the public omodel
 * field. It looks rows up only by HItemID: the query returns false when nothing matches, and
 * otherwise GetInfo copies four columns of the first row into a new model. SQLName lists the ID,
 * the HInterID and HMaterID columns and the hpieceqty weight under display aliases, and it does
 * not filter by stop flag.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using Model;
using Pub_Class;
using Pub_Control;
namespace DAL
{
    public class ClsGy_NetWeight_View : DBUtility.ClsGy_Base_View
    {
        private ClsCN oCn = new ClsCN();
        public Model.ClsGy_NetWeight_Model omodel = new Model.ClsGy_NetWeight_Model();
        public ClsGy_NetWeight_View()
        {
            MvarReportTitle = "净重设置";
            MvarItemKey = "hx_changebill";
            // Unlike most lists, this one has no HStopflag condition, so it lists every row
            // ordered by HItemID.
            SQLName = "Select HItemID,HInterID BOM,HMaterID 物料,hpieceqty 净重 from hx_changebill Order by HItemID ";
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {

                // The numeric ID is concatenated into the WHERE clause; the key set in the
                // constructor supplies the table name.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // An empty result returns false and leaves omodel holding its earlier value.
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDs);
            }
            catch (Exception ekk)
            {
                throw ekk;
            }
        }

        public override bool GetInfo(DataSet Ds)
        {
            try
            {

                omodel = new Model.ClsGy_NetWeight_Model();
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HMaterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HMaterID"]);
                // The weight is stored in the hpieceqty column but lands in the model's HQty
                // property, converted through isDoule.
                omodel.HQty = ClsPub.isDoule(Ds.Tables[0].Rows[0]["hpieceqty"]);
                return true;

            }
            catch (Exception ekk)
            {
                throw ekk;
            }
        }
    }
}
