using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_SellType_Model  营销类型设置
    /// </summary>
    public class ClsGy_SellType_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
