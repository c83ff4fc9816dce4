/*
 * Record type for the table read by ClsGy_WorkProce_View, adding HMakeTime as text.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_WorkProce_Model  加工程序设置
    /// </summary>

    public class ClsGy_WorkProce_Model : ClsGy_Base_Model
    {
	   public ClsGy_WorkProce_Model()
		{
			}

		#region Model

		public string HMakeTime { get; set; }

		#endregion Model

	}
}
