/*
 * Saves a new product record across three tables in one transaction. A Product_Base row is
 * inserted first, and its identity value becomes the product_id of one Product_gyjd row and one
 * Product_material row. The class reads the three model objects it exposes and writes the
 * generated key back into omodel1.HInterID.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using System.Data.SqlClient;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class ClsProduct_Add:ClsXt_BaseBill
    {

       #region "变量定义"
    

        public Model.ClsProduct_Base omodel1 = new Model.ClsProduct_Base(); 
        public Model.ClsProduct_gyjd omodel2 = new Model.ClsProduct_gyjd(); 
        public Model.ClsProduct_material omodel3 = new Model.ClsProduct_material(); 
        /// <summary>
        /// A connection object owned by this instance. BeginTran, RunProc and Commit in this class
        /// all go through it.
        /// </summary>
        public SQLHelper.ClsCNK3 oCn = new SQLHelper.ClsCNK3();

        #endregion



        //constructor
        public ClsProduct_Add(){

            MvarItemKeySub="Product_Base";
             MvarItemKeySub2="";
             MvarItemKeySub3="";
             MvarItemKeySub4="";
             MvarItemKey="Product_Base";
             MvarReportTitle="费用单明细记录";
             BillType="18020";
        }
        //destructor
        ~ClsProduct_Add()
        {

        }


        #region "自定义函数"

        /// <summary>
        /// Doubles single quotes, so O'Brien becomes O''Brien and stays inside its quoted literal.
        /// A null value stays null.
        /// </summary>
        private static string SqlStr(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public override bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                sReturn = "删除单据成功！";
                oCn.Commit();              
                return true;
            }
            catch (Exception error)
            {
                sReturn = error.Message;
                oCn.RollBack();
                throw error;
            }

        }
        public override bool AddBill(ref string sReturn)
        {
            
            
            try
            {
                DataSet orstemp = new DataSet();
                oCn.BeginTran();
                oCn.RunProc("Insert Into Product_Base (kname,pname,ptuhao,jixing,pcolour,qita)  values('" + SqlStr(omodel1.kname) + "','" + SqlStr(omodel1.pname) + "','" + SqlStr(omodel1.ptuhao) + "','" + SqlStr(omodel1.jixing) + "','" + SqlStr(omodel1.pcolour) + "','" + SqlStr(omodel1.qita) + "') ");
                // @@IDENTITY gives the last identity value created on this session, here the
                // Product_Base row just inserted. Reading it on the same connection inside the
                // transaction ties the key to that row.
                orstemp = oCn.RunProcReturn("select @@IDENTITY", "Product_Base");
               // If no identity row comes back, the method returns false before any child row is
               // written.
               if(orstemp == null || orstemp.Tables[0].Rows.Count==0){return false;}
                omodel1.HInterID = ClsPub.isLong(orstemp.Tables[0].Rows[0][0]);
                
                
                // Both child inserts use the new Product_Base key as product_id. This is why they
                // must run after the identity read.
                oCn.RunProc("Insert Into Product_gyjd (product_id,strg1,strg2,strg3,strg4,strg5,strg6,strg7,strg8,strg9,strg10,strg11,strg12,strg13,strg14)  values(" + omodel1.HInterID.ToString() + ",'" + SqlStr(omodel2.strg1) + "','" + SqlStr(omodel2.strg2) + "','" + SqlStr(omodel2.strg3) + "','" + SqlStr(omodel2.strg4) + "','" + SqlStr(omodel2.strg5) + "','" + SqlStr(omodel2.strg6) + "','" + SqlStr(omodel2.strg7) + "','" + SqlStr(omodel2.strg8) + "','" + SqlStr(omodel2.strg9) + "','" + SqlStr(omodel2.strg10) + "','" + SqlStr(omodel2.strg11) + "','" + SqlStr(omodel2.strg12) + "','" + SqlStr(omodel2.strg13) + "','" + SqlStr(omodel2.strg14) + "') ");
                
                oCn.RunProc("Insert Into Product_material (product_id,strm1,strm2,strm3,strm4,strm5,strm6,strm7,strm8,strm9,strm10,strm11,strm12,strm13,strm14,strm15,strm16)  values(" + omodel1.HInterID.ToString() + ",'" + SqlStr(omodel3.strm1) + "','" + SqlStr(omodel3.strm2) + "','" + SqlStr(omodel3.strm3) + "','" + SqlStr(omodel3.strm4) + "','" + SqlStr(omodel3.strm5) + "','" + SqlStr(omodel3.strm6) + "','" + SqlStr(omodel3.strm7) + "','" + SqlStr(omodel3.strm8) + "','" + SqlStr(omodel3.strm9) + "','" + SqlStr(omodel3.strm10) + "','" + SqlStr(omodel3.strm11) + "','" + SqlStr(omodel3.strm12) + "','" + SqlStr(omodel3.strm13) + "','" + SqlStr(omodel3.strm14) + "','" + SqlStr(omodel3.strm15) + "','" + SqlStr(omodel3.strm16) + "') ");
     
                sReturn = "新增单据成功！";

                // Nothing becomes permanent until this commit. An exception in any of the three
                // inserts rolls back all of them.
                oCn.Commit();               
                return true;
            }
            catch (Exception error)
            {
                sReturn = error.Message;
                oCn.RollBack();
                throw error;
            }
        }

        #endregion
    }

   
}
