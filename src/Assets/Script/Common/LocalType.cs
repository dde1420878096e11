/*
 * Members share names with seven of the text key enums and are numbered 0 to 6.
 */
using UnityEngine;

namespace Assets.Script.Common {
    public enum LocalType {
    MenuText,
    BlockText,
    CommonText,
    StageText,
    BuffText,
    EnemyText,
    LevelText
}
}
