/*
 * Three variants of the asset bundles: LD, MD and HD.
 */
namespace FourPics
{
    public enum BundleVariant
    {
        LD,
        MD,
        HD
    }
}
