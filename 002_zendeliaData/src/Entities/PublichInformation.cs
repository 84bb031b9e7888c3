/*
 * Holds one published offer or information record, which serves both as an Entity Framework entity
 * and as the model an MVC form binds to. All validation comes from attributes: a Required field
 * fails model validation when it is null or empty, and every other field is optional. The
 * constructor starts InformationReviews as an empty list, so reviews can be added to a new record
 * before it is saved. The virtual references to the publishing user and the category detail can be
 * loaded once the record is tracked.
 */
namespace zendelia.Data.Entities{
	using System.ComponentModel.DataAnnotations;
 	using System;
 	using System.Collections.Generic;
 	using System.Web.Mvc;
	/// <summary>
	///A PublichInformation object relates to a database table
	/// </summary>
	public class PublichInformation
	{  
    /// <summary>
    ///Constructor
    /// </summary>	
    public PublichInformation()
    {
                //InformationReview
                this.InformationReviews = new List<InformationReview>(); 
        
    }
	
        #region Model
		/// <summary>
		/// This has no validation attribute, so a form may bind it empty, and nothing in this class
		/// generates a value for it.
		/// </summary>
		public string InformationID
        {
            get; set;        
        }
        /// <summary>
        /// 标题
        /// </summary>	
		[Required]
		[Display(Name="标题")]        
		public string Title
        {
            get; set;        
        }
        /// <summary>
        /// 品牌
        /// </summary>	
		[Display(Name="品牌")]        
		public string Brand
        {
            get; set;        
        }
		[Display(Name="类别")]        
		public string ItemDeitalID
        {
            get; set;        
        }
        /// <summary>
        /// 新品促销，2:限时抢购，3：会员打折，4特价包邮，5：其它
        /// </summary>	
		[Display(Name="促销类别")]        
		public string PromotionType
        {
            get; set;        
        }
        /// <summary>
        /// 具体信息
        /// </summary>	
		[Display(Name="其它")]        
		[Required]
		public string Other
        {
            get; set;        
        }
        /// <summary>
        /// 商品原价
        /// </summary>	
		[Required]
		[Display(Name="原价")]        
		public Nullable<decimal> OriginalPrice
        {
            // Required on a Nullable<decimal> makes null fail validation while the form can still
            // show an empty box instead of zero. The same holds for Discount and PresentPrice
            // below.
            get; set;        
        }
        /// <summary>
        /// 商品折扣
        /// </summary>
		[Required] 
		[Display(Name="折扣")] 
        public Nullable<decimal> Discount
        {
            get; set;        
        }
        /// <summary>
        /// 商品现价
        /// </summary>
		[Required] 
		[Display(Name="现价")] 
        public Nullable<decimal> PresentPrice
        {
            // The class does not derive this from OriginalPrice and Discount, so all three values
            // are bound and stored exactly as posted.
            get; set;        
        }
        /// <summary>
        /// 网店地址
        /// </summary>	
		[Required]
		[Display(Name="网店地址")] 
        public string ShopUrl
        {
            get; set;        
        }
        
        /// <summary>
        /// 发布开始日期
        /// </summary>	
		[Display(Name="开始日期")] 
        public Nullable<System.DateTime> StartDate
        {
            // Both dates are nullable and optional, and no attribute here ties StartDate to
            // EndDate, so each one is validated on its own.
            get; set;        
        }
        /// <summary>
        /// 发布结束日期
        /// </summary>	
		[Display(Name="结束日期")]
        public Nullable<System.DateTime> EndDate
        {
            get; set;        
        }
		[Required]
		[Display(Name="详细地址")] 
        public string Addres
        {
            get; set;        
        }
        /// <summary>
        /// 联系电话
        /// </summary>	
		[Display(Name="手机")]                
        public string Mobile
        {
            get; set;        
        }
		[Display(Name="联系人")]                  
		public string ContactPerson
        {
            get; set;        
        }
        /// <summary>
        /// qq
        /// </summary>	
		[Display(Name="QQ/MSN")]          
		public string IM
        {
            get; set;        
        }
        /// <summary>
        /// 图片路径（最多放3张））
        /// </summary>	
		[Display(Name="图片地址")]         
        public string MapUrl
        {
            get; set;        
        }
        /// <summary>
        /// 是否展示在主页
        /// </summary>	
		[AllowHtml] // the XML picture list (<imgs><filename>...), which the Admin edit form posts back
       	public string PictureShow
        {
            // AllowHtml exempts only this property from MVC request validation, so posted
            // angle-bracket content binds instead of raising an error. Code that reads the
            // property gets the raw text.
            get; set;        
        }
        /// <summary>
        /// 具体描述
        /// </summary>	
		[Display(Name="商品详情")]         
		public string Desception
        {
            get; set;        
        }
        /// <summary>
        /// 信息来源
        /// </summary>	
		[Display(Name="信息来源")]          
		public string InfoSource
        {
            get; set;        
        }
        /// <summary>
        /// 优先级
        /// </summary>	
		[Display(Name="显示优先级")]        
		public Nullable<int> PriorityLevel
        {
            get; set;        
        }
        /// <summary>
        /// 1:网购，2：美食，3：超市
        /// </summary>
		[Display(Name="类别")] 
        public Nullable<int> InfoType
        {
            // Because this is nullable, a record can be saved with no type at all, and a number
            // outside the listed codes is not rejected here.
            get; set;        
        }
        /// <summary>
        /// A:成都,B：泸州,C:内江，d：德阳，e：资阳，f：绵阳，g：成都旁边，h:其他，
        /// </summary>	
		[Display(Name="区域类别")]                   
		public string AreaType
        {
            get; set;        
        }
        /// <summary>
        /// 发布人id
        /// </summary>	
		[Display(Name="发布人")]        
		public string PublishID
        {
            get; set;        
        }
		/// <summary>
		/// This is a non-nullable int, so it reads 0 until it is set.
		/// </summary>
		[Display(Name="状态")] 
		public int Status{ get; set; }
		/// <summary>
		/// This is a non-nullable DateTime, so a record built without setting it carries
		/// DateTime.MinValue.
		/// </summary>
		[Display(Name="发布时间")] 
        public System.DateTime PublishDate
        {
            get; set;        
        }
        #endregion
        #region Extend Property
        
		
		 /// <summary>
        /// 关系导航
        /// </summary>
		 
		public virtual ICollection<InformationReview> InformationReviews { get; set; }
			/// <summary>
			/// These references are virtual, so Entity Framework can load the publishing user and
			/// the category detail on first access when lazy loading is enabled.
			/// </summary>
			public virtual SysUserInfo SysUserInfo { get; set; }
			public virtual SysItemDetial SysItemDetial { get; set; }

        #endregion
	}
}
