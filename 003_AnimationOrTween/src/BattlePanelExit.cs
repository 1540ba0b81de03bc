/*
 * Drives the in-battle pause menu. Awake binds the close, resume and exit buttons and the music
 * and sound toggles, then sets both toggles from AudioManager. Each toggle change writes its value
 * straight back to AudioManager. Close and resume carry on the battle. Exit records a loss, leaves
 * the battle and turns auto fight off.
 */
using UnityEngine;

public class BattlePanelExit : MonoBehaviour {

	public GameObject CloseBtn;
	public GameObject ResumeBtn;
	public GameObject ExitBtn;

	public UIToggle ToggleMusic;
	public UIToggle ToggleSound;


	void Awake(){
		UIEventListener.Get (CloseBtn).onClick = ResumeBattle;
		UIEventListener.Get (ResumeBtn).onClick = ResumeBattle;
		UIEventListener.Get (ExitBtn).onClick = ExitBattle;

		EventDelegate.Add( ToggleMusic.onChange, OnToggleMusicValueChange );
		EventDelegate.Add( ToggleSound.onChange, OnToggleSoundValueChange );

		ToggleMusic.value = AudioManager.MusicEnabled;
		ToggleSound.value = AudioManager.SoundEnabled;
	}

	void OnToggleMusicValueChange()
	{
		AudioManager.MusicEnabled = ToggleMusic.value;
		Debug.Log("AudioManager.MusicEnabled = " + ToggleMusic.value);
	}

	void OnToggleSoundValueChange()
	{
		AudioManager.SoundEnabled = ToggleSound.value;
		Debug.Log("AudioManager.SoundEnabled = " + ToggleSound.value);
	}


	void ResumeBattle(GameObject go)
	{
		AudioManager.PlaySound (AudioEnum.Button, transform, 1f);
        // Auto fight is restarted before the battle resumes, but only when the player already had
        // it switched on.
        if (Player.Instance.IsAutoFight)
        {
            Player.Instance.StartAutoFight();
        }
		BattleManager.Instance.ResumeBattle ();
	}


	void ExitBattle(GameObject go){
		AudioManager.PlaySound (AudioEnum.Button, transform, 1f);
		BattleManager.Instance.SetLoseTimes ();
		BattleManager.Instance.ExitBattle ();

        // The flag is cleared as well as stopped, so a later ResumeBattle check does not restart
        // auto fight.
        Player.Instance.IsAutoFight = false;
        Player.Instance.CloseAutoFight();
	}

}
