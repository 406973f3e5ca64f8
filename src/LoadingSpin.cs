/*
 * Spins its object by rotationDirection, in degrees per second, then loads the TruckGamePlay scene
 * after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingSpin : MonoBehaviour {

	public Vector3 rotationDirection;

	IEnumerator Start () {
		yield return new WaitForSeconds (1f);
		Application.LoadLevel ("TruckGamePlay");
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (rotationDirection * Time.deltaTime);
	}
}
