/*
 * Names the six sound effects the game can play.
 */
namespace FourPics
{
    public enum Sfx
    {
        CommonTap,
        GoodEvent,
        GoodEvent2,
        SelectPhoto,
        DeselectPhoto,
        ClearSelection
    }
}
