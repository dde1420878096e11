/*
 * Only Dwarf is declared, so it is both value 0 and the default.
 */
using UnityEngine;

namespace Assets.Script.Common { 
public enum PlayerClass
{
    Dwarf
}
}
