using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_InfoType_Model  情报类型
    /// </summary>
    public class ClsGy_InfoType_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
