using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Logo_Model  品牌
    /// </summary>
    public class ClsGy_Logo_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
