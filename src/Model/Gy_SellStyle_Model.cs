using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_SellStyle_Model  销售方式设置
    /// </summary>
    public class ClsGy_SellStyle_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
