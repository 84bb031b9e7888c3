namespace zendelia.Data.Entities{
	using System.ComponentModel.DataAnnotations;
 	using System;
	/// <summary>
	///A InformationReview object relates to a database table: one review of a published item
	/// </summary>
	public class InformationReview
	{
        #region Model
		public string ReviewID
        {
            get; set;
        }
		public string InformationID
        {
            get; set;
        }
		[Required]
		[Display(Name="评论内容")]
		public string ReViewContent
        {
            get; set;
        }
		public string NickName
        {
            get; set;
        }
		/// <summary>
		/// Null for a guest's review.
		/// </summary>
		public string UserID
        {
            get; set;
        }
		public System.DateTime CreateDate
        {
            get; set;
        }
        #endregion
	}
}
