using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_CarryType_Model  送货方式
    /// </summary>
    public class ClsGy_CarryType_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
