/*
 * Builds the character shop page. Datainit creates one item per row of the shop-character table
 * from a template prefab and lays the items out in a horizontal row. Update keeps a scrollbar in
 * step with the drag camera's x position. When a purchase succeeds, OpenSuccessWindow swaps the
 * scrolling view for a success panel that shows the bought character's model and profession
 * sprite; the confirm button swaps the view back. CharacterRefresh asks every item to recompute
 * its bought state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopCharacterPageCtrl : MonoBehaviour {

    public GameObject Camera;
    public GameObject Panel;
    public UIViewport ViewPort;
    public UIDraggableCamera Draggable;
    public GameObject SuccessWindow;
    public GameObject ConfirmButton;
    public UISprite ProSprite;
    public UIScrollBar Scrollbar;

    [HideInInspector]
    public List<ShopCharacterPageItemInit> items = new List<ShopCharacterPageItemInit>();
    private GameObject obj;
    /// <summary>
    /// These bounds are the camera's local x range that maps onto scrollbar values 0 and 1.
    /// </summary>
    private const float minpos = -167f;
    private const float maxpos = 216f;
    void Awake()
    {
        // The draggable camera measures its bounds against the first UIRoot in the scene.
        Draggable.rootForBounds = UIRoot.list[0].transform; 
    }
    
    void Start () {
        // Items are created in Start, so each item's own Start, which looks up this controller as
        // its parent, runs after it has been added as a child.
        Datainit();
        UIEventListener.Get(ConfirmButton).onClick = ButtonClick;
        GameObject levelCam = GameObject.Find("OutofBlurCamera");
        // The viewport renders from the scene object named "OutofBlurCamera", which must exist
        // when Start runs.
        ViewPort.sourceCamera = levelCam.transform.GetComponent<Camera>();
	}
	
    void Update()
    {
        // Worked example: a camera x of 24.5 gives (24.5 + 167) / 383 = 0.5. An x outside -167 to
        // 216 gives a value outside 0 to 1.
        Scrollbar.value = (Camera.transform.localPosition.x - minpos) / (maxpos - minpos);
   }

    #region  扩展接口
    /// <summary>
    /// Confirming hides the success panel and brings back the scrolling list and its camera,
    /// undoing what OpenSuccessWindow switched off.
    /// </summary>
    private void ButtonClick(GameObject obj)
    {
        AudioManager.PlaySound(AudioEnum.Button, transform);
        Panel.SetActive(true);
        Camera.SetActive(true);
        SuccessWindow.SetActive(false);
    }

    private void Datainit()
    { 
        TableDataDict table = TableManager.GetTable((int)TableID.ShopcharacterTableID); 
        // Asset 20012 is the item template that is cloned once per table row.
        GameObject template = ResourceMgr.LoadAsset(20012, typeof(GameObject), false) as GameObject;      
        int j = 0;
        for (IEnumerator<KeyValuePair<int, TableBaseData>> e = table.TableDatas.GetEnumerator(); e.MoveNext();)
        {
            ShopcharacterTable data = e.Current.Value as ShopcharacterTable;
            GameObject hero = NGUITools.AddChild(Panel, template);
            // Items are spaced 300 units apart, starting at x = -425, so the third item (j = 2)
            // lands at 175. Their order follows the table dictionary's enumeration order.
            hero.transform.localPosition = new Vector3(-425 + j * 300, 5040, 0);
            ShopCharacterPageItemInit itemcreator = hero.transform.GetComponent<ShopCharacterPageItemInit>();
            items.Add(itemcreator);
            // Each item is added to items before Datainit runs, so CharacterRefresh reaches every
            // created item.
            itemcreator.Datainit(data);
            j++;
        }
    }
    private string GetProfessionSprite(int profession)
    {
        string SpriteTableContant = string.Empty;
        // Jobs 1 to 5 each map to their own sprite name; any other job yields an empty string.
        switch (profession)
        {
            case 1:
                SpriteTableContant = "shop_img_hd_zhuzuhxia";
                break;
            case 2:
                SpriteTableContant = "shop_img_hd_chaorenqiang";
                break;
            case 3:
                SpriteTableContant = "shop_img_hd_feifei";
                break;
            case 4:
                SpriteTableContant = "shop_img_hd_xiaodaidai";
                break;
            case 5:
                SpriteTableContant = "shop_img_hd_bobi";
                break;
            default:
                break;
        }
        return SpriteTableContant;
    }

    public void CharacterRefresh()
    {
        int counter=items.Count;
        for (int i = 0; i < counter; i++)
        {
            items[i].SetButtonState();
        }
    }

    /// <summary>
    /// 打开成功信息弹板
    /// </summary>
    /// <param name="table"></param>
    public void OpenSuccessWindow(ShopcharacterTable table,GameObject charobj)
    {
        // The success panel replaces the list view, and the camera and panel are hidden until
        // ButtonClick restores them.
        SuccessWindow.SetActive(true);
        Camera.SetActive(false);
        Panel.SetActive(false);
        RolepropertyTable tableData = TableManager.GetTableData((int)TableID.RolepropertyTableID,table.CharacterID) as RolepropertyTable;
        ProSprite.spriteName = GetProfessionSprite(tableData.job);
        ProSprite.MakePixelPerfect();

        // Any model left from an earlier success is destroyed first, so the panel only ever holds
        // one preview.
        if(obj!=null)
        { 
            GameObject.DestroyImmediate(obj);    
        }
        List<int> bodys = new List<int>();
        bodys.Add(table.showSuitID);
        bodys.Add(table.showWeaponID);

        // The preview is built from the row's suit and weapon IDs in that order, matching how each
        // shop item builds its own model.
        obj = Avatar.Create(bodys, CharacterType.Hero, tableData.job);

        if (obj != null)
        {
            obj.transform.parent = SuccessWindow.transform;
            obj.transform.localPosition = new Vector3(0, -140, -250);
            obj.transform.localRotation = Quaternion.Euler(0, 180, 0);
            // The success preview uses a scale of 120, compared with 90 for the models in the list
            // items.
            obj.transform.localScale = new Vector3(120, 120, 120);
            obj.SetActive(true);
        }
    }
    #endregion
}
