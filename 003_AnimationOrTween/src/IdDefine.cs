using UnityEngine;

/// <summary>
/// Values start at 1 and rise by one in declaration order: ACTOR_JOB is 2, ACTOR_LEVEL 3,
/// ACTOR_ATTR_HP 6, ACTOR_ATTR_LVL_UP_COSTNUM 33. Inserting or reordering members renumbers every
/// later one, so new members belong at the end.
/// </summary>
public enum ACTOR_ATTR_ID
{
    ACTOR_ATTR_ID = 1,
    ACTOR_JOB,
    ACTOR_LEVEL,
    /// <summary>
    /// 是否激活,1为激活
    /// </summary>
    ACTOR_ATTR_ISENABLE,
    /// <summary>
    /// 出战顺序.1,2,3
    /// </summary>
    ACTOR_ATTR_BATTLESEQUENCE,
    /// <summary>
    /// 当前血量
    /// </summary>
    ACTOR_ATTR_HP,
    /// <summary>
    /// 当前MP
    /// </summary>
    ACTOR_ATTR_MP,
    /// <summary>
    /// 当前RAGE值
    /// </summary>
    ACTOR_ATTR_RAGE,
    /// <summary>
    /// 对应要变换的角色id
    /// </summary>
    ACTOR_ATTR_CUR_FASHION_ID,
    /// <summary>
    /// 盾牌值
    /// </summary>
    ACTOR_ATTR_SHIELD,
    /// <summary>
    /// 血量上限
    /// </summary>
    ACTOR_ATTR_HEALTH_MAX,
    /// <summary>
    /// MP上限
    /// </summary>
    ACTOR_ATTR_MANA_MAX,
    /// <summary>
    /// 怒气上限
    /// </summary>
    ACTOR_ATTR_ANGER_MAX,
    /// <summary>
    /// 血量回复(每秒)
    /// </summary>
    ACTOR_ATTR_HP_RECOVER,
    /// <summary>
    /// mp回复(每秒)
    /// </summary>
    ACTOR_ATTR_MP_RECOVER,
    /// <summary>
    /// 怒气回复(每秒)？
    /// </summary>
    ACTOR_ATTR_ANGER_RECOVER,
    /// <summary>
    /// 攻击
    /// </summary>
    ACTOR_ATTR_ATTACK,
    /// <summary>
    /// 战斗力
    /// </summary>
    ACTOR_ATTR_FIGHTING,
    /// <summary>
    /// 暴击
    /// </summary>
    ACTOR_ATTR_CRIT,
    /// <summary>
    /// 暴击倍数
    /// </summary>
    ACTOR_ATTR_CRIT_TIMES,
    /// <summary>
    /// 抵抗暴击
    /// </summary>
    ACTOR_ATTR_CRIT_DEFENSE,
    /// <summary>
    /// 命中
    /// </summary>
    ACTOR_ATTR_HITREC,
    /// <summary>
    /// 闪避
    /// </summary>
    ACTOR_ATTR_HIT_DEF,
    /// <summary>
    /// 防御
    /// </summary>
    ACTOR_ATTR_DEFENCE,
    /// <summary>
    /// 攻击速度
    /// </summary>
    ACTOR_ATTR_ATTACKSPEED,
    /// <summary>
    /// 移动速度
    /// </summary>
    ACTOR_ATTR_MOVESPEED,
    /// <summary>
    /// 怪物类型
    /// </summary>
    ACTOR_ATTR_MONSTER_TYPE,
    /// <summary>
    /// 攻击类型
    /// </summary>
    ACTOR_ATTR_ATTACK_TYPE,
    /// <summary>
    /// 攻击间隔时间
    /// </summary>
    ACTOR_ATTR_ATTACK_INTERVAL,
    /// <summary>
    /// 发现玩家的距离
    /// </summary>
    ACTOR_ATTR_ALERT_DISTANCE,
    /// <summary>
    /// 警戒范围
    /// </summary>
    ACTOR_ATTR_ALERT_AREA,
    /// <summary>
    /// 升级花费货币类型
    /// </summary>
    ACTOR_ATTR_LVL_UP_COSTTYPE,
    /// <summary>
    /// 升级花费货币数量
    /// </summary>
    ACTOR_ATTR_LVL_UP_COSTNUM,
    ACTOR_ATTR_XP,
    ACTOR_ATTR_ATTACK_DISTANCE,
    ACTOR_ATTR_FIGHT_PREP_WEAPON,
}

