/*
 * Scrolls this renderer's main texture downward by scrollSpeed texture units per second of game
 * time.
 */
using UnityEngine;

[System.Serializable]
public class background : MonoBehaviour {
	
	public float scrollSpeed = 0.9f;

	public virtual void FixedUpdate () {
		float offset = Time.time * scrollSpeed;
		renderer.material.mainTextureOffset = new Vector2(0, -offset);
	}
	
	public virtual void Main () {
	}
}
