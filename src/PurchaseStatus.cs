/*
 * The three outcomes a purchase can end with: purchased, cancelled or an error.
 */
namespace FourPics
{
    public enum PurchaseStatus
    {
        Purchased,
        Cancelled,
        Error
    }
}