/// <summary>
/// Implicit values 0 to 3; an unset field defaults to 0, which is Normal.
/// </summary>
public enum AIAcitonType
{
    Normal,         //随机游走
    Near,           //靠近(跟随、靠近一个点。。)
    Leave,          //离开(逃避、远离一个点。。)
    Eavsion,        //攻击前闪避，
}

    /// <summary>
    /// Empty is 0, so an unset state reads as Empty; the values run to sprint at 8, which shifts if
    /// a member is inserted before it.
    /// </summary>
    public enum ActStateType
    {
        Empty,
        Idle,
        Run,
        Attack,
        BeHit,
        Dead,
        FallDown,
        StandUP,

        sprint,
    }


    /// <summary>
    /// 动画类型枚举
    /// </summary>
    public enum AnimationType
    {
        /// <summary>
        /// 攻击动作
        /// </summary>
        Fight = 94,
        /// <summary>
        /// 血量动作
        /// </summary>
        AttributeHP = 95,
        /// <summary>
        /// 防御加
        /// </summary>
        AttributeFY = 97,
        /// <summary>
        /// 攻击加
        /// </summary>
        AttributeGJ = 96,
    }


    /// <summary>
    /// 音效枚举，与音效表ID对应 保持一致
    /// </summary>
    public enum AudioEnum
    {
        /// <summary>  
        /// 主界面BGM
        /// </summary>  
        Zhujiemian = 100000,
        /// <summary>  
        /// 舞馆战斗BGM
        /// </summary>  
        Fight_WuGuan = 100001,
        /// <summary>  
        /// 后山战斗BGM
        /// </summary>  
        Fight_HouShan = 100002,
        /// <summary>  
        /// 草原战斗BGM
        /// </summary>  
        Fight_CaoYuan = 100003,
        /// <summary>  
        /// 草地城战斗BGM
        /// </summary>  
        Fight_CaoCheng = 100004,
        /// <summary>  
        /// boss战斗BGM
        /// </summary>  
        Fight_Boss = 100005,

        #region 一组 UI按钮音效
        /// <summary>  
        /// UI点击
        /// </summary>  
        Button = 200000,
        /// <summary>  
        /// UI弹出
        /// </summary>  
        OpenWindow = 200001,
        /// <summary>  
        /// UI关闭
        /// </summary> 
        CloseWindow = 200002,
        /// <summary>  
        /// 奖励弹窗
        /// </summary>  
        RewardWindow = 200003,
        #endregion

        #region 二组 升级功能音效

        /// <summary>  
        ///     技能升级
        /// </summary>  
        Skill_Upgrade = 200010,
        /// <summary>  
        ///      强化武器
        /// </summary>  
        Weapon_Upgrade = 200020,
        /// <summary>  
        ///     精炼武器
        /// </summary>  
        Weapon_Refine = 200021,
        /// <summary>  
        /// 强化角色
        /// </summary>  
        Character_Upgrade = 200030,
        /// <summary>  
        ///   强化装备
        /// </summary>  
        Equipment_Upgrade = 200040,

        #region 三组 5个角色麦萌语音
        /// <summary>  
        /// 赵子轩
        /// </summary>  
        ZZX_Maimeng1 = 200050,
        /// <summary>
        /// Each character's voice lines take seven consecutive IDs from a base, as 200050 to 200056
        /// here; the bases are 10 apart, leaving three spare IDs per character.
        /// </summary>
        ZZX_Maimeng2 = 200051,
        ZZX_Maimeng3 = 200052,
        ZZX_Maimeng4 = 200053,
        ZZX_Maimeng5 = 200054,
        ZZX_Maimeng6 = 200055,
        ZZX_Maimeng7 = 200056,

        /// <summary>  
        /// 小粹
        /// </summary>  
        CRQ_Maimeng1 = 200060,
        CRQ_Maimeng2 = 200061,
        CRQ_Maimeng3 = 200062,
        CRQ_Maimeng4 = 200063,
        CRQ_Maimeng5 = 200064,
        CRQ_Maimeng6 = 200065,
        CRQ_Maimeng7 = 200066,

        /// <summary>  
        /// 芳芳
        /// </summary>  
        FF_Maimeng1 = 200070,
        FF_Maimeng2 = 200071,
        FF_Maimeng3 = 200072,
        FF_Maimeng4 = 200073,
        FF_Maimeng5 = 200074,
        FF_Maimeng6 = 200075,
        FF_Maimeng7 = 200076,

        /// <summary>  
        /// ElAiSaiSi
        /// </summary>  
        BB_Maimeng1 = 200080,
        BB_Maimeng2 = 200081,
        BB_Maimeng3 = 200082,
        BB_Maimeng4 = 200083,
        BB_Maimeng5 = 200084,
        BB_Maimeng6 = 200085,
        BB_Maimeng7 = 200086,

        /// <summary>  
        /// 小丁丁
        /// </summary>  
        XDD_Maimeng1 = 200090,
        XDD_Maimeng2 = 200091,
        XDD_Maimeng3 = 200092,
        XDD_Maimeng4 = 200093,
        XDD_Maimeng5 = 200094,
        XDD_Maimeng6 = 200095,
        XDD_Maimeng7 = 200096,
        #endregion

        /// <summary>  
        /// 挑战胜利
        /// </summary>  
        Settle_Win = 200100,
        /// <summary>  
        /// 挑战失败
        /// </summary>  
        Settle_Lost = 200101,
	    /// <summary>
	    /// Settlement sounds continue consecutively from Settle_Lost (200101) up to 200106.
	    /// </summary>
	    Settle_Jet = 200102,
        Settle_Fire = 200103,
        Settle_Star = 200104,
        Settle_FilpCard = 200105,
        Settle_AddHp = 200106,
        #endregion

        #region 三组 5个角色音效
        /// <summary>  
        ///  ZZX音效-走路
        /// </summary>  
        ZZX_FootStep = 300000,
        /// <summary>  
        ///  ZZX音效-普通攻击
        /// </summary>  
        ZZX_Attack1 = 300001,
        /// <summary>
        /// Character effect blocks start 30 apart: 300000, 300030, 300060, 300090, 300120. Within a
        /// block, Attack1 to Attack3 are base+1 to +3, Skill1 to Skill3 +4 to +6, Shape +7, Die +8,
        /// Behit +9 and StandUp +10, e.g. CRQ_StandUp is 300030 + 10 = 300040.
        /// </summary>
        ZZX_Attack2 = 300002,
        ZZX_Attack3 = 300003,
        /// <summary>  
        ///  ZZX音效-技能释放
        /// </summary>  
        ZZX_Skill1 = 300004,
        ZZX_Skill2 = 300005,
        ZZX_Skill3 = 300006,
        /// <summary>  
        ///  ZZX音效-变身
        /// </summary>  
        ZZX_Shape = 300007,

        /// <summary>  
        ///  ZZX音效-死亡
        /// </summary>  
        ZZX_Die = 300008,

          /// <summary>  
        ///  ZZX音效-被击
        /// </summary>  
        ZZX_Behit = 300009,

        /// <summary>  
        ///  ZZX音效-站起
        /// </summary>  
        ZZX_StandUp = 300010,

        /// <summary>  
        ///  CRQ音效-走路
        /// </summary>  
        CRQ_FootStep = 300030,
        /// <summary>  
        ///  CRQ音效-普通攻击
        /// </summary>  
        CRQ_Attack1 = 300031,
        CRQ_Attack2 = 300032,
        CRQ_Attack3 = 300033,

        /// <summary>  
        ///  CRQ音效-技能释放
        /// </summary>  
        CRQ_Skill1 = 300034,
        CRQ_Skill2 = 300035,
        CRQ_Skill3 = 300036,
        /// <summary>  
        ///  CRQ音效-变身
        /// </summary>  
        CRQ_Shape = 300037,

        /// <summary>  
        ///  CRQ音效-死亡
        /// </summary>  
        CRQ_Die = 300038,

        /// <summary>  
        ///  CRQ音效-被击
        /// </summary>  
        CRQ_Behit = 300039,

        /// <summary>  
        ///  CRQ音效-站起
        /// </summary>  
        CRQ_StandUp = 300040,

        /// <summary>  
        ///  FF音效-走路
        /// </summary>  
        FF_FootStep = 300060,
        /// <summary>  
        ///  FF音效-普通攻击
        /// </summary>  
        FF_Attack1 = 300061,
        FF_Attack2 = 300062,
        FF_Attack3 = 300063,

        /// <summary>  
        ///  FF音效-技能释放
        /// </summary>  
        FF_Skill1 = 300064,
        FF_Skill2 = 300065,
        FF_Skill3 = 300066,
        /// <summary>  
        ///  FF音效-变身
        /// </summary>  
        FF_Shape = 300067,

        /// <summary>  
        ///  FF音效-死亡
        /// </summary>  
        FF_Die = 300068,

        /// <summary>  
        ///  FF音效-被击
        /// </summary>  
        FF_Behit = 300069,

        /// <summary>  
        ///  FF音效-站起
        /// </summary>  
        FF_StandUp = 300070,

        /// <summary>  
        ///  XDD音效-走路
        /// </summary>  
        XDD_FootStep = 300090,
        /// <summary>  
        ///  XDD音效-普通攻击
        /// </summary>  
        XDD_Attack1 = 300091,
        /// <summary>
        /// Effect blocks put XDD (300090) before BB (300120) while voice IDs put BB (200080) before
        /// XDD (200090), so a character's effect base cannot be worked out from its voice base.
        /// </summary>
        XDD_Attack2 = 300092,
        XDD_Attack3 = 300093,

        /// <summary>  
        ///  XDD音效-技能释放
        /// </summary>  
        XDD_Skill1 = 300094,
        XDD_Skill2 = 300095,
        XDD_Skill3 = 300096,
        /// <summary>  
        ///  XDD音效-变身
        /// </summary>  
        XDD_Shape = 300097,

        /// <summary>  
        ///  XDD音效-死亡
        /// </summary>  
        XDD_Die = 300098,

        /// <summary>  
        ///  XDD音效-被击
        /// </summary>  
        XDD_Behit = 300099,

        /// <summary>  
        ///  XDD音效-站起
        /// </summary>  
        XDD_StandUp = 300100,

        /// <summary>  
        ///  BB音效-走路
        /// </summary>  
        BB_FootStep = 300120,
        /// <summary>  
        ///  BB音效-普通攻击
        /// </summary>  
        BB_Attack1 = 300121,
        BB_Attack2 = 300122,
        BB_Attack3 = 300123,

        /// <summary>  
        ///  BB音效-技能释放
        /// </summary>  
        BB_Skill1 = 300124,
        BB_Skill2 = 300125,
        BB_Skill3 = 300126,
        /// <summary>  
        ///  BB音效-变身
        /// </summary>  
        BB_Shape = 300127,

        /// <summary>  
        ///  BB音效-死亡
        /// </summary>  
        BB_Die = 300128,

        /// <summary>  
        ///  BB音效-被击
        /// </summary>  
        BB_Behit = 300129,

        /// <summary>  
        ///  BB音效-站起
        /// </summary>  
        BB_StandUp = 300130,

        /// <summary>  
        ///  捡金币悬浮物
        /// </summary>  
        Pick_Coin = 300150,
        /// <summary>  
        ///  捡道具悬浮物
        /// </summary>  
        Pick_Prop = 300151,
        /// <summary>  
        ///  出怪 
        /// </summary>  
        Enemy_Show = 300152,
        /// <summary>  
        ///  出现黄色 感叹号 
        /// </summary>  
        Enemy_Out = 300153,
        /// <summary>  
        ///  得到BUFF 
        /// </summary>  
        Got_Buff = 300154,
        /// <summary>
        /// Pickup and encounter sounds start at 300150, past BB_StandUp at 300130, the highest
        /// character effect ID.
        /// </summary>
        EAT_DRAG = 300155,

        #endregion

        #region 四组 怪物音效
        /// <summary>  
        /// 怪物层  攻击1
        /// </summary>  
        Enemy_Attack = 300180,
        /// <summary>  
        /// 怪物层 技能1
        /// </summary>  
        Enemy_Skill = 300181,
        #endregion
    }


    /// <summary>
    /// 弹道碰撞体类型，当前类型均以 攻击者自身所在坐标为起点，攻击者面对的方向为Z轴正方向，求解目标点与碰撞体相交情况
    /// </summary>
    public enum BulletColliderType
    {
        /// <summary>
        /// 矩形
        /// 长Z、高Y、宽X
        /// </summary>
		Box, 
        /// <summary>
        /// 圆形
        /// r
        /// </summary>
        Sphericity,
        /// <summary>
        /// 圆柱形
        /// long, r
        /// </summary>
		Cylindric,
        /// <summary>
        /// 空心圆柱
        /// long, r1, r2
        /// </summary>
		Ring,
        /// <summary>
        /// 2D 扇形
        /// l(长度), a（角度）
        /// </summary>
		FlatSector, 
        /// <summary>
        /// 球片
        /// l(长度), a（角度）
        /// </summary>
		SpherSector,
        /// <summary>
        /// 环形扇面
        /// l(长度), r1, r2, a(角度)
        /// </summary>
		RingSctor,
        /// <summary>
        /// 自定义碰撞区域
        /// </summary>
		Custom,
    }

    /// <summary>
    /// 创建子弹的条件
    /// </summary>
    public enum CreateBulletType
    {
        /// <summary>
        /// 隔固定时间创建一次
        /// </summary>
        TimeInterval, 
        /// <summary>
        /// 创建一次后进入销毁
        /// </summary>
        OnceDestroy,
        /// <summary>
        /// 某个特定的时间创建一次
        /// </summary>
        OnceInTime,
        /// <summary>
        /// 当碰撞时创建一次
        /// </summary>
        OnceCollide,
    }

    /// <summary>
    /// 子弹销毁条件
    /// </summary>
    public enum BulletDestroyType
    {
        /// <summary>
        /// The first three are plain values 0 to 2 and use only the low two bits; WhenTimeout,
        /// WhenDistance and Always are bits 2, 3 and 4 (4, 8, 16). One of the first three can be
        /// combined with any of the later ones, e.g. WhenCollide | WhenTimeout = 6. WhenCollideAny
        /// is 0, so a bit test cannot detect it; it shows only as the low two bits being 0.
        /// </summary>
        WhenCollideAny		= 0, //任意碰撞
        WhenCollidePeople   = 1, //碰到人
        WhenCollide			= 2, //碰中目标销毁
        WhenTimeout			= 1<<2, //超时销毁
        WhenDistance		= 1<<3,
        Always				= 1<<4, //永生
    }
    
    /// <summary>
    /// 子弹移动方式
    /// </summary>
    public enum BulletMoveType
    {
        //位置
        None				= 0,
        /// <summary>
        /// Position modes take the low two bits and Rotate has its own bit (4), so one position
        /// mode combines with rotation, e.g. Line | Rotate = 5. Line | Expand = 3 names neither
        /// mode.
        /// </summary>
        Line				= 1,
        Expand				= 2, //扩散移动
        
        //旋转
        Rotate				= 4,
        
        /// <summary>
        /// Bit 16 (65536), clear of the position and rotation bits.
        /// </summary>
        Custom				= 1<<16, //自定义
    }

    public enum CharacterType
    {
        /// <summary>
        /// Hero is 0, so an unset field reads as Hero; Any (3) stands for every kind at once rather
        /// than one actor's kind.
        /// </summary>
        Hero = 0,       //主角
        Enemy,          //敌人
        NpcPlayer,      //其他NPC玩家
        Any,            //特指任何人
    }

    /// <summary>
    /// 配置文件列表
    /// </summary>
    public enum ConfigResType
    {
        Skill = 0,              //技能
        Bullet,                 //子弹
        ShiftClip,
        Qte,
        RadarMap,               //雷达地图配置
        /// <summary>
        /// Max equals the count of the entries above it (5) only while it stays last and all values
        /// stay implicit from 0.
        /// </summary>
        Max,
    }

    /// <summary>
    /// 消耗类型
    /// </summary>
    public enum CostType
    {
        /// <summary>
        /// No member is 0, so default(CostType) names neither HP nor MP.
        /// </summary>
        HP = 1,
        MP,
    }

