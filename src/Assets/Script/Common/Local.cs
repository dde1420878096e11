/*
 * Turns game enum values into the Chinese text shown in menus, rune and buff tooltips, enemy
 * cards, building panels, tutorial tips and the dwarf's speech, with one static switch method per
 * enum type. Each method maps each case to a fixed string literal. Any value without a case falls
 * back to the enum's own identifier through ToString, so no method returns null. Many strings are
 * composite format templates with {0}, {1} or {2} slots; they are returned unfilled, so the caller
 * has to supply the numbers. GetLanguage always reports Chinese, and GetFont hands out the
 * matching font held by the GameManager singleton.
 */
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Main;
using UnityEngine;

namespace Assets.Script.Common
{
    /// <summary>
    /// Holds no fields, and every member apart from the empty constructor is static. The lookups
    /// therefore share no state, can be called in any order, and are reached through the type name.
    /// </summary>
    public class Local
    {
        /// <summary>
        /// Empty, because the class keeps no instance state that would need setting up.
        /// </summary>
        public Local()
        {
        }

        /// <summary>
        /// 返回各个菜单
        /// </summary>
        public static string GetMenuText(MenuText text)
        {
            // Every arm returns directly, so no break statements are needed and nothing after the
            // switch can run. The default arm makes sure the method returns a value for any input.
            switch (text)
            {
                case MenuText.START: return "开始游戏";
                case MenuText.CONTINUE: return "继续游戏";
                case MenuText.SETTINGS: return "设置";
                case MenuText.CommingSoon: return "即将到来";
                case MenuText.Building: return "营地建设";
                case MenuText.Learning: return "教程";
                case MenuText.Collection: return "收藏";
                // Builds this label from the rune name instead of repeating it, so renaming
                // BlockText.P_Dwarf also renames this menu entry. For example, "寻宝矮人" followed by
                // "符文" gives "寻宝矮人符文".
                case MenuText.DwarfBlockCollection: return GetBlockText(BlockText.P_Dwarf) + "符文";
                // A MenuText with no case shows its C# identifier on screen, not an empty label,
                // so a missing entry stays visible. A value cast from an int that is not a defined
                // member comes back as its number, for example "42".
                default: return text.ToString();
            }
        }

