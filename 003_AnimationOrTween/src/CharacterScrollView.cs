/*
 * Drives an NGUI hero picker: one head object per hero is filled from the player's hero list,
 * heads grow as they near the scroll position, and scrolling or the Next and Back buttons center a
 * head. Awake hooks the scroll and centering callbacks before Start fills the heads and centers
 * the first one. Each head's GameObject name holds its hero's JobID; CenterOnHead parses it and
 * passes it to objectOnCenter, and CenterOnPro uses it to find a head.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterScrollView : MonoBehaviour
{
    public WindowBase Window;
    public GameObject Scrollview;
    public List<GameObject> Heads;
    public GameObject NextButton;
    public GameObject BackButton;

    private UIScrollView m_scrollview;
    private UICenterOnChild m_center;

    public float MaxScale = 1.25f;
    public float MinScale = 0.75f;
    public float ItemWeight = 100;

    private GameObject FocusObject;

    void Awake()
    {
        UIEventListener.Get(NextButton).onClick = ButtonClick;
        UIEventListener.Get(BackButton).onClick = ButtonClick;

        m_scrollview = Scrollview.GetComponent<UIScrollView>();
        m_center = Scrollview.GetComponentInChildren<UICenterOnChild>();
        m_scrollview.scrollMoving = ScrollMoving;
        m_center.preOnCenter = CenterOnHead;
    }

    // Use this for initialization
    void Start()
    {
        setCharacters(true);

        if (m_center)
            m_center.CenterOn(Heads[0].transform);
    }

    void setCharacters(bool isInit)
    {
        string[] names = new string[5] { "猪猪侠", "超人强", "菲菲公主", "小呆呆", "波比" };

        List<Hero> heroList = Player.Instance.GetHeroList();
        heroList.Sort(ListSort);
        // heroList must hold at least Heads.Count heroes, and names is indexed by JobID - 1, so
        // JobIDs 1 to 5 are expected.
        for (int i = 0; i < Heads.Count; i++)
        {

            if (isInit)
                Heads[i].transform.localScale = new Vector3(MinScale, MinScale, MinScale);
            // CenterOnHead and CenterOnPro parse this name back as a number, so it must stay the
            // JobID.
            Heads[i].name = heroList[i].JobID.ToString();
            UISprite headSprite = Heads[i].transform.FindChild("HeadSprite").GetComponent<UISprite>();
            GameObject activeLabel = Heads[i].transform.FindChild("ActiveLabel").gameObject;
            UILabel levelLabel = Heads[i].transform.FindChild("LevelLabel").GetComponent<UILabel>();
            UILabel nameLabel = Heads[i].transform.FindChild("NameLabel").GetComponent<UILabel>();
            headSprite.spriteName = CommonMethodMgr.GetHeadSprite(heroList[i].JobID, heroList[i].CharacterAttribute.GetValue(4));
            levelLabel.text = "Lv." + heroList[i].CharacterAttribute.GetValue(3).ToString();
            nameLabel.text = names[heroList[i].JobID - 1];

            // A value above 0 shows the name and level; otherwise only ActiveLabel is shown.
            if (heroList[i].CharacterAttribute.GetValue(4) > 0)
            {
                nameLabel.gameObject.SetActive(true);
                activeLabel.SetActive(false);
                levelLabel.gameObject.SetActive(true);
            }
            else
            {
                nameLabel.gameObject.SetActive(false);
                activeLabel.SetActive(true);
                levelLabel.gameObject.SetActive(false);
            }

        }
    }

    /// <summary>
    /// Orders by attribute 4 descending, then by JobID descending; a non-null pair never compares
    /// equal, even with the same JobID.
    /// </summary>
    int ListSort(Hero A, Hero B)
    {
        if (A == null || B == null)
            return 0;
        if (A.CharacterAttribute.GetValue(4) > B.CharacterAttribute.GetValue(4))
            return -1;
        if (A.CharacterAttribute.GetValue(4) < B.CharacterAttribute.GetValue(4))
            return 1;
        if (A.JobID > B.JobID)
            return -1;
        else
            return 1;
    }

    void ScrollMoving(Vector2 delta)
    {
        int count = Heads.Count;
        for (int i = 0; i < count; i++)
        {
            // Scale falls linearly with distance: with the defaults, a distance of 40 gives 0.75 +
            // 0.5 × 60 / 100 = 1.05, and 100 or more gives MinScale.
            float dis = Mathf.Abs(Heads[i].transform.localPosition.x - delta.x);

            float tempScale = MinScale + (MaxScale - MinScale) * Mathf.Max(0f, ItemWeight - dis) / ItemWeight;
            Heads[i].transform.localScale = new Vector3(tempScale, tempScale, tempScale);
        }


    }

    void CenterOnHead(GameObject obj)
    {
        // Centering while the window is inactive changes neither focus nor buttons.
        if (Window.Actived)
        {
            FocusObject = obj;
            int index = Heads.IndexOf(FocusObject);
            // The last head darkens and disables Next, the first darkens and disables Back, and
            // any other head enables both; with a single head the first branch applies.
            if (index >= Heads.Count - 1)
            {
                UISprite nextSprite = NextButton.GetComponent<UISprite>();
                BoxCollider next = NextButton.GetComponent<BoxCollider>();
                UISprite backSprite = BackButton.GetComponent<UISprite>();
                BoxCollider back = BackButton.GetComponent<BoxCollider>();
                nextSprite.color = Color.black;
                backSprite.color = Color.white;
                next.enabled = false;
                back.enabled = true;
            }
            else if (index == 0)
            {
                UISprite nextSprite = NextButton.GetComponent<UISprite>();
                BoxCollider next = NextButton.GetComponent<BoxCollider>();
                UISprite backSprite = BackButton.GetComponent<UISprite>();
                BoxCollider back = BackButton.GetComponent<BoxCollider>();
                nextSprite.color = Color.white;
                backSprite.color = Color.black;
                next.enabled = true;
                back.enabled = false;
            }
            else
            {
                UISprite nextSprite = NextButton.GetComponent<UISprite>();
                BoxCollider next = NextButton.GetComponent<BoxCollider>();
                UISprite backSprite = BackButton.GetComponent<UISprite>();
                BoxCollider back = BackButton.GetComponent<BoxCollider>();
                nextSprite.color = Color.white;
                backSprite.color = Color.white;
                next.enabled = true;
                back.enabled = true;
            }

            int Profession = int.Parse(FocusObject.name);

            if (objectOnCenter != null)
            {
                objectOnCenter(Profession);
            }
        }
    }

    public delegate void ObjectOnCenter(int Profession);
    public ObjectOnCenter objectOnCenter;

    void ButtonClick(GameObject obj)
    {
        // Identifies the clicked button by comparing hash codes with the two button objects.
        int code = obj.GetHashCode();
        if (code == NextButton.GetHashCode())
        {
            // Before any head has been centered, FocusObject is null and IndexOf gives -1, so Next
            // centers Heads[0] and Back does nothing.
            int index = Heads.IndexOf(FocusObject);
            if (index < Heads.Count - 1)
            {
                m_center.CenterOn(Heads[index + 1].transform);
            }
        }
        else if (code == BackButton.GetHashCode())
        {
            int index = Heads.IndexOf(FocusObject);
            if (index > 0)
            {
                m_center.CenterOn(Heads[index - 1].transform);
            }
        }
    }

    /// <summary>
    /// Refreshes the heads without restoring MinScale, then centers the first head again.
    /// </summary>
    public void Reset()
    {
        setCharacters(false);
        if (m_center)
            m_center.CenterOn(Heads[0].transform);
    }

    public void OnlyResetCharacters()
    {
        setCharacters(false);
    }

    public void CenterOnPro(int Profession)
    {
        for (int i = 0, len = Heads.Count; i < len; i++)
        {
            // int.Parse throws on a non-numeric head name; if no head matches, the centering stays
            // unchanged.
            if (Profession == int.Parse(Heads[i].name))
            {
                m_center.CenterOn(Heads[i].transform);
                return;
            }
        }
    }
}