public enum EquipmentPart
{
    /// <summary>
    /// Parts start at 1 (Weapon is 6); 0 names no part.
    /// </summary>
    Head = 1,
    Cloth,
    Belt,
    Shoe,
    Body,
    Weapon,
}

public enum GiftType
{
    GrowUp = 0, //成长礼包
    FiveGuard = 1, //五星守卫
    Supreme = 2, //至尊礼包
    Activity = 3, //活动礼包
    Super = 4, //超值礼包
    Battle = 5, //战斗礼包
}

public enum GuideEnum
{
    /// <summary>
    /// NULL (-1) means no step; real steps run 1 to 18, so the default value 0 also names none of
    /// them.
    /// </summary>
    NULL = -1,
    CHAR_UPGRADE_TO_2 = 1, //角色等级升至2
    CHAR_UPGRADE_TO_3 = 2, //角色等级升至3
    CHAR_UPGRADE_TO_4 = 3, //角色等级升至4
    GO_TO_LEVEL_1 = 4, //前往关卡1-1
    GO_TO_LEVEL_2 = 5, //前往关卡1-2
    GO_TO_LEVEL_3 = 6, //前往关卡1-3
    GO_TO_LEVEL_4 = 7, //前往关卡1-4
    WEAPON_ENHANCE = 8, //武器强化
    GO_TO_ELITE = 9, //进入精英关卡
    WEAPON_REFINE = 10, //武器精炼
    SETTLE_REWARD = 11, //关卡结算自动领取奖励
    BATTLE_ANGRY_SHAPE = 12, //战斗中怒气变身
    BATTLE_OP = 13, //战斗界面操作引导
    BATTLE_AUTO = 14, //战斗界面自动战斗引导
    EQUIP_UPGRADE = 15, //装备强化引导
    SKILL_UPGRADE = 16, //技能升级引导
    AWARD_BOX = 17, //打开宝箱获取奖励
    FOOD_BUTTON = 18, //暂停界面查看食谱
    tupo = 19,
    jiuren = 20,
    hongbao = 21,
    bobi = 22,
}

