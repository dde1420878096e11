/*
 * Menu text keys numbered from START as 0 in declaration order.
 */
using UnityEngine;

namespace Assets.Script.Common {
public enum MenuText 
{
    START,
    CONTINUE,
    SETTINGS,
    CommingSoon,
    Building,
    Learning,
    Collection,
    DwarfBlockCollection
}
}
