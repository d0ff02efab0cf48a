/*
 * Registers the device identifier key by posting it as terminal_key, together with the contents
 * cookie and the app id, in a request built from a named condition.
 */
using System;
using System.Threading.Tasks;
using Domain.BL.Api;
using Domain.BL.Api.Torritia;

namespace Domain.BL.Device
{
	/// <summary>
	/// Device repository.
	/// </summary>
	public class DeviceRepository{
		public async Task RegisterIdentifierKeyAsync(){
			GameHttpCondition condition = TorritiaHttpConditionFactory.Create ("terminalRegistRequest");
			condition.SetContentsCookie ();

			condition.Parameters.Add ("terminal_key",  Resolver.Device.IdentifierKey);
			// The response is not used; awaiting it only lets any failure reach the caller.
			await new TorritiaHttpClient (condition).Post ().SetAppliId ().RequestAsRedirectUriAsync ();
		}
	}
}