public enum GuideType
{
    BUTTON_FORCE = 1, // 强制按钮
    BUTTON_UN_FORCE = 2, //非强制
    HIGHLIGHT = 3, //高光
    DIALOGUE = 4, //对话
    SLIDE = 5, //滑动
    DRAG = 6,  //拖拽
    HOLE = 7,  //空洞
}

    /// <summary>
    /// Starts at 1; a zero value names no item type.
    /// </summary>
    public enum ItemType
    {
        //道具
        Prop = 1,
        //装备
        Equipment = 2,
        //其他类型
        Other = 3,
    }

public enum MoneyType
{
    /// <summary>
    /// None is 100, not 0, so an unset MoneyType (0) is not None.
    /// </summary>
    Gold = 1,
    Zuan = 2,
    RMB = 3,
    Power = 4,
    None = 100,
}

public enum PlayType
{
    Hero = 0,
    Enemy = 1,
}

/// <summary>
/// 道具表里重要的ID
/// </summary>
public enum PropType
{

    /// <summary>
    /// These must equal the IDs in the prop table; they are declared out of numeric order, Jewel
    /// (1010000) being below Gold.
    /// </summary>
    Prop_Gold = 1020000,
    Prop_Jewel = 1010000,

    Prop_Stone = 1043610,

    Prop_EliteTickets = 1041510,

