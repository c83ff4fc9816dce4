using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ComKind_Model  公司性质设置
    /// </summary>
    public class ClsGy_ComKind_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
