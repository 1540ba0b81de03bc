/*
 * Shows one reward icon at a fixed height of 38 with a "+num" label, and places it along x.
 */
using UnityEngine;

 public class BattleWinAward : MonoBehaviour
    {
    UISprite Icon;
    public UILabel Num;
    int height = 38;
        void Awake()
        {
            Icon = GetComponent<UISprite>();

        }

        public int SetIconNum(string icon,int num)
        {
            Show();
            Icon.spriteName = icon;
            int width = Icon.GetAtlasSprite().width;
            int height = Icon.GetAtlasSprite().height;
            // Integer division keeps the atlas aspect at height 38: a 76x50 sprite gives 38*76/50
            // = 57. The return value, the label width plus 30, is the horizontal space this entry
            // takes up.
            int w = this.height * width / height;
            Icon.SetDimensions(w,this.height);
            Num.text = "+" + num;
            return Num.width + 30;
        }
        public void SetPosition(float x)
        {
            transform.localPosition = new Vector3(x, 0, 0);
        }
        public void Show()
        {
            gameObject.SetActive(true);
        }
        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