    Prop_Lollipop = 1041210,

    Prop_FiveLingShi = 1041710,
}

/// <summary>
/// 玩家储存ID
/// </summary>
public static class PlayerPrefID
{
    /// <summary>
    /// The stored key string differs from the constant's name; changing any of these strings leaves
    /// data saved under the old key unread.
    /// </summary>
    public const string PlayerOwnHeroList = "PlayerCharacterID";

    public const string PlayerOwnSkillList = "PlayerOwnSkillListID";

    public const string PlayerCommonItemID = "PlayerCommonItemID";

    public const string PlayerEquipsID = "PlayerEquipsID";

    public const string PlayerTest = "PlayerTest";

    public const string AllLevelData = "AllLevelData";

    public const string PlayerSigninData = "PlayerSigninData";

    //引导的数据
    public const string PlayerGuideData = "PlayerGuideData";
}

/// <summary>
/// 消息ID
/// </summary>
public static class MessageID
{
    /// <summary>
    /// IDs are grouped by range: 100s common, 200s guide, 300 gift bag, 400s system state, 500s
    /// battle display, 800s payment, 1001 to 1003 remote, 120000s battle, 130000s character,
    /// 140000s player, 10000001 local. The compiler does not check values for uniqueness, so a new
    /// ID must avoid every existing one.
    /// </summary>
    public const int MSG_LOCAL_PRE_SWITCH_SCENE = 10000001;
    public const int MSG_LOCAL_LEVEL_GAMING = 10000002;
    public const int MSG_LOCAL_LEVEL_CHOOSE = 10000003;

