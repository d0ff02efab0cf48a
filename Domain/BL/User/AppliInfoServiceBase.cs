/*
 * Base for IAppliInfoService: subclasses supply Version, and IsActive starts true.
 */
using System;
namespace Domain.BL.User
{
	public abstract class AppliInfoServiceBase : IAppliInfoService
	{
		public abstract Version Version { get; }

		public bool IsActive { get; set; } = true;
	}
}
