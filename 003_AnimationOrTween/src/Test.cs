/*
 * Each frame, places this object 150 units out, pointing from the hero toward the enemy on screen.
 * It then places a pointer sprite 50 units further out, facing the enemy.
 */
using UnityEngine;

public class Test : MonoBehaviour {

	public Transform PointSprite;
	public Transform hero;
	public Transform enemy;

	public Camera _camera;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 dir = Camera.main.WorldToScreenPoint(enemy.position) - Camera.main.WorldToScreenPoint(hero.position);

		transform.localPosition = dir.normalized*150;

		// The enemy is projected by the main camera but this object by _camera, so the direction
		// mixes the two cameras' screen coordinates.
		Vector3 dir1 = Camera.main.WorldToScreenPoint(enemy.position) - _camera.WorldToScreenPoint(transform.position);

		PointSprite.localPosition = dir1.normalized*50;
		PointSprite.forward = dir1.normalized;
		Debug.Log(_camera.WorldToScreenPoint(transform.position));
		Debug.Log(Camera.main.WorldToScreenPoint(enemy.position));
	}
}
