/*
 * Purchasable items, one value for each of two packs.
 */
namespace EscapeEngine
{
    public enum PurchaseIDType
    {
        Pack1,
        Pack2
    }
}
