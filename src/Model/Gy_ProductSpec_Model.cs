using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ProductSpec_Model  产品特性设置
    /// </summary>
    public class ClsGy_ProductSpec_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
