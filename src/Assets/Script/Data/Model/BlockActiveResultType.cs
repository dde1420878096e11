/*
 * Three results numbered 0 to 2, with Success as 0 and the default.
 */
using Assets.Script.Common;
using UnityEngine;

namespace Assets.Script.Data.Model {
public enum BlockActiveResultType {
    Success,
    Error,
    FinishMove
}
}
