namespace zendelia.Data.Entities{
	/// <summary>
	///A SysUserProfile object relates to a database table; it shares its key with SysUserInfo
	/// </summary>
	public class SysUserProfile
	{
		public string UserID
        {
            get; set;
        }
		public virtual SysUserInfo SysUserInfo { get; set; }
	}
}
