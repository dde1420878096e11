/*
 * Keys for block text, grouped as the existing comments mark: basic blocks, the character,
 * weapons, armor, coins and potions. Members carry a kind prefix, P_, W_, D_, C_ or H_, and most
 * names are followed by one or more Desc members. Values are implicit, starting at 0 with
 * BasicAttackDesc, so inserting a member anywhere shifts every later number by one.
 */
using UnityEngine;

namespace Assets.Script.Common {
    public enum BlockText {
    //基础砖块文字
    BasicAttackDesc,
    BasicDefenseDesc,
    BasicCoinDesc,
    BasicPotionDesc,
    
    //角色
    P_Dwarf,
    P_DwarfDesc,

    //武器
    W_NormalAxe,
    W_NormalAxeDesc,
    W_NormalAxeDesc2,
    W_DoubleStrike,
    W_DoubleStrikeDesc,
    W_SharpStrike,
    W_SharpStrikeDesc,
    W_ImpactStrike,
    W_ImpactStrikeDesc,
    W_ImpactStrikeDesc1,
    W_BurnBlade,
    W_BurnBladeDesc,
    W_FireNova,
    W_FireNovaDesc,
    W_FireNovaDesc1,
    W_DragonBreath,
    W_DragonBreathDesc,
    W_DragonBreathDesc1,
    W_HeavyHammer,
    W_HeavyHammerDesc,
    W_JumpAttack,
    W_JumpAttackDesc,
    W_FatAttack,
    W_FatAttackDesc,
    W_CoinSword,
    W_CoinSwordDesc,
    W_DeadlyThrow,
    W_DeadlyThrowDesc,
    W_DeadlyThrowDesc1,
    W_LifeLeech,
    W_LifeLeechDesc,
    W_SuperSpear,
    W_SuperSpearDesc,
    W_SuperSpearDesc1,

    //防具
    D_NormalShield,
    D_NormalShieldDesc,
    D_ShieldRecover,
    D_ShieldRecoverDesc,
    D_LargeShield,
    D_LargeShieldDesc,
    D_FlyingGuard,
    D_FlyingGuardDesc,
    D_FlyingGuardDesc1,
    D_StrongBuckler,
    D_StrongBucklerDesc,
    D_StrongBucklerDesc1,
    D_StrongBucklerDesc2,
    D_IronProtector,
    D_FireRambler,
    D_FireRamblerDesc,
    D_FireRamblerDesc1,
    D_StrongTowerShield,
    D_StrongTowerShieldDesc,
    D_FlyAttackShield,
    D_FlyAttackShieldDesc,
    D_FlyAttackShieldDesc1,
    D_FlyAttackShieldDesc2,
    D_ThornsShield,
    D_ThornsShieldDesc,
    D_FullPrepareShield,
    D_FullPrepareShieldDesc,
    D_MagnetShield,
    D_MagnetShieldDesc,
    D_MagnetShieldDesc1,

    //金币
    C_Coin,
    C_CoinDesc,
    C_CoinBag,
    C_CoinBagDesc,
    C_LuckyCoin,
    C_LuckyCoinDesc,
    C_LuckyCoinDesc1,
    C_GoldBar,
    C_Diamond,
    C_PeaceMonger,
    C_PeaceMongerDesc,
    C_PeaceMongerDesc1,
    C_GoldSmite,
    C_GoldSmiteDesc,
    C_GoldSmiteDesc1,
    C_GoldSmiteDesc2,
    C_MagicCoin,
    C_MaginCoinDesc,
    C_PirateCoin,
    C_PirateCoinDesc,
    C_PirateCoinDesc1,
    C_CoinShield,
    C_CoinShieldDesc,
    C_CoinWeapon,
    C_CoinWeaponDesc,
    C_CoinWeaponDesc1,
    C_CoinBomb,
    C_CoinBombDesc,
    C_CoinBombDesc1,
    C_MagicDice,
    C_MagicDiceDesc,
    C_MagicDiceDesc1,

    //道具（药水）
    H_Potion,
    H_PotionDesc,
    H_BigPotion,
    H_BigPotionDesc,
    H_RestorePotion,
    H_RestorePotionDesc,
    H_CleansingPotion,
    H_CleansingPotionDesc,
    H_CleansingPotionDesc2,
    H_FuryPotion,
    H_FuryPotionDesc,
    H_FuryPotionDesc1,
    H_LifeInfusePotion,
    H_LifeInfusePotionDesc,
    H_HealSplash,
    H_HealSplashDesc,
    H_HealSplashDesc1,
    H_StrongPotion,

    /// <summary>
    /// The blank line above does not affect numbering, so H_ExtremPotion is one more than
    /// H_StrongPotion.
    /// </summary>
    H_ExtremPotion,
    H_DelayHealPotion,
    H_DelayHealPotionDesc,
}
}
