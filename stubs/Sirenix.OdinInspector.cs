// Stand-in for Sirenix Odin Inspector: the game's files only import this namespace and use nothing
// from it.
namespace Sirenix.OdinInspector
{
}
