/*
 * Controls the shop's fashion page. A character scroll view picks a profession, its 3D head model
 * is shown, and a second scroll view lists that profession's fashion rows. FashionPageDatainit
 * must run first: it hides the buy panel, caches its ShopFashionBuyPanelInit, collects every shop
 * fashion table key, hooks CenterOnHead to the scroll view and selects profession 5.
 * FashionDatainit builds rows from keys of the form profession*10+n, reusing existing row objects
 * and adding more from a loaded prefab. RefreshLabels sums owned count and fashion power over the
 * active rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopFashionPageCtrl : MonoBehaviour {


    //整个Scrollview
    public GameObject FashionScrollview;


    //左滚动框负责换Character
    public CharacterScrollView Scrollview;
    public UISprite Process;
    public UILabel DetailLabel;
    public UILabel FCLabel;
    public GameObject BuyPanel;

    /// <summary>
    /// Row objects created so far; they are kept across profession changes, reused in order and
    /// never removed.
    /// </summary>
    List<GameObject> Fashionlist;
    /// <summary>
    /// Head model per profession, created once and cached; a null value from a failed Avatar.Create
    /// is stored and not retried.
    /// </summary>
    Dictionary<int, GameObject> Characterdict;
    /// <summary>
    /// Every key of the shop fashion table, filled once by Datainit.
    /// </summary>
    List<int> TableIDs;
    [HideInInspector]
    public ShopFashionBuyPanelInit Panelinit;


    /// <summary>
    /// Rebuilds the rows for the focused profession on re-enable; FocusProfession stays -1 until
    /// CenterOnHead runs, so this step is skipped before the first selection.
    /// </summary>
    void OnEnable()
    {
        Scrollview.OnlyResetCharacters();

        if (FocusProfession > 0)
        {
            FashionDatainit(FocusProfession);
        }
    }

    /// <summary>
    /// -1 means no profession has been selected yet.
    /// </summary>
    int FocusProfession=-1;
    public void FashionPageDatainit()
    {
        BuyPanel.SetActive(false);
        Panelinit = BuyPanel.GetComponent<ShopFashionBuyPanelInit>();
        Datainit();
        Scrollview.objectOnCenter = CenterOnHead;
        CenterOnHead(5);

    }

    void Start()
    {

    }

    void Datainit()
    {
        TableIDs = new List<int>();
        Fashionlist = new List<GameObject>();
        Characterdict = new Dictionary<int, GameObject>();
        TableDataDict TDLIST = TableManager.GetTable((int)TableID.ShopfashionTableID);
        foreach (KeyValuePair<int, TableBaseData> DATA in TDLIST.TableDatas)
        {
            TableIDs.Add(DATA.Key);
        }
    }

    //更换Scrollview左侧中心的model
    void CenterOnHead(int Profession)
    {
        //禁止重复加载相同model
        if (Profession != FocusProfession)
        {
            // Hides the previous profession's model before switching; the null check covers an
            // earlier failed creation.
            if (Characterdict.ContainsKey(FocusProfession)&&Characterdict[FocusProfession]!=null)
            {
                Characterdict[FocusProfession].SetActive(false);
            }
            FocusProfession = Profession;
            if (Characterdict.ContainsKey(Profession))
            {
                if (Characterdict[Profession]!=null)
                {
                    Characterdict[Profession].SetActive(true);
                }
            }
            else
            {
                // The first visit to a profession creates its head model under this object with a
                // fixed position, a 180 degree turn about y and scale 90.
                Hero hero=Player.Instance.GetSpecificHero(FocusProfession);
                GameObject head_model = Avatar.Create(hero as CharacterBase);
                if (head_model!=null)
                {
                    head_model.transform.parent = gameObject.transform;
                    head_model.transform.localPosition = new Vector3(-250, -140, -250);
                    head_model.transform.localRotation = Quaternion.Euler(0,180,0);
                    head_model.transform.localScale = new Vector3( 90, 90, 90 );
                    head_model.SetActive(true);
                }
                Characterdict.Add(Profession, head_model);
            }
            FashionDatainit(FocusProfession);
        }
    }

    /// <summary>
    /// Counts table keys whose value divided by ten equals the profession, e.g. keys 51, 52 and 53
    /// give count 3 for profession 5. It then refills existing rows with keys profession*10+1
    /// upward and adds rows until count is reached.
    /// </summary>
    void FashionDatainit(int Profession)
    {
        //总数
        int count=0; 
        int countid=1;
        int i = TableIDs.Count;
        for(int temp = 0; temp<i ;temp++)
        {
            // Integer division, so key 57 gives 5.
            if (TableIDs[temp]/10==Profession)
            {
                count++;
            }
        }
        i = Fashionlist.Count;
        for(int temp = 0; temp<i ;temp++)
        {
            // Keys assume the profession's rows are numbered 1, 2, 3 and so on without gaps,
            // matching the count above.
            int key=Profession * 10+countid;
            ShopfashionTable table=TableManager.GetTableData((int)TableID.ShopfashionTableID,key) as ShopfashionTable;
            ShopFashionItemInit init=Fashionlist[temp].GetComponent<ShopFashionItemInit>();
            init.Datainit(table);
            countid++;
        }
        // Only the shortfall is created; extra existing rows are not removed here.
        int num = count - i;
        if (num > 0)
        {
            GameObject fashionitem = ResourceMgr.LoadAsset(20013, typeof(GameObject), false) as GameObject;
            for (int j = 0; j < num; j++ )
            {
		        GameObject fashion = NGUITools.AddChild(FashionScrollview, fashionitem);
                // New rows stack downward 120 units apart after the existing ones, e.g. with 2
                // existing rows the first new one sits at y -240.
                fashion.transform.localPosition = new Vector3(0, (float)(i + j) * (float)-120, 0);

                int key=Profession * 10 + countid;
                ShopfashionTable table=TableManager.GetTableData((int)TableID.ShopfashionTableID,key) as ShopfashionTable;
                ShopFashionItemInit init=fashion.GetComponent<ShopFashionItemInit>();
                init.Datainit(table);
                Fashionlist.Add(fashion);
                countid++;
            }
        }
        RefreshLabels();
    }

    /// <summary>
    /// Counts only rows whose own active flag is set. For example, 2 owned of 4 gives fill 0.5;
    /// with no such rows the bar shows full instead of dividing by zero.
    /// </summary>
    public void RefreshLabels()
    {
        int active = 0;
        int total = 0;
        int fc = 0;
        int i = Fashionlist.Count;
        for (int Temp = 0; Temp < i; Temp++)
        {
            if (Fashionlist[Temp].activeSelf)
            {
                ShopFashionItemInit init = Fashionlist[Temp].GetComponent<ShopFashionItemInit>();
                active += init.IsActive();
                total++;
                fc += init.GetFC();
            }
        }
        DetailLabel.text = Localization.Get("Fashion_HasFashion") + active + Localization.Get("Fashion_Piece") + "," + Localization.Get("Fashion_FC") + "+" + fc.ToString();
        if (total == 0)
        {
            Process.fillAmount = 1;
        }
        else
        {
            Process.fillAmount = (float)active / (float)total;
        }
    }

    /// <summary>
    /// Clears the TakeOff state on every active row so a row that is being dressed or tried on can
    /// become the only TakeOff row.
    /// </summary>
    public void RefreshAllFashionButton()
    {
        int i = Fashionlist.Count;
        for (int Temp = 0; Temp < i; Temp++)
        {
            if (Fashionlist[Temp].activeSelf)
            {
                ShopFashionItemInit init = Fashionlist[Temp].GetComponent<ShopFashionItemInit>();
                init.ResetButtonState();
            }
        }
    }

    /// <summary>
    /// Activating the panel first makes Unity run its Awake, which caches the button sprites that
    /// Datainit's SetButtons needs.
    /// </summary>
    public void OpenBuyPanel(ShopfashionTable table,ShopFashionItemInit.FashionState fashionstate)
    {
        BuyPanel.SetActive(true);
        Panelinit.Datainit(table, fashionstate);
    }
}
