/*
 * Models one user account for Entity Framework and for MVC registration and edit forms. Attributes
 * drive both validation and labels. ConfirmPassword exists only for the form and is checked
 * against UserPwd. The constructor starts both owned collections empty, so a new user can take
 * announcements and published records before saving. The virtual navigations reach the user's
 * announcements, published information and profile.
 */
namespace zendelia.Data.Entities{
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
 	using System;
 	using System.Collections.Generic;
 	using System.Web.Mvc;
	/// <summary>
	///A SysUserInfo object relates to a database table
	/// </summary>
	public class SysUserInfo
	{  
		/// <summary>
		///Constructor
		/// </summary>	
		public SysUserInfo()
		{
                //AnnouncementInfo
                this.AnnouncementInfoes = new List<AnnouncementInfo>(); 
                //PublichInformation
                this.PublichInformations = new List<PublichInformation>(); 
        
        }
	
        #region Model
		public string UserID
        {
            get; set;        
        }
        /// <summary>
        /// 登录名称
        /// </summary>	
		[Required]        
		[Display(Name="用户名：")]
		public string UserName
        {
            get; set;        
        }
        /// <summary>
        /// 登录密码
        /// </summary>	
		[Required] 
		[DataType(DataType.Password)]       
		[Display(Name="密码：")]
		public string UserPwd
        {
            // DataType.Password only changes how editors render the field, and the property holds
            // the string exactly as it was bound.
            get; set;        
        }
        
        
		[Display(Name="再次确认密码：")] 
		[System.Web.Mvc.Compare("UserPwd", ErrorMessage = "两次输入密码不一致.")]
		[DataType(DataType.Password)]
		[NotMapped]        
		public string ConfirmPassword
        {
            // NotMapped keeps this property out of the database. The MVC Compare attribute fails
            // validation unless this value equals UserPwd; for example, "abc1" against "abc2"
            // produces the mismatch message.
            get; set;        
        }
        /// <summary>
        /// 昵称
        /// </summary>	
		[Required]
		[Display(Name="昵称：")]        
		public string NickName
        {
            get; set;        
        }
        /// <summary>
        /// 电子邮件
        /// </summary>	
		[Required]                
		[Display(Name="邮箱：")] 
		[DataType(DataType.EmailAddress)]      
		public string Email
        {
            // DataType.EmailAddress affects rendering only. Unlike EmailAddressAttribute it does
            // not check the address format, so Required is the only check applied here.
            get; set;        
        }
        /// <summary>
        /// 电话
        /// </summary>	
		[DataType(DataType.PhoneNumber)] 
   		[Display(Name="联系电话：")]        
		public string Tel
        {
            get; set;        
        }
        /// <summary>
        /// qq
        /// </summary>	
		[Display(Name="QQ/MSN：")]        
		public string IM
        {
            get; set;        
        }
        /// <summary>
        /// 注册日期
        /// </summary>	
		[Display(Name="注册日期：")]        
		public Nullable<System.DateTime> RegistrDate
        {
            get; set;        
        }
		[Display(Name="最后一次登录IP：")]        
		public string LastLoginIp
        {
            get; set;        
        }
		[Display(Name="最后一次登录日期：")]        
		public string LastLoginDate
        {
            // Unlike RegistrDate, this is held as a string, so no date parsing or date validation
            // applies to it.
            get; set;        
        }
		[Display(Name="登录次数：")]        
		public Nullable<int> LoginNumber
        {
            get; set;        
        }
        /// <summary>
        /// 验证码
        /// </summary>	
       	public string VerificationCode
        {
            get; set;        
        }
        /// <summary>
        /// 状态  0：正常   1：已冻结
        /// </summary>	
       	public Nullable<int> UserStatus
        {
            // Because this is nullable, a user can also have no status at all, which is a third
            // case besides the listed codes.
            get; set;        
        }
        /// <summary>
        /// 用户类别（个人，普通商家，推广商家）
        /// </summary>	
        [Display(Name="用户类别：")]        
		public string UserType
        {
            get; set;        
        }

        #endregion
        #region Extend Property
        
		 /// <summary>
        /// 关系导航
        /// </summary>
		public virtual ICollection<AnnouncementInfo> AnnouncementInfoes { get; set; }
 		
		 /// <summary>
        /// 关系导航
        /// </summary>
		public virtual ICollection<PublichInformation> PublichInformations { get; set; }
		/// <summary>
		/// This is a single reference, unlike the two collections above, and it is virtual so it
		/// can be lazy-loaded.
		/// </summary>
		public virtual SysUserProfile SysUserProfile { get; set; }

        #endregion
	}
}
