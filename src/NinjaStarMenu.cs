using UnityEngine;

public class NinjaStarMenu : MonoBehaviour {

	public float rotate_speed;


	// Update is called once per frame
	protected void Update () {
		transform.Rotate (0,0,Time.deltaTime*rotate_speed);
	}
}