    public const int MSG_REMOTE_NETWORK_OFFLINE = 1001;
    public const int MSG_REMOTE_LOGIN_GAME_SERVER_FAILD = 1002;
    public const int MSG_REMOTE_SERVER_HEART_BEAT = 1003;

    public const int MSG_CHARACTER_UPGRADE_LEVEL = 130000;
    public const int MSG_HERO_CHANGE_FIGHTING = 130001;

    public const int MSG_PLAYER_CHANGEL_BATTLE_HERO = 140000;
    public const int MSG_PLAYER_CHANGE_SHOW_MAINCITY_AVATAR = 140001;
    public const int MSG_PLAYER_CHANGE_VIP_LEVEL = 140002;

    public const int MSG_BATTLE_SPAWN_MONSTER = 120000;
    public const int MSG_BATTLE_DOOR_APPEAR = 120001;
    public const int MSG_BATTLE_DOOR_DISAPPEAR = 120002;
    public const int MSG_BATTLE_MONSTER_DEAD = 120003;
    public const int MSG_BATTLE_WAYPOINT_SHOW = 120004;
    public const int MSG_BATTLE_WAYPOINT_IN = 120005;
    public const int MSG_BATTLE_MONSTER_ALL_DEAD = 120006;
    public const int MSG_BATTLE_BUFF_SHOW = 120007;
    public const int MSG_BATTLE_BUFF_IN = 120008;
    public const int MSG_BATTLE_UPDATE_COM = 120009;
    public const int MSG_BATTLE_LEVEL_ID = 120010;
    public const int MSG_BATTLE_ROLE_DEAD = 120011;
    public const int MSG_BATTLE_UPDATE_HP = 120012;
    public const int MSG_BATTLE_UPDATE_MP = 120013;
    public const int MSG_BATTLE_UPDATE_RAGE = 120014;
    public const int MSG_BATTLE_UPDATE_BOSSHP = 120015;
    public const int MSG_BATTLE_NEXT_TRIGGER_CENTER = 120016;
    public const int MSG_BATTLE_CHANGE_HERO = 120017;
    public const int MSG_BATTLE_KILL_MONSTER = 120018;
    public const int MSG_BATTLE_HERO_DEAD = 120019;
    public const int MSG_BATTLE_SCENE_INITED = 120020;
    public const int MSG_BATTLE_CREATE_ENEMY_FINISH = 120021;
    public const int MSG_BATTLE_HERO_RELIVE = 120022;
    public const int MSG_BATTLE_TARGET_REFRESH = 120023;
    public const int MSG_BATTLE_GAME_OVER = 120024;

