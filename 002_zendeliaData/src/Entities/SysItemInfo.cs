namespace zendelia.Data.Entities{
	using System.ComponentModel.DataAnnotations;
	/// <summary>
	///A SysItemInfo object relates to a database table: one data dictionary
	/// </summary>
	public class SysItemInfo
	{
        #region Model
		/// <summary>
		/// Key of the dictionary; DictController fills it in before saving.
		/// </summary>
		public string ItemID
        {
            get; set;
        }
		[Required]
		[Display(Name="字典名称：")]
		public string ItemName
        {
            get; set;
        }
        #endregion
	}
}
