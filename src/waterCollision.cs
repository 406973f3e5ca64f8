/*
 * A wheel, player or map-player collider entering this water trigger ends the game one second
 * later.
 */
using UnityEngine;

public class waterCollision : MonoBehaviour {
	public TruckGamePlay tGamePlay;
	public void OnTriggerEnter(Collider collision)
	{
		if(collision.gameObject.CompareTag("wheel") || collision.gameObject.CompareTag("Player")
		   || collision.gameObject.CompareTag("playerCollider") || collision.gameObject.CompareTag("MapPlayer"))
		{

			Invoke("WaterGameOver",1);
		}
	}
	
	public void WaterGameOver()
	{
		tGamePlay.GameOver();
	}
}
