using UnityEngine;
using System.Collections;

[System.Serializable]
public class SaveSystem : MonoBehaviour {
	
	public wormMovement MainScript;

	public virtual void Awake () {
		// Expects a GameObject named "wormHead" carrying wormMovement; Find returns null otherwise
		// and every save or load then throws.
		MainScript = (wormMovement) GameObject.Find("wormHead").GetComponent(typeof(wormMovement));
		StartCoroutine(OnLoad());
	}
	
	public virtual void Start () {
		
	}
	
	public virtual void SaveGame() {
		OnSave();
	}
	
	public virtual void OnSave() {
		// Keys here must match those read in OnLoad, or saved values never come back.
		PlayerPrefs.SetInt("saveScore", MainScript.highScoreFinal);
		PlayerPrefs.SetInt("saveScoreD2", MainScript.highScoreFinalD2);
		PlayerPrefs.SetInt("saveScoreD3", MainScript.highScoreFinalD3);
		PlayerPrefs.SetFloat("saveSpeed2", MainScript.speed2);
		PlayerPrefs.SetInt("saveDifficulty", MainScript.difficulty);
	}

	public virtual IEnumerator OnLoad () {
		// High scores load at once, but speed and difficulty wait one second before loading.
		MainScript.highScoreFinal = PlayerPrefs.GetInt("saveScore");
		MainScript.highScoreFinalD2 = PlayerPrefs.GetInt("saveScoreD2");
		MainScript.highScoreFinalD3 = PlayerPrefs.GetInt("saveScoreD3");
		yield return new WaitForSeconds(1);
		MainScript.speed2 = PlayerPrefs.GetFloat("saveSpeed2");
		MainScript.difficulty = PlayerPrefs.GetInt("saveDifficulty");
		// A missing key reads back as 0, so an unset speed falls back to 60, the slider's minimum.
		if (MainScript.speed2 == 0)
			MainScript.speed2 = 60;
	}
	
	public virtual void Main () {
	}
}
