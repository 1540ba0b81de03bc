/*
 * Holds the string names sent with click and spending analytics events, plus lookup tables that
 * turn numeric ids into those names. Click and screen names are used as they stand. The four
 * dictionaries map an item id, hero id or skin id to one of the spending names declared above
 * them. Everything is static, so callers read the fields directly without an instance. The fields
 * are neither const nor readonly, so an assignment anywhere changes the value for every later
 * reader.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AnalyticsEvent
{

    //点击
    public static String CLICK_MAIN_ZHUZHUXIA = "main_zhuzhuxia";
    public static String CLICK_MAIN_CHAOREN = "main_chaoren";
    public static String CLICK_MAIN_FEIFEI = "main_feifei";
    public static String CLICK_MAIN_DAIDAI = "main_daidai";
    public static String CLICK_MAIN_JIESUO = "main_jiesuo";

    public static String CLICK_HERO_BATTLE = "hero_battle";
    public static String CLICK_HERO_BUTTON = "hero_button";
    public static String CLICK_HERO_BOBI = "hero_bobi";
    public static String CLICK_HERO_DAIDAI = "hero_daidai";
    public static String CLICK_HERO_FEIFEI = "hero_feifei";
    public static String CLICK_HERO_CHAOREN = "hero_chaoren";
    public static String CLICK_HERO_ZHUZHUXIA = "hero_zhuzhuxia";

    public static String CLICK_ARM_BUTTON = "arm_button";
    public static String CLICK_ARM_STRENG = "arm_streng";
    public static String CLICK_ARM_REFINE = "arm_refine";
    public static String CLICK_ARM_PREVIEW = "arm_preview";

    public static String CLICK_EQUIP_BUTTON = "equip_button";
    public static String CLICK_EQUIP_HEML = "equip_heml";
    public static String CLICK_EQUIP_BELT = "equip_belt";
    public static String CLICK_EQUIP_BREAST = "equip_breast";
    public static String CLICK_EQUIP_BOOT = "equip_boot";

    public static String CLICK_SKILL_BUTTON = "skill_button";
    /// <summary>
    /// The four skill slots and their previews use the numbered forms skill_1 to skill_4 and
    /// skill_pre_1 to skill_pre_4, so slot n ends in n.
    /// </summary>
    public static String CLICK_SKILL_FRIST = "skill_1";
    public static String CLICK_SKILL_SECOND = "skill_2";
    public static String CLICK_SKILL_THRID = "skill_3";
    public static String CLICK_SKILL_FOURTH = "skill_4";
    public static String CLICK_SKILL_PREVIEW_FRIST = "skill_pre_1";
    public static String CLICK_SKILL_PREVIEW_SECOND = "skill_pre_2";
    public static String CLICK_SKILL_PREVIEW_THRID = "skill_pre_3";
    public static String CLICK_SKILL_PREVIEW_FOURTH = "skill_pre_4";

    public static String CLICK_BATTLE_BUTTON = "battle_button";
    public static String CLICK_BATTLE_NORMAL = "battle_normal";
    public static String CLICK_BATTLE_HARD = "battle_hard";
    public static String CLICK_BATTLE_REWARD_BUTTON = "battle_reward_button";
    public static String CLICK_BATTLE_REWARD = "battle_reward";

    public static String CLICK_SHOP_BUTTON = "shop_button";
    public static String CLICK_SHOP_DIAMOND = "shop_diamond";
    public static String CLICK_SHOP_COIN = "shop_coin";
    public static String CLICK_SHOP_VIP = "shop_vip";
    public static String CLICK_SHOP_FASHION = "shop_fashion";
    public static String CLICK_SHOP_FASHION_FRIST = "shop_fash_frist";
    public static String CLICK_SHOP_FASHION_SECOND = "shop_fash_second";
    public static String CLICK_SHOP_FASHION_THRID = "shop_fash_thrid";
    public static String CLICK_SHOP_HERO = "shop_hero";
    public static String CLICK_SHOP_PROPs = "shop_props";

    public static String CLICK_LEVEL_DPS = "level_dps";
    public static String CLICK_LEVEL_LOTTERY = "level_lottery";
    public static String CLICK_LEVEL_VIP_LOTTERY = "level_lottery";
    public static String CLICK_LEVEL_HERO_UP = "level_hero_up";
    public static String CLICK_LEVEL_ARM_UP = "level_arm_up";
    public static String CLICK_LEVEL_SKILL_UP = "level_skill_up";
    public static String CLICK_LEVEL_EQUIP_UP = "level_equip_up";
    public static String CLICK_LEVEL_RESTART = "level_restart";

    //花钱
    public static String BUY_NULL = "null";
    /// <summary>
    /// Static initializers run in textual order, so these spending names must stay declared above
    /// the dictionaries that use them; moved below, those dictionaries would be filled with null
    /// values.
    /// </summary>
    public static String BUY_DIAM = "diam";
    public static String BUY_COIN = "coin";

    /// <summary>
    /// Each skin id in the two cloth dictionaries maps to one of these six names, CLOTHS_BUY to a
    /// Buy name and CLOTHS_TRY to the matching Try name, chosen by the id's last three digits: 010
    /// gives 1, 040 gives 2 and 030 gives 3, so 2053040 yields clothBuy2 or clothTry2. Both tables
    /// use collection initializers, so adding a key twice would throw when the class is first used.
    /// </summary>
    public static String BUY_CLOTH_TRY1 = "clothTry1";
    public static String BUY_CLOTH_BUY1 = "clothBuy1";
    public static String BUY_CLOTH_TRY2 = "clothTry2";
    public static String BUY_CLOTH_BUY2 = "clothBuy2";
    public static String BUY_CLOTH_TRY3 = "clothTry3";
    public static String BUY_CLOTH_BUY3 = "clothBuy3";

   
    /// <summary>
    /// HEROS maps hero ids 1 to 5 onto these names, so id 2 gives chaoren; reading any other id
    /// through the indexer throws KeyNotFoundException, so unchecked ids need TryGetValue.
    /// </summary>
    public static String BUY_BOBI = "bobi";
    public static String BUY_DAIDAI = "daidai";
    public static String BUY_FEIFEI = "feifei";
    public static String BUY_CHANGRENQIANG = "chaoren";
    public static String BUY_ZHUZHUXIA = "zhuzhuxia";

    /// <summary>
    /// ITEMS maps eight item ids onto these names and onto BUY_DIAM and BUY_COIN, so 1041510 gives
    /// ticket.
    /// </summary>
    public static String BUY_PROP1 = "prop1";
    public static String BUY_PROP2 = "prop2";
    public static String BUY_PROP3 = "prop3";
    public static String BUY_TICKET = "ticket";
    public static String BUY_STONE = "stone";
    public static String BUY_SUGAR = "sugar";

    /// <summary>
    /// Some of these strings equal click names; BUY_ARM_STRENG and CLICK_ARM_STRENG are both
    /// arm_streng, so the string alone does not tell the two apart.
    /// </summary>
    public static String BUY_LEVEL_Up = "lv_up";
    public static String BUY_SKILL_UP = "skill_up";    
    public static String BUY_ARM_STRENG = "arm_streng";
    public static String BUY_EQUIP_STRENG = "equip_streng";
    public static String BUY_ARM_REFINE = "arm_refine";



    public static String BUY_LV_REWARD = "lv_reward";
    public static String BUY_LV_DROP = "lv_drop";
    public static String BUY_ACHIEVE_REWARD = "achieve_reward";
    public static String BUY_CDKEY = "cdkey";
    public static String BUY_SIGN = "sign";

    //补货 道具id 对应埋点
    public static Dictionary<int, string> ITEMS = new Dictionary<int, string>{
        { 1041210, BUY_SUGAR },
        { 1041510, BUY_TICKET},
        { 1043610, BUY_STONE},
        { 1010000, BUY_DIAM},        
        { 1020000, BUY_COIN},
        { 1044410, BUY_PROP1},
        { 1044510, BUY_PROP2},
        { 1044610, BUY_PROP3}
    };

    //补货 角色id 对应埋点
    public static Dictionary<int, string> HEROS = new Dictionary<int, string>{
        {1, BUY_ZHUZHUXIA },
        {2, BUY_CHANGRENQIANG },
        {3, BUY_FEIFEI },
        {4, BUY_DAIDAI },
        {5, BUY_BOBI },
    };

    //购买皮肤 皮肤对应埋点
    public static Dictionary<int, string> CLOTHS_BUY = new Dictionary<int, string>{
        { 2051010, BUY_CLOTH_BUY1 },
        { 2051040, BUY_CLOTH_BUY2},
        { 2051030, BUY_CLOTH_BUY3},

        { 2052010, BUY_CLOTH_BUY1},
        { 2052040, BUY_CLOTH_BUY2},
        { 2052030, BUY_CLOTH_BUY3},

        { 2053010, BUY_CLOTH_BUY1},
        { 2053040, BUY_CLOTH_BUY2},
        { 2053030, BUY_CLOTH_BUY3},

        { 2054010, BUY_CLOTH_BUY1},
        { 2054040, BUY_CLOTH_BUY2},
        { 2054030, BUY_CLOTH_BUY3},

        { 2055010, BUY_CLOTH_BUY1},
        { 2055040, BUY_CLOTH_BUY2},
        { 2055030, BUY_CLOTH_BUY3},
    };

    //试用皮肤 皮肤对应埋点
    public static Dictionary<int, string> CLOTHS_TRY = new Dictionary<int, string>{
        { 2051010, BUY_CLOTH_TRY1 },
        { 2051040, BUY_CLOTH_TRY2},
        { 2051030, BUY_CLOTH_TRY3},

        { 2052010, BUY_CLOTH_TRY1},
        { 2052040, BUY_CLOTH_TRY2},
        { 2052030, BUY_CLOTH_TRY3},

        { 2053010, BUY_CLOTH_TRY1},
        { 2053040, BUY_CLOTH_TRY2},
        { 2053030, BUY_CLOTH_TRY3},

        { 2054010, BUY_CLOTH_TRY1},
        { 2054040, BUY_CLOTH_TRY2},
        { 2054030, BUY_CLOTH_TRY3},

        { 2055010, BUY_CLOTH_TRY1},
        { 2055040, BUY_CLOTH_TRY2},
        { 2055030, BUY_CLOTH_TRY3},
    };
        
    //场景名称常量
    public static String MAIN_GUI = "main";
    public static String SHOP_GUI = "shop";
    public static String SKILL_GUI = "skill";
    public static String ARM_GUI = "arm";
    public static String EQUIP_GUI = "equip";
    public static String HERO_GUI = "hero";
    public static String GAME_GUI = "game";
    public static String LV_FINISH_GUI = "lv_finish";
    public static String LV_CHOOSE_GUI = "lv_choose";
}
