using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Model_Model  规格型号设置
    /// </summary>
    public class ClsGy_Model_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
