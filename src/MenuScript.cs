/*
 * Every frame, turns the object to face against the camera's up direction.
 */
using UnityEngine;

public class MenuScript : MonoBehaviour {

	void Start () 
	{
	    
	}
	
	void Update () {
		transform.forward = -Camera.main.transform.up;
	}
}
