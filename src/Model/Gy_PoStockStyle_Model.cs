using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_PoStockStyle_Model  采购方式设置
    /// </summary>
    public class ClsGy_PoStockStyle_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
