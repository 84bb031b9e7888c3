namespace zendelia.Data.Entities{
	using System.ComponentModel.DataAnnotations;
 	using System;
 	using System.Collections.Generic;
	/// <summary>
	///A SysItemDetial object relates to a database table: one item of a data dictionary
	/// </summary>
	public class SysItemDetial
	{
		/// <summary>
		///Constructor
		/// </summary>
		public SysItemDetial()
		{
                this.AnnouncementInfoes = new List<AnnouncementInfo>();
                this.SysItemDetial1 = new List<SysItemDetial>();
        }

        #region Model
		public string ItemDeitalID
        {
            get; set;
        }
		/// <summary>
		/// Parent item; null at a root.
		/// </summary>
		public string ItemDeitalPID
        {
            get; set;
        }
		/// <summary>
		/// The dictionary (SysItemInfo) the item belongs to.
		/// </summary>
		public string ItemID
        {
            get; set;
        }
		[Required]
		[Display(Name="类别名称：")]
		public string itemDetialName
        {
            get; set;
        }
		[Display(Name="排序：")]
		public Nullable<int> OrderID
        {
            get; set;
        }
		public Nullable<System.DateTime> CreateDate
        {
            get; set;
        }
        #endregion
        #region Extend Property
		public virtual ICollection<AnnouncementInfo> AnnouncementInfoes { get; set; }
		/// <summary>
		/// Child items.
		/// </summary>
		public virtual ICollection<SysItemDetial> SysItemDetial1 { get; set; }
        #endregion
	}
}
