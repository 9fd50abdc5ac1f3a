/*
 * How an album picks its tasks: powered order or random.
 */
namespace FourPics
{
    public enum AlbumFlowType
    {
        Powered,
        Random
    }
}
