/*
 * Debug panel that shows TestManager's stored flags on labels and toggles them on click. Start
 * copies IsTest into TestManager.IS_TEST. It then either refreshes the labels or hides all five
 * controls. OnClick matches the clicked object against each label and the reset button, flips or
 * resets the matching flags, and then redraws every label.
 */
using UnityEngine;

public class LogoTest : MonoBehaviour {

	public UIButton Btn_Reset;
	public UILabel txtGuide;
	public UILabel txtOpenLevel;
	public UILabel txtLevelZero;
	public UILabel txtFreePay;

	public bool IsTest;

	// Use this for initialization
	void Start () {
		TestManager.IS_TEST = IsTest;
		if (TestManager.IS_TEST)
		{
			updateUI();
		}
		else
		{
			Btn_Reset.gameObject.SetActive(false);
			txtGuide.gameObject.SetActive(false);
			txtOpenLevel.gameObject.SetActive(false);
			txtLevelZero.gameObject.SetActive(false);
			txtFreePay.gameObject.SetActive(false);
		}
	}

	void updateUI()
	{
		txtGuide.text = "新手引导 : " + (TestManager.IsGuide ? "On" : "Off");
		txtGuide.color = TestManager.IsGuide ? Color.red : Color.black;
		// The button's default color is set to the new label color, so the button state keeps red
		// for On and black for Off.
		txtGuide.GetComponent<UIButton>().defaultColor = txtGuide.color;

		txtOpenLevel.text = "打开部分关卡 : " + (TestManager.IsOpenLevel ? "On" : "Off");
		txtOpenLevel.color = TestManager.IsOpenLevel ? Color.red : Color.black;
		txtOpenLevel.GetComponent<UIButton>().defaultColor = txtOpenLevel.color;

		txtLevelZero.text = "打开第零关 : " + (TestManager.IsOpenZero ? "On" : "Off");
		txtLevelZero.color = TestManager.IsOpenZero ? Color.red : Color.black;
		txtLevelZero.GetComponent<UIButton>().defaultColor = txtLevelZero.color;

		txtFreePay.text = "跳过SDK购买 : " + (TestManager.FreePay ? "On" : "Off");
		txtFreePay.color = TestManager.FreePay ? Color.red : Color.black;
		txtFreePay.GetComponent<UIButton>().defaultColor = txtFreePay.color;
	}

	public void OnClick(GameObject go)
	{
		// Objects are matched by GetHashCode. A click matching none of the five still redraws the
		// labels.
		int nameHash = go.GetHashCode();
		if (nameHash == txtGuide.gameObject.GetHashCode()) 
		{
			TestManager.IsGuide = !TestManager.IsGuide;
		}
		else if (nameHash == txtOpenLevel.gameObject.GetHashCode()) 
		{
			TestManager.IsOpenLevel = !TestManager.IsOpenLevel;
			// Toggling open levels also wipes saved data through Reset. Reset keeps the guide,
			// level and zero flags but not FreePay.
			TestManager.Reset();
		}
		else if (nameHash == txtLevelZero.gameObject.GetHashCode()) 
		{
			TestManager.IsOpenZero = !TestManager.IsOpenZero;
		}
		else if (nameHash == txtFreePay.gameObject.GetHashCode()) 
		{
			TestManager.FreePay = !TestManager.FreePay;
		}
		else if (nameHash == Btn_Reset.gameObject.GetHashCode()) 
		{
			// Reset followed by Init clears saved data and restores all four flags to their
			// defaults, with guide and free pay on.
			TestManager.Reset();
			TestManager.Init();
		}
		updateUI();
	}

	// Update is called once per frame
	void Update () {
	
	}
}
