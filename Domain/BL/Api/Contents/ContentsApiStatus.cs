/*
 * Status codes returned by the contents API, each tagged with its text form.
 */
#region

using Core.Attributes;

#endregion

namespace Domain.BL.Api.Contents
{
    internal enum ContentsApiStatus
    {
        [FieldName("OK")] Ok = 1,
        [FieldName("PARAMETER ERROR")] ParameterError = 3,
        [FieldName("SYSTEM ERROR")] SystemError = 4
    }
}
