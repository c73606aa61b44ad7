/*
 * Scene-wide score holder reached through instance; it counts gold and bacon, shows them in UI
 * texts, and pauses or resumes play through Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;

public class MetaPlayer : MonoBehaviour {
	public static MetaPlayer instance {get; private set;}

	public int gold;
	public int bacon;

	public Text baconTxt;
	public Text coinTxt;

	public Text overbaconTxt;
	public Text overcoinTxt;

	public GameObject gameOverScreen;

	void Awake () {
		instance = this;
		// The game stays paused until Play sets the time scale back to 1.
		Time.timeScale = 0;
	}

	public void AddGold() {
		gold++;
		RefreshUI();
	}

	public void AddBacon() {
		bacon++;
		RefreshUI();
	}

	public void Play() {
		gold = 0;
		bacon = 0;
		Time.timeScale = 1;
	}

	public void Reset() {
		Application.LoadLevel(0);
	}

	public void RefreshUI() {
		baconTxt.text = bacon.ToString();
		coinTxt.text = gold.ToString();
	}

	public void GameOver() {
		Time.timeScale = 0;
		overbaconTxt.text = bacon.ToString();
		overcoinTxt.text = gold.ToString();
		gameOverScreen.SetActive(true);
		Debug.Log("GAME OVER");
	}
}
