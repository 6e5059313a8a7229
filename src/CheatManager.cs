/*
 * Debug keys for development builds: Awake clears the cheat flags in other builds, and while
 * EnableCheats is on, Update polls a handler for each cheat every frame: money, bombs, wiping
 * prefs, game speed, infinite flags, the FPS overlay and level unlocks. CheatsUsed reports whether
 * any infinite flag is on.
 */
using UnityEngine;

public class CheatManager : MonoBehaviour {

	public bool ShakeOnHit = true;

	public bool EnableCheats;
	public bool ObserverBuild;

	public bool InfiniteHealth;
	public bool InfiniteFocus;
	public bool InfiniteBomb;

	public float PitchDelta;

	public int MoneyPerCheat;

	public HUDFPS HUDFPSPrefab;
	private HUDFPS _hudfps;

	void Awake(){
		// Inspector values are overridden here, so a scene saved with cheats on still starts with
		// them off in other builds.
		if(!Game.DevelopementBuild) {
			EnableCheats = false;
			ObserverBuild = false;
			InfiniteHealth = false;
			InfiniteBomb = false;
			InfiniteFocus = false;
			ShakeOnHit = true;
		}
	}
	// Update is called once per frame
	void Update () {
		if(!EnableCheats)
			return;
		MoneyCheat();
		BombCheat();
		PlayerPrefsRemoveCheat();
		DifficultySpeedChangeCheat();
		InfiniteCheats();
		HUDFPSCheat();
		UnlockAllCheat();
	}

	void BombCheat(){
		if(Input.GetKeyDown(KeyCode.N) && Game.Player.Ship != null)
			Game.Player.Ship.BombCount++;
	}

	/// <summary>
	/// P calls SetMaxUnlockedLevel(n, 8) for n from 1 to 4 together; keys 1 to 4 each do it for one
	/// n.
	/// </summary>
	void UnlockAllCheat(){
		if(Input.GetKeyDown(KeyCode.P)){
			Game.Level.SetMaxUnlockedLevel(1, 8);
			Game.Level.SetMaxUnlockedLevel(2, 8);
			Game.Level.SetMaxUnlockedLevel(3, 8);
			Game.Level.SetMaxUnlockedLevel(4, 8);
		}
		if(Input.GetKeyDown(KeyCode.Alpha1)){
			Game.Level.SetMaxUnlockedLevel(1, 8);
		}
		if(Input.GetKeyDown(KeyCode.Alpha2)){
			Game.Level.SetMaxUnlockedLevel(2, 8);
		}
		if(Input.GetKeyDown(KeyCode.Alpha3)){
			Game.Level.SetMaxUnlockedLevel(3, 8);
		}
		if(Input.GetKeyDown(KeyCode.Alpha4)){
			Game.Level.SetMaxUnlockedLevel(4, 8);
		}
	}

	void HUDFPSCheat(){
		// After Destroy, Unity's null check treats _hudfps as null, so the next press creates a
		// new overlay.
		if(Input.GetKeyDown(KeyCode.U)||(Application.isMobilePlatform && Input.GetMouseButtonDown(1))){
			if(_hudfps != null)
				Destroy(_hudfps.gameObject);
			else
				_hudfps = Instantiate(HUDFPSPrefab);
		}


	}

	public void DisableCheats(){
		InfiniteBomb = false;
		InfiniteHealth = false;
		InfiniteFocus = false;
	}

	void InfiniteCheats(){
		if(Input.GetKeyDown(KeyCode.H))
			InfiniteHealth = !InfiniteHealth;
		if(Input.GetKeyDown(KeyCode.F))
			InfiniteFocus = !InfiniteFocus;
		if(Input.GetKeyDown(KeyCode.B))
			InfiniteBomb = !InfiniteBomb;
	}

	/// <summary>
	/// GetKey fires on every frame a key is held, so PitchDelta 0.01 held for 60 frames adds 0.6 to
	/// Speed; later checks win, so Keypad0 and Keypad1 held together give 2.
	/// </summary>
	void DifficultySpeedChangeCheat(){
		if(Input.GetKey(KeyCode.KeypadPlus))
			Game.DifficultyManager.Speed += PitchDelta;
		if(Input.GetKey(KeyCode.KeypadMinus))
			Game.DifficultyManager.Speed -= PitchDelta;
		if(Input.GetKey(KeyCode.Keypad0)|| Input.GetKey(KeyCode.Return))
			Game.DifficultyManager.Speed = 1f;
		if(Input.GetKey(KeyCode.Keypad1))
			Game.DifficultyManager.Speed = 2f;
		if(Input.GetKey(KeyCode.Keypad2))
			Game.DifficultyManager.Speed = .5f;
	}

	void PlayerPrefsRemoveCheat(){
		if(Input.GetKeyDown(KeyCode.R))
			PlayerPrefs.DeleteAll();
	}

	void MoneyCheat(){
		if(Input.GetKeyDown(KeyCode.M))
			Game.Money.Earn(MoneyPerCheat);

	}

	public bool CheatsUsed(){
		return InfiniteBomb || InfiniteFocus || InfiniteHealth;
	}
}
