/*
 * Drives one asteroid: it slides along world -z at speed, weaves sideways near the wall found at
 * Start when randomNum is 0, and destroys itself after ten seconds or on touching an object tagged
 * wormHead.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class astroidCollide : MonoBehaviour {
	
	public Vector3 directionForward;
	/// <summary>
	/// Units per second along -z; the spawner in wormMovement overwrites it with 250 or 500 on
	/// difficulties 1 and 2.
	/// </summary>
	public float speed = 50.0f;
	
	public GameObject astroidObject;
	public GameObject astroidExplode;
	public GameObject invisibleWall;
	
	public float speedDiag = 60;
	public float speedDiag1 = 60;
	public float speedDiag2 = 70;
	public float speedDiag3 = 80;
	public bool moveLeft = true;
	public bool moveRight = false;
	
	public int randomNum;
	public int randomNum2;
	
	
	
	public virtual void Start () {
		invisibleWall = GameObject.Find("wall");
		// Random.Range with ints excludes the maximum, so both values are 0 or 1.
		randomNum = UnityEngine.Random.Range(0,2);
		randomNum2 = UnityEngine.Random.Range(0,2);
		if (randomNum2 == 0) {
			moveLeft = true;
			moveRight = false;
		} else {
			moveLeft = false;
			moveRight = true;
		}
		StartCoroutine(despawnAfterTimer());
	}
	
	public virtual void Update () {
		directionForward = Vector3.back * Time.deltaTime * speed;
		transform.Translate(directionForward, Space.World);
		
		
		if (randomNum == 0) {
			// Turns left only inside the band from wall.x+42 to wall.x+50. Example: with the wall
			// at x=0, an asteroid at x=45 switches to moving left.
			if (transform.position.x > invisibleWall.transform.position.x + 42) {
				if (transform.position.x < invisibleWall.transform.position.x + 50) {
					moveLeft = true;
					moveRight = false;
				}
			}
			if (transform.position.x > invisibleWall.transform.position.x - 50) {
				if (transform.position.x < invisibleWall.transform.position.x - 42) {
					moveLeft = false;
					moveRight = true;
				}
			}
			
			
			if (moveLeft) {
				Vector3 leftForward1 = Vector3.left * Time.deltaTime * speedDiag;
				transform.Translate(leftForward1, Space.World);
			} else {
				Vector3 rightForward1 = Vector3.right * Time.deltaTime * speedDiag;
				transform.Translate(rightForward1, Space.World);
			}
		}
	}
	
	public virtual void OnCollisionEnter (UnityEngine.Collision collision) {
		if (collision.gameObject.tag == "wormHead")
			Destroy(this.gameObject);
	}
	
	public virtual IEnumerator despawnAfterTimer () {
		yield return new WaitForSeconds(10);
		Destroy(this.gameObject);
	}
	
	public virtual void Main () {
	}
}
