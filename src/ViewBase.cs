/*
 * Common base for screen views, giving each view type a singleton instance.
 */
using UnityEngine;

namespace FourPics
{
    public class ViewBase<tView> : Singleton<tView> where tView : Component
    {

    }
}
