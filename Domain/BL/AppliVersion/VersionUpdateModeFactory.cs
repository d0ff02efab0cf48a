/*
 * Turns a raw integer into a VersionUpdateMode, mapping undefined values to NoUpdate.
 */
#region

using System;

#endregion

namespace Domain.BL.AppliVersion
{
    internal static class VersionUpdateModeFactory
	{
	    public static VersionUpdateMode Create(int value)
		{
			// Example: when 99 is not a defined member, NoUpdate is returned instead of an
			// out-of-range enum value.
			if (!Enum.IsDefined(typeof (VersionUpdateMode), value)) return VersionUpdateMode.NoUpdate;
			return (VersionUpdateMode) value;
		}
	}
}