        /// <summary>
        /// 符文名称
        /// </summary>
        public static string GetBlockText(BlockText text)
        {
            // Rune names and their descriptions share one enum. The Desc entries are descriptions,
            // and Desc1 and Desc2 are alternative wordings for the same rune. Strings with {n}
            // slots are returned raw. If one is passed to string.Format with fewer arguments than
            // its highest index needs, string.Format throws a FormatException.
            switch (text)
            {
                // The four Basic descriptions each take one number in slot {0}. For example,
                // formatting BasicCoinDesc with 3 gives "获得3枚金币".
                case BlockText.BasicAttackDesc: return "增加{0}点攻击";
                case BlockText.BasicCoinDesc: return "获得{0}枚金币";
                case BlockText.BasicDefenseDesc: return "获得{0}点护盾";
                case BlockText.BasicPotionDesc: return "恢复{0}点生命值";
                case BlockText.P_Dwarf: return "寻宝矮人";
                case BlockText.P_DwarfDesc: return "一个矮人";
                case BlockText.C_Coin: return "金币";
                case BlockText.C_CoinDesc: return "获得{0}枚金币";
                case BlockText.C_LuckyCoin: return "幸运金币";
                // Takes two arguments, the lower bound in {0} and the upper bound in {1}.
                // Formatting it with 1 and 3 gives "随机获得1到3枚金币".
                case BlockText.C_LuckyCoinDesc: return "随机获得{0}到{1}枚金币";
                // Begins with a comma, so it reads only as a continuation appended after another
                // sentence. Its bonus of 5 coins is written into the text, not passed as a slot.
                case BlockText.C_LuckyCoinDesc1: return ",有几率获得额外5枚金币";
                case BlockText.C_GoldBar: return "金条";
                case BlockText.C_Diamond: return "钻石";
                case BlockText.C_PeaceMonger: return "和平交易";
                case BlockText.C_PeaceMongerDesc: return "使周围的盾牌变成金币";
                case BlockText.C_PeaceMongerDesc1: return "使周围的盾牌变成更多的金币";
                case BlockText.C_GoldSmite: return "黄金重击";
                // The multipliers 5 and 8 in this and the next description are literal text. A
                // change to the game value has to be made here by hand, or the tooltip will show
                // the old number.
                case BlockText.C_GoldSmiteDesc: return "投掷金币，造成5倍的基础攻击伤害";
                case BlockText.C_GoldSmiteDesc1: return "投掷金币，造成8倍的基础攻击伤害";
                case BlockText.C_GoldSmiteDesc2: return "投掷金币，造成范围伤害";
                case BlockText.C_MagicCoin: return "神奇金币";
                // Slot {0} is the gain per round and {1} is the cap. For example, 1 and 5 give
                // "每回合增加1枚金币，最多增加到5枚".
                case BlockText.C_MaginCoinDesc: return "每回合增加{0}枚金币，最多增加到{1}枚";
                case BlockText.C_PirateCoin: return "海盗金币";
                case BlockText.C_PirateCoinDesc: return "掠夺附近的敌人";
                case BlockText.C_PirateCoinDesc1: return "掠夺更多的金币，并造成伤害";
                case BlockText.C_CoinShield: return "黄金铸甲";
                // Slot {0} is how many coins must be activated in a row, and {1} is the rise in
                // the shield cap.
                case BlockText.C_CoinShieldDesc: return "连续激活{0}个金币，增加{1}点护盾上限";
                case BlockText.C_CoinBomb: return "金币炸弹";
                case BlockText.C_CoinBombDesc: return "引爆金币炸弹，对周围的敌人造成伤害";
                case BlockText.C_CoinBombDesc1: return "引爆金币炸弹，对大范围的敌人造成大量伤害";
                case BlockText.C_CoinWeapon: return "终极转化";
                case BlockText.C_CoinWeaponDesc: return "使部分金币变成武器";
                case BlockText.C_CoinWeaponDesc1: return "使所有金币变成武器";
                case BlockText.C_MagicDice: return "神奇骰子";
                case BlockText.C_MagicDiceDesc: return "随机获得属性";
                case BlockText.C_MagicDiceDesc1: return "随机获得更多属性";
                case BlockText.D_NormalShield: return "盾牌";
                case BlockText.D_NormalShieldDesc: return "获得{0}点护盾";
                case BlockText.D_ShieldRecover: return "神圣护盾";
                case BlockText.D_ShieldRecoverDesc: return "获取{0}点生命值";
                case BlockText.D_LargeShield: return "大型盾牌";
                // The percent sign follows the slot as literal text, so {0} expects a whole
                // percentage. Passing 50 gives "增加50%已获得的护盾", while 0.5 would print "0.5%".
                case BlockText.D_LargeShieldDesc: return "增加{0}%已获得的护盾";
                case BlockText.D_FlyingGuard: return "飞翔守卫";
                case BlockText.D_FlyingGuardDesc: return "可以飞行一段距离";
                case BlockText.D_FlyingGuardDesc1: return "可以飞行较远的一段距离";
                case BlockText.D_StrongBuckler: return "强力圆盾";
                // The counts and percentages in these three StrongBuckler variants, 3 hits and 25%
                // or 75%, are fixed in the text and take no arguments.
                case BlockText.D_StrongBucklerDesc: return "格挡3次攻击，减少25%伤害";
                case BlockText.D_StrongBucklerDesc1: return "格挡下个回合的所有攻击，减少25%伤害";
                case BlockText.D_StrongBucklerDesc2: return "阻碍3次攻击，减少75%伤害";
                case BlockText.D_IronProtector: return "钢铁保护者";
                case BlockText.D_FireRambler: return "火焰漫步者";
                case BlockText.D_FireRamblerDesc: return "点燃周围的敌人";
                case BlockText.D_FireRamblerDesc1: return "点燃周围更多的敌人";
                case BlockText.D_StrongTowerShield: return "强力塔盾";
                // Its one slot is the number of rounds the effect lasts.
                case BlockText.D_StrongTowerShieldDesc: return "阻碍所有攻击，持续{0}个回合";
                case BlockText.D_FlyAttackShield: return "飞盾";
                // The half and full shield-value wording in these three variants is plain text, so
                // no arguments are needed.
                case BlockText.D_FlyAttackShieldDesc: return "造成目前护盾值一半的伤害";
                case BlockText.D_FlyAttackShieldDesc1: return "造成目前护盾值一半的伤害，并弹射到附近的敌人";
                case BlockText.D_FlyAttackShieldDesc2: return "造成与目前护盾值相同的伤害";
                case BlockText.D_ThornsShield: return "荆棘";
                // Slot {0} is the reflected percentage and {1} is the duration in rounds. For
                // example, 30 and 2 give "反弹30%的伤害，持续2个回合".
                case BlockText.D_ThornsShieldDesc: return "反弹{0}%的伤害，持续{1}个回合";
                case BlockText.D_FullPrepareShield: return "全面戒备";
                case BlockText.D_FullPrepareShieldDesc: return "提升一倍护盾上限，持续{0}个回合，并补充满护盾";
                case BlockText.D_MagnetShield: return "磁铁盾牌";
                // Slot {0} is the most coins pulled in. The Desc1 variant drops the limit and
                // needs no argument.
                case BlockText.D_MagnetShieldDesc: return "吸收附近的金币，最多{0}个";
                case BlockText.D_MagnetShieldDesc1: return "吸收附近所有金币";
                case BlockText.H_Potion: return "治疗药水";
                case BlockText.H_PotionDesc: return "恢复{0}点生命值";
                case BlockText.H_BigPotion: return "愈合药剂";
                // Slot {0} is a percentage of lost health, not of maximum health. As with the
                // other % strings, pass a whole number.
                case BlockText.H_BigPotionDesc: return "恢复{0}%已损失的生命值";
                case BlockText.H_RestorePotion: return "恢复药剂";
                case BlockText.H_RestorePotionDesc: return "每回合恢复{0}点生命值";
                case BlockText.H_CleansingPotion: return "净化剂";
                case BlockText.H_CleansingPotionDesc: return "净化{0}个负面效果";
                // Slot {0} is a count of rounds, while H_CleansingPotionDesc above uses its slot
                // for a count of debuffs.
                case BlockText.H_CleansingPotionDesc2: return "每回合净化一个负面效果，持续{0}个回合";
                case BlockText.H_FuryPotion: return "狂怒药水";
                // The 50% and 100% attack boosts in the two Fury variants are literal text, not
                // slots.
                case BlockText.H_FuryPotionDesc: return "激怒，增加50%的基础攻击，每回合损失生命值";
                case BlockText.H_FuryPotionDesc1: return "激怒，增加100%的基础攻击，每回合损失较多生命值";
                case BlockText.H_LifeInfusePotion: return "生命注入剂";
                case BlockText.H_LifeInfusePotionDesc: return "增加{0}点生命值上限";
                case BlockText.H_HealSplash: return "生命溅射";
                case BlockText.H_HealSplashDesc: return "使周围的符文具备治疗效果";
                case BlockText.H_HealSplashDesc1: return "使周围的符文具备更强的治疗效果";
                case BlockText.H_StrongPotion: return "强效治疗药水";
                case BlockText.H_ExtremPotion: return "极效治疗药水";
                case BlockText.H_DelayHealPotion: return "生长激素";
                // Slot {0} is the delay in rounds and {1} the percentage healed. For example, 2
                // and 30 give "2个回合后恢复30%生命值".
                case BlockText.H_DelayHealPotionDesc: return "{0}个回合后恢复{1}%生命值";
                case BlockText.W_NormalAxe: return "挥击";
                case BlockText.W_NormalAxeDesc: return "增加{0}点攻击";
                // A range variant of the axe text, with the minimum in {0} and the maximum in {1}.
                case BlockText.W_NormalAxeDesc2: return "增加{0}到{1}点攻击";
                case BlockText.W_DoubleStrike: return "风怒打击";
                case BlockText.W_DoubleStrikeDesc: return "攻击两次，第二次攻击提供{0}伤害";
                case BlockText.W_SharpStrike: return "锐利打击";
                // Slot {0} is a multiplier followed by "倍", so 1.5 gives "使总攻击力提升到1.5倍".
                case BlockText.W_SharpStrikeDesc: return "使总攻击力提升到{0}倍";
                case BlockText.W_ImpactStrike: return "冲击";
                case BlockText.W_ImpactStrikeDesc: return "击退敌人";
                case BlockText.W_ImpactStrikeDesc1: return "击退并击晕敌人";
                case BlockText.W_BurnBlade: return "燃烧利刃";
                // The slots appear in reverse order, with the per-round damage {1} printed before
                // the duration {0}, so the duration is still the first argument. For example,
                // formatting with 3 and 4 gives "每回合造成4点伤害，持续3回合".
                case BlockText.W_BurnBladeDesc: return "点燃敌人，每回合造成{1}点伤害，持续{0}回合;对已点燃的敌人造成双倍伤害";
                case BlockText.W_FireNova: return "火焰新星";
                case BlockText.W_FireNovaDesc: return "点燃目标周围的敌人";
                case BlockText.W_FireNovaDesc1: return "点燃目标周围更多的敌人";
                case BlockText.W_DragonBreath: return "火龙之息";
                case BlockText.W_DragonBreathDesc: return "攻击前方的敌人，并引爆已经被点燃的敌人";
                case BlockText.W_DragonBreathDesc1: return "攻击前方大范围的敌人，并引爆已经被点燃的敌人";
                case BlockText.W_HeavyHammer: return "破盾重锤";
                // Slot {0} is the percentage of the target's shield removed.
                case BlockText.W_HeavyHammerDesc: return "摧毁目标{0}%的护盾";
                case BlockText.W_JumpAttack: return "蓄力投掷";
                // Slot {0} is how many weapons must be activated in a row before the jump attack
                // is offered.
                case BlockText.W_JumpAttackDesc: return "连续激活{0}个武器后，可进行跳跃攻击";
                case BlockText.W_FatAttack: return "体形优势";
                // The 50% health threshold is fixed text; only the damage bonus percentage in {0}
                // is supplied.
                case BlockText.W_FatAttackDesc: return "当生命值高于50%时，增加{0}%总伤害";
                case BlockText.W_CoinSword: return "一掷千金";
                // Slot {0} is the coins spent and {1} the damage added, both in argument order.
                case BlockText.W_CoinSwordDesc: return "消耗{0}枚金币，增加{1}点伤害";
                case BlockText.W_DeadlyThrow: return "致命投掷";
                case BlockText.W_DeadlyThrowDesc: return "全力进行投掷，忽视护盾";
                case BlockText.W_DeadlyThrowDesc1: return "全力进行投掷，忽视护盾，并击晕目标";
                case BlockText.W_LifeLeech: return "生命吸取";
                // Slot {0} is a percentage of maximum health.
                case BlockText.W_LifeLeechDesc: return "从目标吸取生命，恢复最大生命值的{0}%";
                case BlockText.W_SuperSpear: return "巨人长矛";
                case BlockText.W_SuperSpearDesc: return "投掷巨人长矛，对沿途所有敌人造成伤害";
                case BlockText.W_SuperSpearDesc1: return "投掷巨人长矛，对沿途所有敌人造成伤害并击晕";
                // A BlockText with no case, including each name or description value not mapped
                // above, renders as its identifier. This is how an untranslated rune shows up in
                // the interface.
                default: return text.ToString();
            }
        }

