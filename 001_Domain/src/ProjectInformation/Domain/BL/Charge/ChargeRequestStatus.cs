namespace Domain.BL.Charge
{
    public enum ChargeRequestStatus
    {
        OK=0,
        Canceled=1,
        ItemAlreadyOwned=2,
        Error=3,
    }
}
