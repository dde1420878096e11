/*
 * Keys for shared interface text, numbered in declaration order from Hp as 0, so a member inserted
 * anywhere moves every later value by one.
 */
using UnityEngine;

namespace Assets.Script.Common {
    public enum CommonText {
    Hp,
    Round,
    Killed,
    Reward,
    Empty,
    RewardSelect,
    Equipped,
    Pick,
    Replace,
    Place,
    Selected,
    ReplaceSelect,
        Bonfire,
        Close,
        WritingDaring,
        FixEquipment,
        SleepAndRest,
        Readytogo,

        Upgrade,
        Skip,
        SelectUpgrade,

        ResultDefeated,
        ResultWin,
        Continue,

        /// <summary>
        /// The GetScore_ keys stay together in the order Coin, Kills, Rounds, Elite, Boss,
        /// WinReward, TotalScore.
        /// </summary>
        GetScore_Coin,
        GetScore_Kills,
        GetScore_Rounds,
        GetScore_Elite,
        GetScore_Boss,
        GetScore_WinReward,
        GetScore_TotalScore,
        Back,
        Underground,
        FinishingMove,
        BlockWound,
        ObstructWound,
        RestRound,

        UnKnow,
    
        StageReward,
    
        WishingFountion,
        Wishing,
        WishingResult_Success,
        WishingResult_Fail,
    
        TrainingDummy,
        Training,
        TrainingRs_Fail,
        TrainingRs_Attack,
        TrainingRs_Defense,
    
        /// <summary>
        /// Building status keys run together from NotBuilt to UpgradingBuilding.
        /// </summary>
        NotBuilt,
        CurrentBuildingLv,
        EnterBuilding,
        UpgradeBuilding,
        UpgradedBuilding,
        UpgradingBuilding,
        Ready,
        Start,
        Music,
        SoundEffect,
        Config,
        Abandon,
        AbandonWarning,
        Quit,
        QuitWarning,
        Yes,
        No,
        Quitting,
        SpecialThanks,
        GameDesign,
        Program,
        UIDesign,
        Restart,
        RestartWarning,
        Dodge,
    
        StageReward2,
        StageReward2Select,
    
        Select,
    
        BreathReady,
    
        /// <summary>
        /// Four block-kind keys, one each for attack, defense, coin and potion blocks.
        /// </summary>
        AttackBlock,
        DefenseBlock,
        CoinBlock,
        PotionBlock,

        CanNotReplace,

        PlayerLevelUp,
        NewSkill,
        Refresh,
        SelectSkill,

        /// <summary>
        /// Adding new keys after Exp keeps all earlier values stable.
        /// </summary>
        Resist,
        PlayerInfo,
        Level,
        Exp,
}
}
