/*
 * Activity request codes; 1001 marks the result of a charge request.
 */
namespace Service.Droid.Config
{
    public enum ActivityRequestCode
    {
        ChargeRequest = 1001
    }
}
