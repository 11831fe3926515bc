/*
 * Screen anchor positions, corners and middles, with None listed first.
 */
using UnityEngine;
using HWRWeaponSystem;

namespace HWRcomponent
{
    public enum Alignment
    {
        None,
        LeftTop,
        RightTop,
        LeftBot,
        RightBot,
        MiddleTop,
        MiddleBot,
    }
}
