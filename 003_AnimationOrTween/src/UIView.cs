/*
 * Pool of floating battle text objects kept under one persistent view. Init loads asset 20014,
 * instantiates it and marks it to survive scene loads, and Start stores that instance in the
 * static field. Each Show method reuses the first inactive BattleWord in the pool, or instantiates
 * asset 20015 under the view and adds it, then applies the attributes. LateUpdate turns each
 * active word's label to face the main camera. ShowCombo also remembers the latest combo word and
 * hides the previous one.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIView : MonoBehaviour
{
    private const int LIST_MAX = 20;

    /// <summary>
    /// Set in Start, so it stays null between Init and the view's first Start call.
    /// </summary>
    public  static UIView instance;

	[HideInInspector]
    public  Transform		CatchedTrans;
    private List<BattleWord> m_battleWord = new List<BattleWord>();
    private BattleWord m_battleCombo = null;

    public static void Init()
    {
        Object uiView = ResourceMgr.LoadAsset(20014, typeof (GameObject));
        GameObject gameobj = uiView as GameObject;
        GameObject view = Instantiate(gameobj) as GameObject;
        // The view survives scene loads, and each Init call creates another one.
        DontDestroyOnLoad(view);
    }

    private void Start()
    {
        instance = this;
        CatchedTrans = transform;
    }

    private void LateUpdate()
    {
        // Runs in LateUpdate so the labels take the camera's direction after this frame's
        // movement; copying the camera's forward keeps the text parallel to the view.
        foreach (var item in m_battleWord)
        {
            if (item.CatchedObject.activeSelf)
            {
                if(null != MainCamera.Instance)
                    item.lblText.transform.forward = MainCamera.Instance.CatchedTrans.forward;
            }
        }
    }

    public void ShowWord(BattleWordAttr attr)
    {
        //遍历列表
        BattleWord battleWord = m_battleWord.Find(p => p.CatchedObject.activeSelf == false);
        if (battleWord != null)
        {
            battleWord.CatchedObject.SetActive(true);
            battleWord.SetWord(attr);
        }
        else
        {
            Object word = ResourceMgr.LoadAsset(20015, typeof(GameObject));
            GameObject gameobj = word as GameObject;
            GameObject view = Instantiate(gameobj as GameObject) as GameObject;
            // New words are parented to the persistent view, so they survive scene loads with it.
            view.transform.parent = this.CatchedTrans;
            battleWord = view.GetComponent<BattleWord>();
            battleWord.SetWord(attr);
            m_battleWord.Add(battleWord);
        }
    }

    public void ShowCombo(BattleWordAttr attr)
    {
        // The search runs before the previous combo is hidden, and the new word becomes the
        // tracked combo.
        BattleWord battleWord = m_battleWord.Find(p => p.CatchedObject.activeSelf == false);
        if (m_battleCombo != null)
        {
            m_battleCombo.gameObject.SetActive(false);
        }
        // Null when no pooled word was free; the else branch sets it to the newly created word.
        m_battleCombo = battleWord;

        if (battleWord != null)
        {
            battleWord.CatchedObject.SetActive(true);
            battleWord.SetWord(attr);
        }
        else
        {
            Object word = ResourceMgr.LoadAsset(20015, typeof(GameObject));
            GameObject gameobj = word as GameObject;
            GameObject view = Instantiate(gameobj as GameObject) as GameObject;
            view.transform.parent = this.CatchedTrans;
            battleWord = view.GetComponent<BattleWord>();
            battleWord.SetWord(attr);
            m_battleWord.Add(battleWord);
            m_battleCombo = battleWord;
        }
    }

    public void ShowAddHP(BattleWordAttr attr)
    {
        // Same reuse-or-create path as ShowWord.
        BattleWord battleWord = m_battleWord.Find(p => p.CatchedObject.activeSelf == false);
        if (battleWord != null)
        {
            battleWord.CatchedObject.SetActive(true);
            battleWord.SetWord(attr);
        }
        else
        {
            Object word = ResourceMgr.LoadAsset(20015, typeof(GameObject));
            GameObject gameobj = word as GameObject;
            GameObject view = Instantiate(gameobj as GameObject) as GameObject;
            view.transform.parent = this.CatchedTrans;
            battleWord = view.GetComponent<BattleWord>();
            battleWord.SetWord(attr);
            m_battleWord.Add(battleWord);
        }
    }

    public void ShowBuffFallHP(BattleWordAttr attr)
    {
        BattleWord battleWord = m_battleWord.Find(p => p.CatchedObject.activeSelf == false);
        if (battleWord != null)
        {
            battleWord.CatchedObject.SetActive(true);
            battleWord.SetWord(attr);
        }
        else
        {
            Object word = ResourceMgr.LoadAsset(20015, typeof(GameObject));
            GameObject gameobj = word as GameObject;
            GameObject view = Instantiate(gameobj as GameObject) as GameObject;
            view.transform.parent = this.CatchedTrans;
            battleWord = view.GetComponent<BattleWord>();
            battleWord.SetWord(attr);
            m_battleWord.Add(battleWord);
        }
    }
}
