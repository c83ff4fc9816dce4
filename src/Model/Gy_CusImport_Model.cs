using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_CusImport_Model  客户重要性设置
    /// </summary>
    public class ClsGy_CusImport_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
