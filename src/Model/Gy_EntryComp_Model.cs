using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_EntryComp_Model  分公司设置
    /// </summary>
    public class ClsGy_EntryComp_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
