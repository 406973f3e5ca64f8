/*
 * Deactivates its own game object when HideBO is called.
 */
using UnityEngine;

public class BlackOutHandler : MonoBehaviour {

	public void HideBO()
	{
		gameObject.SetActive(false);
	}
}