        /// <summary>
        /// 关卡事件
        /// </summary>
        public static string GetEventText(EventText text)
        {
            // Event names and descriptions come in pairs with no slots, so they can be shown as
            // returned without formatting.
            switch (text)
            {
                case EventText.R_Blacksmith: return "铁匠铺";
                case EventText.R_BlacksmithDesc: return "可以升级符文，使其更强大";
                case EventText.R_Bonfire: return "营火";
                case EventText.R_BonfireDesc: return "可以在营火休息，并保存当前进度";
                case EventText.R_RewardChest: return "神秘宝箱";
                case EventText.R_RewardChestDesc: return "里面会有什么呢";
                case EventText.R_TrainingDummy: return "训练假人";
                case EventText.R_TrainingDummyDesc: return "在此刻苦训练，会带来回报";
                case EventText.R_WishingFountain: return "许愿喷泉";
                case EventText.R_WishingFountainDesc: return "神奇的喷泉，快来许个愿吧";
                default: return text.ToString();
            }
        }

        /// <summary>
        /// 一般性文本
        /// </summary>
        public static string GetCommonText(CommonText text)
        {
            // These are mostly fixed labels. Only a few entries, such as Underground, the wishing
            // results and the training results, carry {0} slots.
            switch (text)
            {
                case CommonText.Hp: return "生命值";
                case CommonText.Round: return "回合数";
                case CommonText.Killed: return "击杀";
                case CommonText.Reward: return "奖励";
                case CommonText.Empty: return "空";
                case CommonText.RewardSelect: return "请选择一个奖励";
                case CommonText.Equipped: return "已装备";
                case CommonText.Pick: return "拾取";
                case CommonText.Replace: return "替换";
                case CommonText.Place: return "放置";
                case CommonText.Selected: return "已选取";
                case CommonText.ReplaceSelect: return "请选择一个位置";
                // The same text is returned here as in EventText.R_Bonfire and
                // BuildingText.Bonfire. They are separate literals, so editing one leaves the
                // others unchanged.
                case CommonText.Bonfire: return "营火";
                case CommonText.Close: return "关闭";
                case CommonText.WritingDaring: return "写日记...";
                case CommonText.FixEquipment: return "擦拭装备...";
                case CommonText.SleepAndRest: return "休息...";
                case CommonText.Readytogo: return "准备出发";
                // Upgrade maps to the blacksmith name, not to a word for upgrading. This matches
                // EventText.R_Blacksmith and BuildingText.Blacksmith.
                case CommonText.Upgrade: return "铁匠铺";
                case CommonText.Skip: return "跳过";
                case CommonText.SelectUpgrade: return "请选择升级路径";
                case CommonText.ResultDefeated: return "失败";
                case CommonText.ResultWin: return "胜利";
                case CommonText.Continue: return "继续";
                case CommonText.Back: return "返回";
                case CommonText.GetScore_Boss: return "击杀首领";
                case CommonText.GetScore_Coin: return "获取金币";
                case CommonText.GetScore_Elite: return "击杀精英";
                case CommonText.GetScore_Kills: return "击杀敌人";
                case CommonText.GetScore_Rounds: return "生存回合数";
                case CommonText.GetScore_WinReward: return "获胜奖励";
                case CommonText.GetScore_TotalScore: return "总金币数";
                // The spaces around the slot are part of the text, so floor 3 formats as "地下 3 层".
                case CommonText.Underground: return "地下 {0} 层";
                case CommonText.FinishingMove: return "终结技";
                case CommonText.BlockWound: return "格挡";
                case CommonText.ObstructWound: return "阻碍";
                case CommonText.RestRound: return "剩余回合";
                case CommonText.UnKnow: return "未知";
                // The page marker "(1/2)" is fixed text. StageReward2 carries the matching
                // "(2/2)", and neither takes a page argument.
                case CommonText.StageReward: return "关卡奖励(1/2)";
                case CommonText.WishingFountion: return "许愿喷泉";
                case CommonText.Wishing: return "正在许愿...";
                // Slot {0} is the rise in maximum health. WishingResult_Fail has no slot.
                case CommonText.WishingResult_Success: return "泉水回应了你，生命值上限增加{0}点";
                case CommonText.WishingResult_Fail: return "泉水喷溅了一地，没有发生任何事";
                case CommonText.TrainingDummy: return "训练假人";
                case CommonText.Training: return "正在进行艰苦卓绝的训练...";
                case CommonText.TrainingRs_Fail: return "由于训练方法错误，没有任何效果";
                // The two training results use {0} for the attack or shield-cap gain.
                // TrainingRs_Fail takes no argument.
                case CommonText.TrainingRs_Attack: return "提升了{0}点基础攻击";
                case CommonText.TrainingRs_Defense: return "提升了{0}点护盾上限";
                case CommonText.NotBuilt: return "未建造";
                case CommonText.CurrentBuildingLv: return "当前等级";
                case CommonText.EnterBuilding: return "进入";
                case CommonText.UpgradeBuilding: return "升级";
                case CommonText.UpgradedBuilding: return "已升级";
                case CommonText.UpgradingBuilding: return "升级中";
                case CommonText.Ready: return "准备";
                case CommonText.Start: return "开始";
                case CommonText.Music: return "音乐";
                case CommonText.SoundEffect: return "音效";
                case CommonText.Abandon: return "放弃本局游戏";
                case CommonText.AbandonWarning: return "是否确定放弃本局游戏？这将损失本局游戏的所有进度";
                case CommonText.Quit: return "退出";
                // The warning text says that progress since the last bonfire on the current floor
                // is lost.
                case CommonText.QuitWarning: return "是否确定退出游戏？这将损失本层最近一个营火之后的进度";
                case CommonText.Yes: return "是";
                case CommonText.No: return "否";
                case CommonText.Quitting: return "正在退出...";
                case CommonText.GameDesign: return "游戏设计";
                case CommonText.Program: return "程序/开发";
                case CommonText.UIDesign: return "UI设计/制作";
                case CommonText.SpecialThanks: return "特别感谢";
                case CommonText.Restart: return "开始新游戏";
                case CommonText.RestartWarning: return "是否开始新的冒险？这将放弃正在进行中的冒险";
                case CommonText.Dodge: return "闪避";
                case CommonText.StageReward2: return "关卡奖励(2/2)";
                // Ends with a colon and has no slot, so a count shown after it has to be
                // concatenated, not formatted in.
                case CommonText.StageReward2Select: return "请选择奖励，可选择数:";
                case CommonText.Select: return "选择";
                case CommonText.BreathReady: return "古龙深深的吸了一口气";
                case CommonText.AttackBlock: return "武器符文";
                case CommonText.DefenseBlock: return "护盾符文";
                case CommonText.CoinBlock: return "金币符文";
                case CommonText.PotionBlock: return "治疗符文";
                case CommonText.CanNotReplace: return "不可替换";
                case CommonText.PlayerLevelUp: return "等级提升";
                case CommonText.NewSkill: return "新技能";
                case CommonText.Refresh: return "刷新";
                case CommonText.SelectSkill: return "请选择技能";
                case CommonText.Resist: return "抵抗";
                // Config returns the same word as MenuText.SETTINGS, but from its own literal.
                case CommonText.Config: return "设置";
                case CommonText.PlayerInfo: return "角色信息";
                case CommonText.Level: return "职业等级";
                case CommonText.Exp: return "经验值";
                // Falls back to the identifier, like the other lookups, so an unmapped CommonText
                // never yields an empty string.
                default: return text.ToString();
            }
        }

