/*
 * Maps SysItemDetial to the SysItemDetial table for Entity Framework: ItemDeitalID is the key,
 * ItemID and the name are required, and items form a tree through their own child collection, with
 * no nesting limit set here.
 */
using zendelia.Data.Entities;
using System.Data.Entity.ModelConfiguration;

namespace zendelia.Data.Mapping
{
    public class SysItemDetialMap : EntityTypeConfiguration<SysItemDetial>
    {
        public SysItemDetialMap()
        {
            this.HasKey(t => t.ItemDeitalID);

            this.Property(t => t.ItemDeitalID)
                .IsRequired()
                .HasMaxLength(36);

            this.Property(t => t.ItemID)
                .IsRequired()
                .HasMaxLength(36);

            // Left optional so that a root item can store null; the 36-character limit matches the
            // key it points at.
            this.Property(t => t.ItemDeitalPID)
                .HasMaxLength(36);

            // The model limits names to 100 characters and requires a value.
            this.Property(t => t.itemDetialName)
                .IsRequired()
                .HasMaxLength(100);

            // Table & Column Mappings
            this.ToTable("SysItemDetial");

            // Relationships
            // Children point at their parent through ItemDeitalPID; a root has none.
            this.HasMany(t => t.SysItemDetial1)
                .WithOptional()
                .HasForeignKey(d => d.ItemDeitalPID);
        }
    }
}
