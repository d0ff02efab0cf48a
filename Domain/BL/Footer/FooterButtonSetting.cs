using Newtonsoft.Json;
using Core.Json;
using System;
using Core.Extensions;


namespace Domain.BL.Footer
{
	/// <summary>
	/// Footer button setting.
	/// </summary>
	public class FooterButtonSetting
	{
		/// <summary>
		/// Gets or sets the order number.
		/// </summary>
		/// <value>The order number.</value>
		[JsonProperty("sort_number")]
		public  int Order { get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="FooterButtonSetting"/> is enabled.
		/// </summary>
		[JsonConverter(typeof(FlagJsonConverter))]
		[JsonProperty("enable_flag")]
		public bool Enabled { get; set; }
		/// <summary>
		/// Gets or sets the footer button image.
		/// </summary>
		/// <value>The footer button image.</value>
		[JsonProperty ("image")]
		public ButtonImage FooterButtonImage { get; set; }
		/// <summary>
		/// Gets or sets the footer active button image.
		/// </summary>
		/// <value>The footer active button image.</value>
		[JsonProperty ("active_image")]
		public ButtonImage FooterActiveButtonImage { get; set; }
		/// <summary>
		/// Gets or sets the footer in active button image.
		/// </summary>
		/// <value>The footer in active button image.</value>
		[JsonProperty ("inactive_image")]
		public ButtonImage FooterInActiveButtonImage { get; set; }
		/// <summary>
		/// Gets or sets the footer button action.
		/// </summary>
		/// <value>The footer button action.</value>
		[JsonProperty ("action")]
		public ButtonAction FooterButtonAction { get; set; }
		/// <summary>
		/// Gets the display image file name.
		/// </summary>
		/// <returns>The display image file name.</returns>
		public string GetDisplayImageFileName(){
			if (Enabled) {
				return FooterActiveButtonImage.ImageFileName.IsNullOrWhiteSpace() ? FooterButtonImage.ImageFileName : FooterActiveButtonImage.ImageFileName;
			} else {
				return FooterInActiveButtonImage.ImageFileName.IsNullOrWhiteSpace() ? FooterButtonImage.ImageFileName : FooterInActiveButtonImage.ImageFileName;
			}
		}

		public Uri GetDisplayImageUrl(){
			if (Enabled) {
				if(!FooterActiveButtonImage.ImageFileName.IsNullOrWhiteSpace() && !FooterActiveButtonImage.ImageFileName.IsNullOrWhiteSpace()) {
					return new Uri(FooterActiveButtonImage.ImageFileName).AddQueryParameter("resource_updated_at",FooterActiveButtonImage.LastModify);	
				}else{
					return new Uri(FooterButtonImage.ImageFileName).AddQueryParameter("resource_updated_at",FooterButtonImage.LastModify);
				}
			} else {
				if(!FooterInActiveButtonImage.ImageFileName.IsNullOrWhiteSpace() && !FooterInActiveButtonImage.ImageFileName.IsNullOrWhiteSpace()) {	
					return new Uri(FooterInActiveButtonImage.ImageFileName).AddQueryParameter("resource_updated_at",FooterInActiveButtonImage.LastModify);
				}else{
					return new Uri(FooterButtonImage.ImageFileName).AddQueryParameter("resource_updated_at",FooterButtonImage.LastModify);
				}
			}
		}
	}	
}