        /// <summary>
        /// 获取关卡名
        /// </summary>
        public static string GetStageText(StageText text)
        {
            // Each stage enum value maps to its display name. Any other value shows its
            // identifier.
            switch (text)
            {
                case StageText.LearnLand: return "训练场";
                case StageText.CurseCave: return "诅咒洞穴";
                case StageText.ToxicLair: return "剧毒虫穴";
                case StageText.AbandonMine: return "废弃矿洞";
                default: return text.ToString();
            }
        }

        /// <summary>
        /// 获取符文属性
        /// </summary>
        public static string GetBlockAttrText(BlockAttr attr)
        {
            // Only two block attributes have Chinese names here. FinishingMove uses the same text
            // as CommonText.FinishingMove.
            switch (attr)
            {
                case BlockAttr.FinishingMove: return "终结技";
                case BlockAttr.Fixed: return "稳固";
                default: return attr.ToString();
            }
        }

        /// <summary>
        /// 获取BUFF描述
        /// </summary>
        public static string GetBuffText(BuffText text)
        {
            // Buff descriptions are templates like the rune texts. Entries ending in _0 or _O
            // describe what activating the rune grants, while the others describe the active buff.
            switch (text)
            {
                case BuffText.BlockBuffDesc: return "格挡{0}次攻击，减少25%受到的伤害";
                case BuffText.BlockBuffDesc1: return "格挡本回合所有伤害，减少25%受到的伤害";
                // The tenfold detonation damage is literal text. Only the per-round damage {0} is
                // supplied.
                case BuffText.BurnBuffDesc: return "每回合造成{0}点伤害，被引爆则造成10倍的伤害";
                case BuffText.BurnBuffDesc_O: return "激活时造成{0}点伤害";
                case BuffText.CleansingBuffDesc: return "每回合净化一个负面效果";
                case BuffText.FuryBuffDesc: return "增加{0}%的基础攻击，并且每回合受到{1}点伤害";
                // Slot {0} is the healing per round and {1} the percentage of maximum health that
                // caps it.
                case BuffText.HealingBuffDesc: return "每回合恢复{0}点生命值，最多不超过生命值上限的{1}%";
                case BuffText.HealingBuffDesc_0: return "激活时获得恢复效果";
                case BuffText.ObstructBuffDesc: return "阻碍{0}次攻击，减少75%受到的伤害";
                case BuffText.ObstructBuffDesc1: return "阻碍本回合所有伤害，减少75%受到的伤害";
                case BuffText.StunBuffDesc: return "被击晕，无法行动";
                // Slot {0} is the stack count at which the poison detonates.
                case BuffText.BeePoisonBuffDesc: return "蜂毒，叠加到{0}层时引爆，造成大量伤害，并清除所有毒性异常状态；每个回合自然减少一层";
                case BuffText.BeePoisonBuffDesc_0: return "激活时获得蜂毒效果";
                case BuffText.FatigueBuffDesc: return "疲劳毒剂，降低{0}点基础攻击";
                case BuffText.FatigueBuffDesc1: return "疲劳毒剂，降低{0}点攻击力";
                // This is the one template here with three slots: {0} the healing reduction, {1}
                // the detonation stack count and {2} the maximum health lost. A string.Format call
                // needs all three arguments.
                case BuffText.UnhealBuffDesc: return "致命毒剂，降低{0}所有治疗效果，叠加到{1}层时引爆，降低{2}点最大生命值";
                case BuffText.UnhealBuffDesc_0: return "激活时获得致命毒剂效果";
                case BuffText.RafflesiaAimBuffDesc: return "大王花毒剂，你已经被大王花盯上了，叠加到{0}层时，将对你发起致命攻击";
                case BuffText.RafflesiaAimBuffDesc_0: return "激活时获得大王花毒剂效果";
                case BuffText.ThornsBuffDesc: return "反弹{0}%受到的伤害";
                case BuffText.FullPrepareBuffDesc: return "全面戒备，增加护盾值上限";
                case BuffText.DelayHealBuffDesc: return "{0}个回合后恢复{1}点生命值";
                case BuffText.WolfFightBackDesc: return "反击之爪，一次性受到大量伤害就会进行反击";
                case BuffText.WolfGazeBuffDesc: return "发怒了!别被抓到";
                // The escaped \" produces literal quotation marks in the displayed text, so the
                // line shows as quoted speech.
                case BuffText.GhostShiftBuffDesc: return "\"你打不到我，哈哈!快走开\"";
                case BuffText.FrozenBuffDesc: return "冰霜覆盖，有一定几率无法行动";
                case BuffText.FrozenBuffDesc_0: return "冰霜覆盖，无法移动";
                // Slot {0} is the damage threshold above which the shield absorbs.
                case BuffText.FrostShieldBuffDesc: return "冰霜护盾，吸收超过{0}点的伤害";
                case BuffText.DragonFlameClawDesc: return "火龙利爪，能引爆被点燃的目标";
                // Slot {0} is the damage threshold that sets off the fire nova.
                case BuffText.FireShieldBuffDesc: return "烈焰护盾，遭受超过{0}点伤害时引发火焰新星";
                default: return text.ToString();
            }
        }

