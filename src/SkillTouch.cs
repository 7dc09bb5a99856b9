using UnityEngine;

public class SkillTouch : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Ignores i and quits the application.
	/// </summary>
	public void skillTouched(int i)
	{
		Application.Quit();
	}
}
