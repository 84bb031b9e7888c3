/*
 * Maps SysUserInfo to the SysUserInfo table for Entity Framework, keyed by UserID.
 */
using zendelia.Data.Entities;
using System.Data.Entity.ModelConfiguration;

namespace zendelia.Data.Mapping
{
    public class SysUserInfoMap : EntityTypeConfiguration<SysUserInfo>
    {
        public SysUserInfoMap()
        {
            this.HasKey(t => t.UserID);

            // 36 characters hold the Guid string that SysUserMembershipProvider.CreateUser stores
            // as the key.
            this.Property(t => t.UserID)
                .IsRequired()
                .HasMaxLength(36);

            this.Property(t => t.UserName)
                .IsRequired()
                .HasMaxLength(50);

            // Table & Column Mappings
            this.ToTable("SysUserInfo");
        }
    }
}