        /// <summary>
        /// 获取敌人文本
        /// </summary>
        public static string GetEnemyText(EnemyText text)
        {
            // Enemy entries come in name and Desc pairs with no slots. A missing pair member shows
            // its identifier.
            switch (text) {
                case EnemyText.E_LearningSkull: return "瘦弱的骷髅";
                case EnemyText.E_LearningSkullDesc: return "看起来很弱，应该很容易击败";
                case EnemyText.E_FireSkull: return "红眼";
                case EnemyText.E_FireSkullDesc: return "正在燃烧的骷髅";
                case EnemyText.E_Skull: return "骷髅";
                case EnemyText.E_SkullDesc: return "白色的骨头";
                case EnemyText.E_SkullPrince: return "诅咒王子";
                case EnemyText.E_SkullPrinceDesc: return "曾经是一位王子";
                case EnemyText.E_DreadSkull: return "恐怖骷髅";
                case EnemyText.E_DreadSkullDesc: return "令人胆寒";
                case EnemyText.E_PirateSkull: return "海盗骷髅";
                case EnemyText.E_PirateSkullDesc: return "实力强劲的海盗，但是他为什么在这里？";
                case EnemyText.E_DaemonSkull: return "恶魔骷髅";
                case EnemyText.E_DaemonSkullDesc: return "从地狱归来";
                case EnemyText.E_MageSkull: return "亡者法师";
                case EnemyText.E_MageSkullDesc: return "掌握顶尖法术，令人恐惧";
                case EnemyText.E_GiantBee: return "巨型蜜蜂";
                case EnemyText.E_GiantBeeDesc: return "巨大的蜜蜂，看起来有毒";
                case EnemyText.E_WaspCharger: return "黄蜂袭击者";
                case EnemyText.E_WaspChargerDesc: return "看起来很普通的黄蜂，移动迅速";
                case EnemyText.E_BumbleBee: return "大黄蜂";
                case EnemyText.E_BumbleBeeDesc: return "黄蜂首领，能召集其他黄蜂";
                case EnemyText.E_Chompers: return "食人咀嚼者";
                case EnemyText.E_ChompersDesc: return "拥有吞噬一切的大嘴";
                case EnemyText.E_PoisonMushroom: return "剧毒蘑菇";
                case EnemyText.E_PoisonMushroomDesc: return "释放大量毒气";
                case EnemyText.E_RafflesiaSeed: return "大王花苞";
                case EnemyText.E_RafflesiaSeedDesc: return "散发毒气，似乎即将盛开";
                case EnemyText.E_Rafflesia: return "剧毒大王花";
                case EnemyText.E_RafflesiaDesc: return "散发出阵阵恶臭，无法接近";
                case EnemyText.E_Rat: return "矿洞老鼠";
                case EnemyText.E_RatDesc: return "长期生活在矿洞里的老鼠，对金币充满兴趣";
                case EnemyText.E_Bat: return "洞穴蝙蝠";
                case EnemyText.E_BatDesc: return "长期生活在黑暗的矿洞中，可以短距离滑翔";
                case EnemyText.E_Wolf: return "幻想狂狼";
                // The escaped quotes display as quotation marks around the line.
                case EnemyText.E_WolfDesc: return "\"小红帽呢?\"";
                case EnemyText.E_Ghost: return "矿洞幽灵";
                case EnemyText.E_GhostDesc: return "在虚实之间变换";
                case EnemyText.E_RockGolem: return "岩石巨像";
                case EnemyText.E_RockGolemDesc: return "岩石和泥土组成的巨像，具有生命";
                case EnemyText.E_IceGolem: return "冰霜巨像";
                case EnemyText.E_IceGolemDesc: return "全身冒出寒气，似乎要冻结身边的一切";
                case EnemyText.E_DragonStone: return "龙喉结晶";
                case EnemyText.E_DragonStoneDesc: return "冒出寒气，冻结周围的一切";
                case EnemyText.E_FrostDragon: return "冰霜巨龙";
                case EnemyText.E_FrostDragonDesc: return "远古巨龙，浑身冒出寒气，你惊醒了它！";
                case EnemyText.E_FortressGuard: return "要塞守卫";
                case EnemyText.E_FortressGuardDesc: return "究竟是防止外人进入深渊，还是警惕深渊中的东西呢？";
                case EnemyText.E_Executioner: return "骷髅行刑者";
                case EnemyText.E_ExecutionerDesc: return "诅咒王子手下最强力的行刑人，旗舰深渊号的船长";
                case EnemyText.E_Bramble: return "深渊荆棘";
                case EnemyText.E_BrambleDesc: return "长满尖刺，摸上去一定会受伤";
                case EnemyText.E_SmellyRafflesia: return "腐臭大王花";
                case EnemyText.E_SmellyRafflesiaDesc: return "散发腐臭的独特味道，像是吸引着什么";
                case EnemyText.E_FireDragon: return "烈焰古龙";
                case EnemyText.E_FireDragonDesc: return "远古巨龙，全身覆盖着烈焰，它正注视着你!";
                default: return text.ToString();
            }
        }

