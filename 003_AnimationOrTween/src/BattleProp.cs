/*
 * Pooled pickup drops for a battle: BattlePropManager builds one prop hierarchy per type up front,
 * hands props out with Pop and takes them back with Push, while BattleProp runs the life of each
 * dropped prop. After Init, a prop becomes pickable after 0.5 seconds. Touching an object tagged
 * "Our" collects it at once; otherwise, after 2 or 3 seconds, it flies to the current hero and is
 * collected on arrival. Either way, Destroy hides the visuals, and one second later Push returns
 * the prop to the pool and credits Num to the item data and to Player.LevelGetProps. InitProp must
 * run before Pop or Push.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// One dropped prop. The manager adds this component to the root of a pooled hierarchy and fills
/// PropItem, PropEffectSelf, PropEffect and PropAudio before the prop is first used.
/// </summary>
public class BattleProp : MonoBehaviour
{
    [HideInInspector]
    public GameObject  PropItem;                //弹药道具，不触发玩家吃的道具效果作用 
    [HideInInspector]
    public GameObject  PropEffectSelf;          //弹药道具吸收特效
    [HideInInspector]
    public GameObject PropEffect;               //粘在地上时的吸收特效
    [HideInInspector]
    public GameObject PropAudio;                //环绕音

    SphereCollider m_sphereColliderItem;        //道具碰撞盒
    AudioSource m_audioSource;                  //除环绕音外其他音
    CharacterController m_propEffectControl;    //吸收特效Controll
    MeshRenderer m_meshRender;                  //模型渲染器
    Animation m_animation;                      //模型动画
    /// <summary>
    /// Handle of the WaitDestroy run started by Init, kept so that a trigger pickup can stop the
    /// timed fly-to-hero phase.
    /// </summary>
    Coroutine m_waitDestroyCoroutine;


    /// <summary>
    /// 道具破碎数量
    /// </summary>
    public int Num;
    /// <summary>
    /// 道具类型
    /// </summary>
    public PropType CPropType;
    /// <summary>
    /// 道具信息
    /// </summary>
    public PropTable PropTableData;
    /// <summary>
    /// Chooses the WaitDestroy delay: 2 gives 3 seconds, and any other value gives 2 seconds.
    /// </summary>
    public int type;
    public UISprite Sprite;                     //道具图片
    public UILabel  Label;                      //道具数量
    public UIPanel  Panel;                      //UIPanel

    Vector3 PropTipPos;
    /// <summary>
    /// The manager adds this component to a root that is already inactive, so Awake waits until Pop
    /// first activates it. By then the PropAddition child exists, and Label and Sprite are looked
    /// up among the children. A missing UIPanel or SphereCollider is added here.
    /// </summary>
    void Awake()
    {
        Panel = GetComponent<UIPanel>();
        m_sphereColliderItem = GetComponent<SphereCollider>();
        Label = GetComponentInChildren<UILabel>();
        Sprite = GetComponentInChildren<UISprite>();
        if (Panel == null)
        {
            Panel = gameObject.AddComponent<UIPanel>();
        }
        if (m_sphereColliderItem == null)
        {
            m_sphereColliderItem = gameObject.AddComponent<SphereCollider>();
        }
        // The count label stays hidden until Init decides to show it, which it does only for gold
        // and jewels.
        Label.gameObject.SetActive(false);
    }

    /// <summary>
    /// NGUI color tags, indexed by PropTableData.color in PropTip, so that value must lie in 0..6.
    /// </summary>
    string[] propColor = { "[525F6B]", "[C56D21]", "[4AA406]", "[2C81EA]", "[F03CBE]", "[F24F0F]", "[DC1B1A]" };
    /// <summary>
    /// Set by WaitDestroy. While it is true, Update pulls the prop toward the hero and
    /// OnTriggerEnter ignores contacts.
    /// </summary>
    bool Gather = false;
    void Update()
    {
        
        if (Gather)
        {
            // SimpleMove takes a speed, so the prop travels at 20 units per second toward the
            // hero's CatchedTrans, with gravity applied by the CharacterController.
            m_propEffectControl.SimpleMove((Player.Instance.CurHero.CatchedTrans.position - transform.position).normalized * 20);
            // Gather is cleared first so the arrival branch runs once; Destroy then starts the
            // one-second wait before Push. Unlike a trigger pickup, this path shows no PropTip.
            if (GameCommon.Instance.GetDistance(transform.position, Player.Instance.CurHero.CatchedTrans.position) < 1)//吸收距离小于1米自己消失
            {
                Gather = false;
                if (CPropType == PropType.Prop_Gold || CPropType == PropType.Prop_Jewel)//金币消耗音效
                {
                    AudioManager.PlaySound(m_audioSource, AudioEnum.Pick_Coin);
                }
                else//普通道具消耗音效
                {
                    AudioManager.PlaySound(m_audioSource, AudioEnum.Pick_Prop);
                }
                Destroy();
            }
        }
    }

    /// <summary>
    /// Turning the collider off on deactivation keeps a pooled prop unpickable until
    /// WaitDropOutTrigger, started by Init, enables it again.
    /// </summary>
    void OnDisable()
    {
        m_sphereColliderItem.isTrigger = false;
        m_sphereColliderItem.enabled = false;
    }
    void OnDestroy()
    {
        m_sphereColliderItem.isTrigger = false;
        m_sphereColliderItem.enabled = false;
    }
    /// <summary>
    /// 标准加入数据初始化
    /// </summary>
    public void Init()
    {
        // Init reads PropAudio, PropTableData, CPropType and Num, so these must be set first. It
        // resets Gather, takes or adds the AudioSource on PropAudio, and re-enables the mesh and
        // animation that Destroy or WaitDestroy turned off.
        gameObject.layer = 21;
        Gather = false;

        m_audioSource = PropAudio.GetComponent<AudioSource>();
        if (m_audioSource == null)
        {
            m_audioSource = PropAudio.AddComponent<AudioSource>();
        }
        m_audioSource.playOnAwake = false;
        m_meshRender = GetComponent<MeshRenderer>();
        m_animation = GetComponent<Animation>();
        m_meshRender.enabled = true;
        m_animation.enabled = true;
        Sprite.spriteName = PropTableData.propmodelname;
        Sprite.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
        Sprite.transform.localPosition = new Vector3(0f, 0.75f, 0f);                  //数字图片位置
        // Label dimensions of 200 by 100 at scale 0.01 come to 2 by 1 world units.
        Label.SetDimensions(200, 100);
        Label.fontSize = 36;                                                        //字体大小
        Label.pivot = UIWidget.Pivot.Right;                                         //字体绘制位置
        Label.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        Label.gameObject.SetActive(false);
        Vector3 pos = Vector3.zero;
        if (CPropType == PropType.Prop_Gold)
        {
            pos = new Vector3(0.6f,0.6f,0f);
        }
        else if(CPropType == PropType.Prop_Jewel)//钻石
        {
            pos = new Vector3(0.65f, 0.6f, 0f);
        }
        else
        {
            Sprite.SetDimensions(212, 40);
            pos = new Vector3(0.15f,0.15f,0f);
        }
        Label.transform.localPosition = pos;


        StartCoroutine(WaitDropOutTrigger());                //掉落后延时等物理系统运行稳定后再打开碰撞盒，防止道具还没掉到地上就被吃掉
        m_waitDestroyCoroutine = StartCoroutine(WaitDestroy());                       //掉落后延时后自动消失

        // The CharacterController is fetched after the coroutines start; both touch it only after
        // their waits, by which time this field is set.
        m_propEffectControl = GetComponent<CharacterController>();
        if (m_propEffectControl == null)
        {
            m_propEffectControl = gameObject.AddComponent<CharacterController>();
        }

        
        // Only gold and jewel get a count label; other types return here with the label still
        // hidden.
        if (CPropType != PropType.Prop_Gold && CPropType != PropType.Prop_Jewel)
        {
            return;
        }

        // Each digit of Num is preceded by 7 for gold or 8 for jewel. For example, gold with Num
        // 25 builds "7275", and jewel with Num 3 builds "83".
        StringBuilder TextString = new StringBuilder();
        int count = Num.ToString().Length;
        for (int i = 0; i < count; i++)
        {
            if (CPropType == PropType.Prop_Gold)
            {
                TextString.Append(7);
            }
            else if (CPropType == PropType.Prop_Jewel)
            {
                TextString.Append(8);
            }
            TextString.Append(Num.ToString()[i]);
        }
        Label.text = TextString.ToString();
        if (CPropType == PropType.Prop_Gold || CPropType == PropType.Prop_Jewel)
        {
            Label.gameObject.SetActive(true);
        }
        
    }
    
    void LateUpdate()
    {
        if (MainCamera.Instance == null)
        {
            return;
        }
        // Aligning both widgets with the camera's forward axis each frame keeps them facing the
        // view; this is skipped while no MainCamera exists.
        Label.transform.forward = MainCamera.Instance.CatchedTrans.forward;
        Sprite.transform.forward = MainCamera.Instance.CatchedTrans.forward;
    }
    /// <summary>
    /// 碰撞盒碰撞进入
    /// </summary>
    /// <param name="collision"></param>
    private void OnTriggerEnter(Collider collision)
    {
        // Only objects tagged "Our" collect the prop, and not while Gather is set, since the
        // fly-to-hero path collects on its own.
        if (collision.transform.tag == "Our" && !Gather)
        {
            // A zero radius and a disabled collider stop further trigger calls during the second
            // before Push.
            m_sphereColliderItem.radius = 0;
            m_sphereColliderItem.isTrigger = false;
            m_sphereColliderItem.enabled = false;
            if (CPropType == PropType.Prop_Gold || CPropType == PropType.Prop_Jewel)//金币消耗音效
            {
                AudioManager.PlaySound(m_audioSource, AudioEnum.Pick_Coin);
            }
            else//普通道具消耗音效
            {
                AudioManager.PlaySound(m_audioSource, AudioEnum.Pick_Prop);
            }

            // PropTip runs before Destroy, while the prop still stands at its spot. Stopping
            // WaitDestroy afterwards keeps it from setting Gather and reaching Destroy a second
            // time.
            PropTip();
            Destroy();
            if (m_waitDestroyCoroutine != null)
            {
                StopCoroutine(m_waitDestroyCoroutine);
                m_waitDestroyCoroutine = null;
            }
        }

    }

    /// <summary>
    /// 销毁道具
    /// </summary>
    public void Destroy()
    {
        // Hides every visual part and disables the CharacterController but leaves the root and
        // PropAudio active, so the pickup sound started just before keeps playing until waitHide's
        // Push deactivates the prop.
        if (PropEffectSelf != null)
        {
            PropEffectSelf.SetActive(false);
        }
        PropItem.SetActive(false);
        PropEffect.SetActive(false);
        m_animation.enabled = false;
        m_meshRender.enabled = false;
        m_propEffectControl.enabled = false;
        StartCoroutine(waitHide());
    }

    /// <summary>
    /// 等待一秒后隐藏物件
    /// </summary>
    /// <returns></returns>
    IEnumerator waitHide()
    {
        yield return new WaitForSeconds(1f);
        // Push receives this prop's own type, which picks both the pool list and the item that is
        // credited.
        BattlePropManager.Instance.Push(transform.GetComponent<BattleProp>(), CPropType);
    }
    /// <summary>
    /// 等待2~3秒消失
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitDestroy()
    {
        // The 0.5-second WaitDropOutTrigger finishes first, so the prop stays pickable for about
        // 1.5 or 2.5 seconds before this turns pickup off.
        if (type == 2)
        {
            yield return new WaitForSeconds(3f);
        }
        else
        {
            yield return new WaitForSeconds(2f);
        }
        m_sphereColliderItem.radius = 0;
        m_sphereColliderItem.isTrigger = false;
        m_sphereColliderItem.enabled = false;
        // The controller is enabled for Update's SimpleMove. The model and PropItem are hidden,
        // and the ground absorb effect PropEffect is shown while the prop travels.
        m_propEffectControl.enabled = true;
        PropItem.SetActive(false);
        PropEffect.SetActive(true);
        m_meshRender.enabled = false;
        m_animation.enabled = false;
        if (PropEffectSelf != null)
        {
            PropEffectSelf.SetActive(false);
        }
        Gather = true;
    }
    /// <summary>
    /// 掉落后等待道具稳定后打开碰撞盒
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitDropOutTrigger()
    {
        yield return new WaitForSeconds(0.5f);
        m_sphereColliderItem.enabled = true;
        m_sphereColliderItem.isTrigger = true;
        m_propEffectControl.enabled = true;
        // A radius of 3 sets the pickup range once the collider is a trigger.
        m_sphereColliderItem.radius = 3;
    }
    
    /// <summary>
    /// 道具显示
    /// </summary>
    void PropTip()
    {
        // Gold and jewel spawn a floating tip from asset 20020, two units above the prop. It is
        // parented to the pool container rather than the prop, so Push deactivating the prop
        // leaves it alone. Its text comes from Utility.ComputeFont, with 7 for gold and 8 for
        // jewel.
        if (CPropType == PropType.Prop_Gold || CPropType == PropType.Prop_Jewel)
        {
            GameObject PropTips = ResourceMgr.LoadAsset(20020, typeof(GameObject), false) as GameObject;
            GameObject PropTipEffect = (GameObject)Object.Instantiate(PropTips, transform.position, Quaternion.identity);
            PropTipItem PropTip = PropTipEffect.GetComponent<PropTipItem>();
            PropTipEffect.SetActive(true);
            PropTipEffect.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            PropTipEffect.transform.parent = BattlePropManager.Instance.PorpPoolContainer.transform;
            PropTipEffect.transform.position = new Vector3(transform.position.x, transform.position.y + 2, transform.position.z);
            if (PropTip != null)
            {
                PropTip.TipLabel.gameObject.SetActive(true);
                PropTip.TipSprite.gameObject.SetActive(true);
                PropTip.TipLabel.text = Utility.ComputeFont(Num.ToString(), CPropType == PropType.Prop_Gold ? 7 : 8);
                PropTip.TipSprite.spriteName = PropTableData.icon;
                PropTip.InitWindow();
            }
        }
        // Every type, not only gold and jewel, broadcasts message 500u: the localized PropGet
        // text, the color tag, the count and the name, closed by [-].
        Messenger.Broadcast<string>(500u, Localization.Get("PropGet") + propColor[PropTableData.color] + Num.ToString() + PropTableData.name + "[-]");
    }



}

 /// <summary>
 /// Keeps two maps per type: PropList holds idle props, and m_showPropList holds those handed out
 /// by Pop until Push moves them back.
 /// </summary>
 public class BattlePropManager : Singleton<BattlePropManager>
{
    /// <summary>
    /// MAX props per type are built up front; Pop builds more on demand once a type's list is
    /// empty.
    /// </summary>
    const int MAX = 1;

    /// <summary>
    /// 道具父节点
    /// </summary>
    public GameObject PorpPoolContainer;
    GameObject m_propAddition;

    /// <summary>
    /// 道具对象池
    /// </summary>
    public Dictionary<PropType, BetterList<BattleProp>> PropList = new Dictionary<PropType, BetterList<BattleProp>>();

    Dictionary<PropType, BetterList<BattleProp>> m_showPropList = new Dictionary<PropType, BetterList<BattleProp>>();
    /// <summary>
    /// 初始化
    /// </summary>
    public void InitProp()
    {
        // InitProp must run exactly once before Pop or Push. These six keys are the only types
        // both methods can index, and a second call makes PropList.Add throw for a type already
        // present.
        m_showPropList[PropType.Prop_Gold] = new BetterList<BattleProp>();
        m_showPropList[PropType.Prop_Jewel] = new BetterList<BattleProp>();
        m_showPropList[PropType.Prop_Stone] = new BetterList<BattleProp>();
        m_showPropList[PropType.Prop_EliteTickets] = new BetterList<BattleProp>();
        m_showPropList[PropType.Prop_FiveLingShi] = new BetterList<BattleProp>();
        m_showPropList[PropType.Prop_Lollipop] = new BetterList<BattleProp>();
        m_propAddition = Resources.Load("UI/GameCore/PropAddition") as GameObject;

        if (PorpPoolContainer == null)
        {
            PorpPoolContainer = new GameObject("PorpPoolContainer");
            // The container, and every pooled prop under it, survives scene loads.
            GameObject.DontDestroyOnLoad(PorpPoolContainer);
        }
        CreateProps(PropType.Prop_Gold);
        CreateProps(PropType.Prop_Jewel);
        CreateProps(PropType.Prop_Stone);
        CreateProps(PropType.Prop_EliteTickets);
        CreateProps(PropType.Prop_Lollipop);
        CreateProps(PropType.Prop_FiveLingShi);
    }

    /// <summary>
    /// 道具对象池出对象
    /// </summary>
    /// <param name="type">道具类型</param>
    public BattleProp Pop(PropType type)
    {
        BattleProp temp = null;
        // An empty pool builds a fresh prop instead of failing. Either way, the root, PropItem and
        // PropEffectSelf are shown, the ground effect is hidden, the script is re-enabled and the
        // prop is tracked as shown.
        if (PropList[type].size <= 0)
        {
            temp = CreateProp(type);
        }
        else
        {
            temp = PropList[type].Pop();
        }
        temp.gameObject.SetActive(true);
        if (temp.PropEffectSelf != null)
        {
            temp.PropEffectSelf.SetActive(true);
        }
        temp.PropItem.SetActive(true);
        temp.PropEffect.SetActive(false);
        temp.enabled = true;
        m_showPropList[type].Add(temp);
        return temp;
    }
    /// <summary>
    /// 道具对象池回收
    /// </summary>
    /// <param name="battprop">对象</param>
    /// <param name="type">道具类型</param>
    public void Push(BattleProp battprop, PropType type)
    {
        // Push undoes Pop and credits the pickup. The prop moves from the shown list back to the
        // idle pool, and Num is added to ItemDataManager under the type's id and summed in
        // Player.LevelGetProps. For example, gold props with Num 10 and 25 leave
        // LevelGetProps[gold] at 35.
        battprop.gameObject.SetActive(false);
        if (battprop.PropEffectSelf != null)
        {
            battprop.PropEffectSelf.SetActive(false);
        }
        battprop.PropItem.SetActive(false);
        battprop.PropEffect.SetActive(false);
        m_showPropList[type].Remove(battprop);
        ItemDataManager.Instance.AddAllItemByID((int)battprop.CPropType, battprop.Num);
        PropList[type].Add(battprop);
        if (!Player.Instance.LevelGetProps.ContainsKey((int)battprop.CPropType))//添加到为标准字典中赋值
        {
            Player.Instance.LevelGetProps.Add((int)battprop.CPropType, battprop.Num);
        }
        else
        {
            Player.Instance.LevelGetProps[(int)battprop.CPropType] += battprop.Num;
        }
    }
    /// <summary>
    /// 快速回收当前关卡道具出栈
    /// </summary>
    public void LevelsEndPropRapid()
    {
        // Walks each shown list from the end, because Push removes the entry from that same list.
        // Active props are pushed at once, crediting them without the one-second wait.
        foreach (var item in m_showPropList)
        {
            if (item.Value.size > 0)
            {
                for (int i1 = item.Value.size - 1; i1 >= 0; i1--)
                {
                    if (item.Value != null)
                    {
                        if (item.Value[i1].gameObject.activeInHierarchy)
                        {
                            BattlePropManager.Instance.Push(item.Value[i1], item.Value[i1].CPropType);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 创建道具对象池缓存
    /// </summary>
    /// <param name="type">道具类型</param>
    private void CreateProps(PropType type)
    {
        BattleProp battprop = null;
        BetterList<BattleProp> list = new BetterList<BattleProp>();
        BetterList<GameObject> PropEffectlist = new BetterList<GameObject>();
        GameObject go = null;
        GameObject go2 = null;
        GameObject go3 = null;
        GameObject go4 = null;
        PropTable prop = null;
        list.Clear();
        PropEffectlist.Clear();

        // Builds the hierarchy for each prop: the model root, a PropAddition copy as PropItem, an
        // optional effectID effect as PropEffectSelf, a hidden asset 8020004 effect as PropEffect,
        // and an Audio child with an AudioSource. A type with no table row still gets an empty
        // list.
        prop = TableManager.GetTableData((int)TableID.PropTableID, (int)type) as PropTable;
        if (prop != null)
        {
            for (int i = 0; i < MAX; i++)
            {
                go2 = (GameObject)Object.Instantiate(ResourceMgr.LoadAsset(prop.modelID, RegularResType.OtherPrefab,false,true) as GameObject);
                go4 = (GameObject)Object.Instantiate(m_propAddition );
                go4.transform.parent = go2.transform;
                if (prop.effectID > 0)
                {
                    go3 = (GameObject)Object.Instantiate(ResourceMgr.LoadAsset(prop.effectID, RegularResType.Effect, true, true) as GameObject);
                    go3.transform.parent = go2.transform;
                }
                go2.transform.parent = PorpPoolContainer.transform;
                // The root is deactivated before BattleProp is added, so the component's Awake is
                // deferred until the first Pop.
                go2.SetActive(false);
                go = (GameObject)Object.Instantiate(ResourceMgr.LoadAsset(8020004, RegularResType.Effect, true, true) as GameObject);
                go.transform.parent = go2.transform;
                go.SetActive(false);
                PropEffectlist.Add(go);
                battprop = go2.AddComponent<BattleProp>();
                battprop.CPropType = type;
                battprop.PropEffect = go;
                battprop.PropEffectSelf = go3;
                battprop.PropItem = go4;
                battprop.PropAudio = new GameObject("Audio");
                battprop.PropAudio.transform.parent = go2.transform;
                battprop.PropAudio.AddComponent<AudioSource>();
                list.Add(battprop);
            }
        }
        PropList.Add(type, list);
    }

    /// <summary>
    /// 创建道具对象，当对象池对象不够时
    /// </summary>
    /// <param name="type">道具类型</param>
    /// <returns>返回道具对象</returns>
    BattleProp CreateProp(PropType type)
    {
        GameObject go = null;
        BattleProp battprop = null;
        GameObject go2 = null;
        GameObject go3 = null;
        PropTable prop = null;
        GameObject ProAdditionChar = null;
        // Builds the same hierarchy as CreateProps for one extra prop and returns it without
        // adding it to PropList; it returns null when the type has no table row.
        prop = TableManager.GetTableData((int)TableID.PropTableID, (int)type) as PropTable;
        if (prop != null)
        {
            go2 = (GameObject)Object.Instantiate(ResourceMgr.LoadAsset(prop.modelID, RegularResType.OtherPrefab, false, true) as GameObject);
            ProAdditionChar = (GameObject)Object.Instantiate(m_propAddition);
            ProAdditionChar.transform.parent = go2.transform;
            if (prop.effectID > 0)
            {
                go = (GameObject)Object.Instantiate(ResourceMgr.LoadAsset(prop.effectID, RegularResType.Effect,true,true) as GameObject);
                go.transform.parent = go2.transform;
            }

            go2.transform.parent = PorpPoolContainer.transform;
            go2.SetActive(false);
            go3 = (GameObject)Object.Instantiate(ResourceMgr.LoadAsset(8020004, RegularResType.Effect, true, true) as GameObject);
            go3.transform.parent = go2.transform;
            go3.SetActive(false);
            battprop = go2.AddComponent<BattleProp>();
            battprop.CPropType = type;
            battprop.PropEffect = go3;
            battprop.PropEffectSelf = go;
            battprop.PropItem = ProAdditionChar;
            battprop.PropAudio = new GameObject("Audio");
            battprop.PropAudio.transform.parent = go2.transform;
            battprop.PropAudio.AddComponent<AudioSource>();
        }
        return battprop;
    }
    /// <summary>
    /// 道具类的清理工作
    /// </summary>
    public void OnRest()
    {
        // Pushes every active shown prop after disabling its script, which also credits its Num.
        // It then deactivates, without credit, any idle pooled prop that is still active.
        foreach (var item in m_showPropList)
        {
            if (item.Value.size > 0)
            {
                for (int i1 = item.Value.size - 1; i1 >= 0; i1--)
                {
                    if (item.Value[i1].gameObject.activeInHierarchy)
                    {
                        item.Value[i1].enabled = false;
                        Push(item.Value[i1], item.Value[i1].CPropType);
                    }
                }
            }
        }
        foreach (var item in PropList)
        {
            if (item.Value.size > 0)
            {
                for (int i = 0, imax = item.Value.size; i < imax; i++)
                {
                    if (item.Value[i].gameObject.activeInHierarchy)
                    {
                        item.Value[i].enabled = false;
                        item.Value[i].gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
