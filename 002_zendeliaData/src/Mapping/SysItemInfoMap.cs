/*
 * Maps SysItemInfo to the SysItemInfo table for Entity Framework, keyed by ItemID.
 */
using zendelia.Data.Entities;
using System.Data.Entity.ModelConfiguration;

namespace zendelia.Data.Mapping
{
    public class SysItemInfoMap : EntityTypeConfiguration<SysItemInfo>
    {
        public SysItemInfoMap()
        {
            this.HasKey(t => t.ItemID);

            this.Property(t => t.ItemID)
                .IsRequired()
                .HasMaxLength(36);

            // Dictionary names are required and limited to 50 characters, half the limit that
            // SysItemDetialMap gives its item names.
            this.Property(t => t.ItemName)
                .IsRequired()
                .HasMaxLength(50);

            // Table & Column Mappings
            this.ToTable("SysItemInfo");
        }
    }
}