        /// <summary>
        /// 获取设施描述
        /// </summary>
        public static string GetBuildingText(BuildingText text)
        {
            // Each building has a name entry followed by one description per level, such as Lv1 to
            // Lv9 for WoodHouse. Numbers such as the 10 health, 5 shield and 2 attack are written
            // into the text.
            switch (text)
            {
                case BuildingText.WoodHouse: return "木制小屋";
                case BuildingText.WoodHouseLv1: return "开局时可以获得一个稀有符文";
                case BuildingText.WoodHouseLv2: return "开局时可以随机变化所有符文";
                case BuildingText.WoodHouseLv3: return "开局时，可提升10点生命值上限";
                case BuildingText.WoodHouseLv4: return "开局变化符文时，有一定几率获得升级后的符文";
                case BuildingText.WoodHouseLv5: return "开局时，可提升5点护盾上限";
                case BuildingText.WoodHouseLv6: return "降低变化符文所需的金币数";
                case BuildingText.WoodHouseLv7: return "开局时，可提升2点基础攻击";
                case BuildingText.WoodHouseLv8: return "开局时可携带金币";
                case BuildingText.WoodHouseLv9: return "开局变化符文时,提高出现升级符文的概率";
                case BuildingText.Bonfire: return "营火";
                case BuildingText.BonfireLv1: return "营火可以恢复少量生命值";
                case BuildingText.BonfireLv2: return "营火可以消除所有负面效果";
                case BuildingText.BonfireLv3: return "营火可以恢复大量生命值";
                case BuildingText.BonfireLv4: return "营火可以补充所有护盾";
                case BuildingText.BonfireLv5: return "营火可以恢复所有生命值";
                case BuildingText.BonfireLv6: return "营火可以提升生命值上限";
                case BuildingText.Blacksmith: return "铁匠铺";
                case BuildingText.BlacksmithLv1: return "降低铁匠铺内升级符文的费用";
                case BuildingText.BlacksmithLv2: return "进一步降低铁匠铺内升级符文的费用";
                case BuildingText.BlacksmithLv3: return "铁匠铺内升级符文时，有一定几率只收取极低的费用";
                case BuildingText.WishFountion: return "许愿喷泉";
                case BuildingText.WishFountionLv1: return "提高祈祷的成功率";
                case BuildingText.WishFountionLv2: return "提高祈祷成功后增加的生命值上限";
                case BuildingText.WishFountionLv3: return "祈祷成功后恢复少量生命值";
                case BuildingText.WishFountionLv4: return "进一步提供祈祷的成功率";
                case BuildingText.WishFountionLv5: return "祈祷成功后恢复大量生命值";
                case BuildingText.TrainingDummy: return "训练假人";
                case BuildingText.TrainingDummyLv1: return "提高训练的成功率";
                case BuildingText.TrainingDummyLv2: return "提升训练成果";
                case BuildingText.TrainingDummyLv3: return "训练成功后可同时提升基础攻击力和护盾上限";
                case BuildingText.TrainingDummyLv4: return "进一步提升训练的成功率";
                case BuildingText.TrainingDummyLv5: return "进一步提升训练成果";
                default: return text.ToString();
            }
        }

