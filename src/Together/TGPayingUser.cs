using UnityEngine;
#if UNITY_IPHONE
using UnityEngine.iOS;
#endif

namespace Together
{
/// <summary>
/// 付费程度枚举值.
/// </summary>
public enum TGPayingUser
{ 
    TGNonPayingUser = 0,                 // 非付费用户
    TGSmallPaymentUser = 1,              // 小额付费用户
    TGMediumPaymentUser = 2,             // 中等付费用户
    TGLargePaymentUser = 3,              // 大R付费用户
}
}
