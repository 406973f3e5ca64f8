/*
 * On hitting terrain or water, lowers the gameplay target count by one, then removes this
 * component so later hits don't count again.
 */
using UnityEngine;

public class AssetCollistionHandler : MonoBehaviour {
	public TruckGamePlay tGamePlay;
	public void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.CompareTag("terrain") || collision.gameObject.CompareTag("water"))
		{
			tGamePlay.ResetTarget();
			Debug.Log(" destroy drum "+name);
			Destroy(gameObject.GetComponent(typeof(AssetCollistionHandler)));
		}
		
	}
}