        /// <summary>
        /// 获取矮人战斗话语
        /// </summary>
        public static string GetDwarfSpeechText(PlayerSpeechText text)
        {
            // Speech lines are grouped by situation, with numbered alternatives under each
            // (LittlePain, Pain, AlmostDead, FullHp, Kill, KillOnDanger, EliteShow, BossShow).
            switch (text)
            {
                case PlayerSpeechText.LittlePain1: return "不痛不痒,哈哈";
                case PlayerSpeechText.LittlePain2: return "就这么点能耐?";
                case PlayerSpeechText.LittlePain3: return "还有更厉害的吗？";
                case PlayerSpeechText.Pain1: return "真疼!";
                case PlayerSpeechText.Pain2: return "你惹火我了!";
                case PlayerSpeechText.Pain3: return "你会付出代价!";
                case PlayerSpeechText.AlmostDead1: return "不要放弃。";
                case PlayerSpeechText.AlmostDead2: return "快不行了...";
                case PlayerSpeechText.AlmostDead3: return "危险！";
                case PlayerSpeechText.FullHp1: return "状态良好";
                case PlayerSpeechText.FullHp2: return "满血!前进！";
                case PlayerSpeechText.Kill1: return "干掉一个";
                case PlayerSpeechText.Kill2: return "尝尝厉害!";
                case PlayerSpeechText.Kill3: return "别小看矮人";
                case PlayerSpeechText.KillOnDanger1: return "绝地反击!";
                case PlayerSpeechText.KillOnDanger2: return "终于击倒一个...";
                case PlayerSpeechText.EliteShow1: return "这个怪物看起来值得一战";
                case PlayerSpeechText.EliteShow2: return "这怪物很强！";
                case PlayerSpeechText.BossShow1: return "我一定能赢";
                case PlayerSpeechText.BossShow2: return "全力出战，小心应对";
                default: return text.ToString();
            }
        }

