/*
 * Maps InformationReview to the InformationReview table for Entity Framework, with ReviewID as
 * key; the 36-character limits fit a Guid string such as one from Guid.NewGuid().ToString(), while
 * NickName and CreateDate keep the default conventions.
 */
using zendelia.Data.Entities;
using System.Data.Entity.ModelConfiguration;

namespace zendelia.Data.Mapping
{
    public class InformationReviewMap : EntityTypeConfiguration<InformationReview>
    {
        public InformationReviewMap()
        {
            this.HasKey(t => t.ReviewID);

            this.Property(t => t.ReviewID)
                .IsRequired()
                .HasMaxLength(36);

            this.Property(t => t.InformationID)
                .IsRequired()
                .HasMaxLength(36);

            this.Property(t => t.ReViewContent)
                .IsRequired()
                .HasMaxLength(500);

            this.Property(t => t.UserID)
                .HasMaxLength(36);

            // Table & Column Mappings
            this.ToTable("InformationReview");
        }
    }
}
