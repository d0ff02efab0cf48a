/*
 * Describes a store purchase: package, order, product and payload are settable, while signature
 * and purchase token are read-only.
 */
namespace Domain.BL.Charge
{
    public interface IPurchase
    {
        string PackageName { get; set; }
        string OrderId { get; set; }
        string ProductId { get; set; }
		string DeveloperPayload { get; set; }
        string Signature { get; }
        string PurchaseToken { get; }
    }
}