        /// <summary>
        /// 获取提示文字
        /// </summary>
        public static string GetTipText(TipText text)
        {
            // Tutorial lines are grouped by topic (coin, shield, weapon, health), each numbered
            // from 0. Only the coin and shield entries carry the "Tip" prefix in their enum names.
            switch (text) {
                case TipText.TipCoin0: return "欢迎来到训练场!";
                case TipText.TipCoin1: return "看，周围有好多金币符文";
                case TipText.TipCoin2: return "激活金币符文可以获得金币";
                case TipText.TipCoin3: return "快移动我去激活它们，可一次激活任意个";
                case TipText.TipCoin4: return "很好！再多激活几个试试";
                case TipText.TipCoin5: return "做的不错！";
                case TipText.TipShield0: return "现在我们试试来武装自己";
                case TipText.TipShield1: return "周围有很多护盾符文";
                case TipText.TipShield2: return "激活护盾符文，可以获得护盾";
                case TipText.TipShield3: return "尝试去激活它们，可一次激活任意个";
                case TipText.TipShield4: return "很好，已经获得了一些护盾，再试试";
                case TipText.TipShield5: return "不错，接下来再看看还有什么需要学的";
                case TipText.Weapon0: return "小心！那里出现了一个怪物";
                case TipText.Weapon1: return "天知道它们从哪来的";
                case TipText.Weapon2: return "在攻击怪物时，激活武器符文可以提升攻击力";
                case TipText.Weapon3: return "但是，请注意!";
                case TipText.Weapon4: return "激活武器符文提升的攻击力，只在当前回合有效";
                case TipText.Weapon5: return "准备好了吗，我们来击败这只该死的怪物";
                case TipText.Weapon6: return "没能击败它，伤害不足";
                case TipText.Weapon7: return "至少激活一把武器来击败它";
                case TipText.Weapon8: return "很好！我们打倒它了";
                case TipText.Health0: return "你已经学会如何防守和攻击了";
                case TipText.Health1: return "最后再来学习如何治疗自己";
                case TipText.Health2: return "现在周围有很多治疗符文呢，可以恢复损失的生命值";
                case TipText.Health3: return "试试去激活一些治疗符文";
                case TipText.Health4: return "不错，恢复了不少生命值";
                case TipText.Health5: return "你已经学会了全部的基础知识，让我们开始冒险吧";
                default: return text.ToString();
            }
        }

        /// <summary>
        /// 获取职业等级文本
        /// </summary>
        public static string GetLevelText(LevelText text) {
            // Each level has a Name entry and a Content entry describing its rules. Numbers such
            // as the 3 or 4 rune types are fixed text.
            switch (text) {
                case LevelText.Lv0Name: return "美梦";
                case LevelText.Lv1Name: return "噩梦";
                case LevelText.Lv0Content: return "所有敌人降低生命值和护盾值；至少使用3种类型的普通符文";
                case LevelText.Lv1Content: return "必须使用4种类型的普通符文";
                default: return text.ToString();
            }
        }
        /// <summary>
        /// 获取玩家等级效果
        /// </summary>
        public static string GetPlayerLevelEffectText(PlayerLevelEffectText text) {
            // Most player-level effects take one {0}. Where a % follows the slot, pass a whole
            // percentage, so 10 gives "有10%的概率".
            switch (text) {
                case PlayerLevelEffectText.DefaultExpGetNum: return "连续激活{0}个或更多符文，可获取经验值";
                case PlayerLevelEffectText.ReduceDmgOnShield: return "在有护盾时减少{0}点伤害";
                case PlayerLevelEffectText.BlockOnShield: return "在有护盾时，有{0}%的概率激活格挡";
                case PlayerLevelEffectText.ImproveRangeDmg: return "远程攻击时，增加{0}点基础攻击伤害";
                case PlayerLevelEffectText.ExtraCoin: return "激活金币符文时，有{0}%的几率获取额外一枚金币";
                case PlayerLevelEffectText.ObstructOnShield: return "在有护盾时，有{0}%的概率激活阻碍";
                case PlayerLevelEffectText.HealOnShield: return "激活护盾符文时，有{0}%的几率恢复生命值";
                // RareLimit, EpicLimit and Reborn take no arguments. Reborn's 20% and
                // once-per-battle rule are written into the text.
                case PlayerLevelEffectText.RareLimit: return "提高稀有符文同时上场的数量";
                case PlayerLevelEffectText.EpicLimit: return "提高精英符文同时上场的数量";
                case PlayerLevelEffectText.CleanseOnHeal: return "激活治疗符文时，有{0}%的几率驱散负面效果";
                case PlayerLevelEffectText.ResistDebuff: return "有{0}%的几率抵抗负面效果";
                case PlayerLevelEffectText.Reborn: return "濒临死亡时，恢复20%生命值，每局战斗仅可触发一次";
                case PlayerLevelEffectText.DodgeOnRange: return "在有护盾时，有{0}%的几率躲避远程攻击";
                case PlayerLevelEffectText.ImproveDmgToElite: return "攻击精英级别怪物时，增加{0}%的伤害";
                case PlayerLevelEffectText.ImproveDmgToBoss: return "攻击头目级别怪物时，增加{0}%的伤害";
                default: return text.ToString();
            }
        }
        /// <summary>
        /// 获取游戏语言
        /// </summary>
        public static Language GetLanguage()
        {
            // Returns Chinese unconditionally. No setting is read and no other branch exists,
            // which fits the Chinese-only literals in the lookups above.
            return Language.Chinese;
        }

        /// <summary>
        /// 获取字体
        /// </summary>
        public static Font GetFont()
        {
            // Reads the font through the GameManager singleton, so it only works once
            // GameManager.Instance is set. If Instance is null, this member access throws a
            // NullReferenceException.
            return GameManager.Instance.ChineseFont;
        }
    }
}
