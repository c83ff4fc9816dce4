using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ProdType_Model  生产类型设置
    /// </summary>
    public class ClsGy_ProdType_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
