using System;
using Core.Extensions;
using Core.Json;
using Domain.BL.Url;
using Domain.BL.User;
using Newtonsoft.Json;

namespace Domain.BL.Charge
{
	/// <summary>
	/// Charge reflection.
	/// </summary>
	public class ChargeReflection
	{
		/// <summary>
		/// Gets or sets the status.
		/// </summary>
		/// <value>The status.</value>
		[JsonProperty ("result", Required = Required.Always), JsonConverter (typeof (ChargeReflectionStatusJsonConverter))]
		public ChargeReflectionStatus Status { get; set; }

		/// <summary>
		/// Gets or sets the callback URL.
		/// </summary>
		/// <value>The callback URL.</value>
		[JsonProperty ("call_back", Required = Required.Always), JsonConverter (typeof (UriJsonConverter))]
		public Uri CallbackUrl { get; set; }

		/// <summary>
		/// Gets a value indicating whether this instance is successful.
		/// </summary>
		/// <value><c>true</c> if this instance is successful; otherwise, <c>false</c>.</value>
		public bool IsSuccessful
		{ 
			// Success and Granted both count; keep this in step with IsConsumable. Deserializing
			// throws when "result" or "call_back" is absent.
			get { return Status == ChargeReflectionStatus.Success || Status == ChargeReflectionStatus.Granted; }
		}
	}
}
