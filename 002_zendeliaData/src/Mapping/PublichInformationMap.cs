/*
 * Configures Entity Framework's mapping of PublichInformation to the "PublichInformation" table: a
 * required key of at most 36 characters, a required title and three relationships. Every review
 * must reference an item through InformationID, while the user and category links are optional
 * foreign keys.
 */
using zendelia.Data.Entities;
using System.Data.Entity.ModelConfiguration;

namespace zendelia.Data.Mapping
{
    public class PublichInformationMap : EntityTypeConfiguration<PublichInformation>
    {
        public PublichInformationMap()
        {
            this.HasKey(t => t.InformationID);

            this.Property(t => t.InformationID)
                .IsRequired()
                .HasMaxLength(36);

            // A null or empty title, or one longer than 100 characters, fails Entity Framework
            // validation when the context saves.
            this.Property(t => t.Title)
                .IsRequired()
                .HasMaxLength(100);

            // Table & Column Mappings
            this.ToTable("PublichInformation");

            // Relationships
            this.HasMany(t => t.InformationReviews)
                .WithRequired()
                .HasForeignKey(d => d.InformationID);

            // The publisher: the user whose PublichInformations collection lists the item.
            this.HasOptional(t => t.SysUserInfo)
                .WithMany(t => t.PublichInformations)
                .HasForeignKey(d => d.PublishID);

            // The product category the item is published under.
            this.HasOptional(t => t.SysItemDetial)
                .WithMany()
                .HasForeignKey(d => d.ItemDeitalID);
        }
    }
}
