/*
 * Shows one floating battle number. SetWord builds the label text from a value and a word type,
 * shows the backing sprite only for combos, places the word and plays the clip for its type, after
 * which PlayEnd hides the object so it can be reused. LateUpdate keeps it turned toward the main
 * camera.
 */
using UnityEngine;
using System.Text;

public class BattleWord : MonoBehaviour {
	[HideInInspector]
	public Transform CatchedTrans;
	
	[HideInInspector]
	public GameObject CatchedObject;
	
	public UILabel lblText;

	public UISprite backSprite;
	
	public Animation anim;
	
	private string[] types = new string[11];

	public Vector3 big = new Vector3(0.05f, 0.05f, 0.05f);
	
	private string[] animNames = {"character_hp_decrease", "character_hp_increase", 
								"monster_hp_decrease", "monster_hp_strikeDecrease", 
								"combo", "drop"};
	
	void Awake()
	{
		CatchedObject = gameObject;
		CatchedTrans = transform;
		types[3] = "暴击";
		types[4] = "连击";
	}

	void Start () {
		
	}
	
	void LateUpdate () {
		if (MainCamera.Instance == null) {
			return;
		}
		transform.forward = MainCamera.Instance.CatchedTrans.forward;
	}
	
	public void SetWord(BattleWordAttr attr)
	{
		StringBuilder sb = new StringBuilder();
		if (types[(int)attr.type] != null) 
		{
		}
		if (attr.type == WordType.CharacterIncrease) {
			sb.Append(99);
		}
		int len = attr.value.ToString().Length;
		// Each digit of the value is preceded by the type's integer value, so a value of 25 with a
		// type whose value is 3 gives "3235".
		for (int i = 0; i < len; i++)
		{
			sb.Append((int)(attr.type));
			sb.Append(attr.value.ToString()[i]);
		}
		
		if (attr.type == WordType.Combo){
			backSprite.gameObject.SetActive(true);
			lblText.transform.localEulerAngles = new Vector3(0, 0, 25);
		} else {
			backSprite.gameObject.SetActive(false);
			lblText.transform.localEulerAngles = Vector3.zero;
		}
		
		lblText.text = sb.ToString();
		lblText.MakePixelPerfect();
		
		CatchedTrans.position = attr.pos;
		// This scale is set after MakePixelPerfect, so it is the one that remains on the label and
		// sprite.
		lblText.transform.localScale = big;
		backSprite.transform.localScale = big;
		
		PlayAnim(attr.type);
	}
	
	private void PlayAnim(WordType type)
	{
		AnimationState state = null;
		// The clip name is looked up by the type's integer value minus one, so WordType values
		// must run from 1 to 6 in the order of animNames.
		state = anim[animNames[(int)type - 1]];
		if (type == WordType.CharacterDecrease) {
			state.speed = 1.5f;
		} else {
			state.speed = 1;	
		}
		if (state != null) 
		{
			anim.Play(state.name); 
			TimerManager.StartTimer(PlayEnd, state.length);
		}
	}
	
	private void PlayEnd()
	{
		// Clears any offset or scaling left on the animated transform so the next word starts
		// neutral, then deactivates the whole object.
		anim.transform.localPosition = Vector3.zero;
		anim.transform.localScale = Vector3.one;
		CatchedObject.SetActive(false);
	}
}
