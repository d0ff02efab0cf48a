/*
 * A status counts as consumable only for Success or Granted, the same two values
 * ChargeReflection.IsSuccessful accepts.
 */
using Core.Extensions;

namespace Domain.BL.Charge
{
	public static class ChargeReflectionStatusExtension
	{
		public static bool IsConsumable(this ChargeReflectionStatus status)
		{
			return status == ChargeReflectionStatus.Success || status == ChargeReflectionStatus.Granted;
		}
	}
}
