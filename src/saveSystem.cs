/*
 * Persists the worm's three per-difficulty high scores, slider speed and difficulty in
 * PlayerPrefs. Awake finds the wormMovement on the wormHead object and starts loading, and
 * SaveGame writes all five values at once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SaveSystem : MonoBehaviour {
	
	public wormMovement worm;

	public virtual void Awake () {
		worm = (wormMovement) GameObject.Find("wormHead").GetComponent(typeof(wormMovement));
		StartCoroutine(OnLoad());
	}
	
	public virtual void Start () {
		
	}
	
	public virtual void SaveGame() {
		OnSave();
	}
	
	public virtual void OnSave() {
		PlayerPrefs.SetInt("saveScore", worm.highScoreFinal);
		PlayerPrefs.SetInt("saveScoreD2", worm.highScoreFinalD2);
		PlayerPrefs.SetInt("saveScoreD3", worm.highScoreFinalD3);
		PlayerPrefs.SetFloat("saveSpeed2", worm.speed2);
		PlayerPrefs.SetInt("saveDifficulty", worm.difficulty);
	}

	public virtual IEnumerator OnLoad () {
		worm.highScoreFinal = PlayerPrefs.GetInt("saveScore");
		worm.highScoreFinalD2 = PlayerPrefs.GetInt("saveScoreD2");
		worm.highScoreFinalD3 = PlayerPrefs.GetInt("saveScoreD3");
		// Speed and difficulty are applied one second after the scores. A missing key reads as 0,
		// so speed2 falls back to 60.
		yield return new WaitForSeconds(1);
		worm.speed2 = PlayerPrefs.GetFloat("saveSpeed2");
		worm.difficulty = PlayerPrefs.GetInt("saveDifficulty");
		if (worm.speed2 == 0)
			worm.speed2 = 60;
	}
	
	public virtual void Main () {
	}
}
