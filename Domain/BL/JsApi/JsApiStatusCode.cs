/*
 * JS API status codes: general results use 0 and 1, while specific errors use 101 and 201.
 */
namespace Domain.BL.JsApi
{
    public enum JsApiStatusCode
    {
        Success = 0,
        Error = 1,

        //処理拒否
        ClassNotFoundError = 101,

        ParamError = 201
    }
}
