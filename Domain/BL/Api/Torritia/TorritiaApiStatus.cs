/*
 * Enumerates Torritia API outcomes; each member carries a FieldName attribute pairing it with an
 * uppercase status text.
 */
using Core.Attributes;

namespace Domain.BL.Api.Torritia
{
    public enum TorritiaApiStatus
    {
        [FieldName("OK")]
        Ok = 0,
        [FieldName("PARAMETER ERROR")]
        ParameterError = 1,
        [FieldName("SYSTEM ERROR")]
        SystemError = 2,
        [FieldName("INVALID USER ERROR")]
        InvalidUserDataError = 3
    }
}
