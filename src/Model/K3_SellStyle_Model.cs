using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsK3_SellStyle_Model  K3销售方式
    /// </summary>
    public class ClsK3_SellStyle_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
