/*
 * Maps sysdiagram to the plural sysdiagrams table, keyed by diagram_id; name uses default
 * conventions.
 */
using zendelia.Data.Entities;
using System.Data.Entity.ModelConfiguration;

namespace zendelia.Data.Mapping
{
    public class sysdiagramMap : EntityTypeConfiguration<sysdiagram>
    {
        public sysdiagramMap()
        {
            this.HasKey(t => t.diagram_id);

            // Table & Column Mappings
            this.ToTable("sysdiagrams");
        }
    }
}