    public const int MSG_COMMON_CHANGE_SCENE = 100;
    public const int MSG_COMMON_GOTO_MAINCITY = 101;
    public const int MSG_COMMON_GOLD_CHANGE = 102;
    public const int MSG_COMMON_ZUAN_CHANGE = 103;
    public const int MSG_COMMON_POWER_CHANGE = 104;
    public const int MSG_COMMON_MAIN_UI_CLOSE = 105;

    public const int MSG_GUIDE_SEQ_SHOULD_CONTINUE = 200;
    public const int MSG_GUIDE_SEQ_SHOULD_REDO = 201;
    public const int MSG_GUIDE_GUI_SHOULD_JUMP = 202;
    public const int MSG_GUIDE_SEQ_DOING = 203;
    public const int MSG_GUIDE_SEQ_FINISH = 204;

    public const int MSG_GIFTBAG_SOLDED = 300;

    public const int MSG_UPDATE_SYSTEM_STATE = 400;
    public const int MSG_NEW_HERO_STATE = 401;

    public const int MSG_PAY_RESULT_SUC = 800;
    public const int MSG_GET_EXCHANGE_BACK = 801;

    public const int MSG_BATTLE_SHOW_PROPINFO = 500;
    public const int MSG_BATTLE_SHOW_GOSPRITE = 501;
    public const int MSG_BATTLE_SHOW_FIGHTUP = 502;
}
