using UnityEngine;

/// <summary>
/// Holds only an alpha value and has no behaviour.
/// </summary>
public class Transparent : MonoBehaviour {
	
	public float alpha;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
