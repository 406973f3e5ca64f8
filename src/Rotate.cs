///    Rotates a game object continuously.

using UnityEngine;

public class Rotate : MonoBehaviour {

	public  Vector3 speed;
	
	/// <summary>
	/// A random start fraction of speed stops several copies from turning in step.
	/// </summary>
	public void Start (){
		// Turn the object around randomly
		transform.Rotate(speed * Random.Range(0.0f, 1.0f));
	}
	
	public void Update (){
		transform.Rotate (speed * Time.deltaTime);
	}
}
