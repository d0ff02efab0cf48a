/*
 * Lists charge request outcomes; Init is -1, so default(ChargeRequestStatus) is OK, not Init.
 */
namespace Domain.BL.Charge
{
    public enum ChargeRequestStatus
    {
        Init=-1,
        OK=0,
        Canceled=1,
        ItemAlreadyOwned=2,
        Error=3,
    }
}
