namespace zendelia.Data
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using zendelia.Data.Entities;
    using zendelia.Data.Mapping;
    /// <summary>
    /// Entity Framework context for the site's tables. Every mapped entity needs both a DbSet here
    /// and its map registered in OnModelCreating.
    /// </summary>
    public class KXCXWDBContext : DbContext
    {
        static KXCXWDBContext()
        {
            // A null initializer stops Entity Framework from creating or checking the database, so
            // the existing schema must already match the mapping classes.
            Database.SetInitializer<KXCXWDBContext>(null);
        }

        #region DbSet
        
            /// <summary>
            ///a DbSet for entity AnnouncementInfo to Table 
            /// </summary>
		    public DbSet<AnnouncementInfo> AnnouncementInfoes { get; set; }
            /// <summary>
            ///a DbSet for entity InformationReview to Table 
            /// </summary>
		    public DbSet<InformationReview> InformationReviews { get; set; }
            /// <summary>
            ///a DbSet for entity PublichInformation to Table 
            /// </summary>
		    public DbSet<PublichInformation> PublichInformations { get; set; }
            /// <summary>
            ///a DbSet for entity sysdiagram to Table 
            /// </summary>
		    public DbSet<sysdiagram> sysdiagrams { get; set; }
            /// <summary>
            ///a DbSet for entity SysItemDetial to Table 
            /// </summary>
		    public DbSet<SysItemDetial> SysItemDetials { get; set; }
            /// <summary>
            ///a DbSet for entity SysItemInfo to Table 
            /// </summary>
		    public DbSet<SysItemInfo> SysItemInfoes { get; set; }
            /// <summary>
            ///a DbSet for entity SysUserInfo to Table 
            /// </summary>
		    public DbSet<SysUserInfo> SysUserInfoes { get; set; }
            /// <summary>
            ///a DbSet for entity SysUserProfile to Table 
            /// </summary>
		    public DbSet<SysUserProfile> SysUserProfiles { get; set; }

        #endregion

        #region Constructed Method

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
		    // Table and column mapping lives in these configuration classes. Leaving one out falls
		    // back to conventions for that entity.
		    modelBuilder.Configurations.Add(new AnnouncementInfoMap());
		    modelBuilder.Configurations.Add(new InformationReviewMap());
		    modelBuilder.Configurations.Add(new PublichInformationMap());
		    modelBuilder.Configurations.Add(new sysdiagramMap());
		    modelBuilder.Configurations.Add(new SysItemDetialMap());
		    modelBuilder.Configurations.Add(new SysItemInfoMap());
		    modelBuilder.Configurations.Add(new SysUserInfoMap());
		    modelBuilder.Configurations.Add(new SysUserProfileMap());
		}
		
		#endregion
    }
}
