/*
 * Describes one announcement row for Entity Framework and for MVC form binding. The scalar
 * properties hold the stored values along with their validation and label attributes. The two
 * virtual references let a loaded announcement reach its category detail and the user who created
 * it.
 */
namespace zendelia.Data.Entities{
	using System.ComponentModel.DataAnnotations;
 	using System;
 	using System.Web.Mvc;
	/// <summary>
	///A AnnouncementInfo object relates to a database table
	/// </summary>
	public class AnnouncementInfo
	{  
        #region Model
		public string AnnouncementID
        {
            get; set;        
        }
        /// <summary>
        /// 公告类型
        /// </summary>	
		[Display(Name="所属类别：")]
		[Required]         
		public string ItemID
        {
            get; set;        
        }
		[Required]
		[Display(Name="公告内容：")]         
		public string AnnouncementContent
        {
            get; set;        
        }
		[Display(Name="创建人：")]        
		public string CreatePersonID
        {
            get; set;        
        }
		/// <summary>
		/// This is a non-nullable DateTime, so an announcement built without setting it carries
		/// DateTime.MinValue rather than null.
		/// </summary>
		[Display(Name="创建日期：")] 
        public System.DateTime CreateDate
        {
            get; set;        
        }
        #endregion
        #region Extend Property
        
		 
		public virtual SysItemDetial SysItemDetial { get; set; }
			public virtual SysUserInfo SysUserInfo { get; set; }

        #endregion
	}
}
