/*
 * Two values, 0 and 1 by declaration order, so appending a member keeps both numbers the same.
 */
using Assets.Script.Common;
using UnityEngine;

namespace Assets.Script.Common 
{
public enum ADType
{
    UnityAds,
    Yomob,
}
}
