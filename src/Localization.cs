// Four files import this namespace and use nothing from it.
namespace FourPics.Localization
{
}
