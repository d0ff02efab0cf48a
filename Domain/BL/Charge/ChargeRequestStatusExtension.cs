/*
 * Maps a ChargeRequestStatus to a settlement outcome and decides whether the store cache should be
 * removed.
 */
using Core.Extensions;

namespace Domain.BL.Charge
{
	public static class ChargeRequestStatusExtension
	{
		public static SettleMentStatus ConvertToSettleMentStatus(this ChargeRequestStatus status)
		{
			switch (status)
			{
				case ChargeRequestStatus.OK:
					return SettleMentStatus.Complete;
				case ChargeRequestStatus.Canceled:
					return SettleMentStatus.Canceled;
				// Every status other than OK and Canceled, Init included, maps to Error.
				default:
					return SettleMentStatus.Error;
			}
		}

		public static bool ShouldRemoveStoreCache(this ChargeRequestStatus status)
		{
			// Only Init and Canceled keep the cache; every other status removes it.
			if (status == ChargeRequestStatus.Init || status == ChargeRequestStatus.Canceled)
				return false;

			return true;
		}
	}
}
