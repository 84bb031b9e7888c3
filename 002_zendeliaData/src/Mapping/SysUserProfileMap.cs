using zendelia.Data.Entities;
using System.Data.Entity.ModelConfiguration;

namespace zendelia.Data.Mapping
{
    public class SysUserProfileMap : EntityTypeConfiguration<SysUserProfile>
    {
        public SysUserProfileMap()
        {
            this.HasKey(t => t.UserID);

            this.Property(t => t.UserID)
                .IsRequired()
                .HasMaxLength(36);

            // Table & Column Mappings
            this.ToTable("SysUserProfile");

            // Relationships
            // A profile shares its key with the user it belongs to.
            this.HasRequired(t => t.SysUserInfo)
                .WithOptional(t => t.SysUserProfile);
        }
    }
}
