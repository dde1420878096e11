/*
 * English is 0 and Chinese is 1, so English is the default value.
 */
using UnityEngine;

namespace Assets.Script.Common {
//语言
public enum Language
{
    English,
    Chinese
}
}
