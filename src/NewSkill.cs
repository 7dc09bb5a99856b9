/*
 * Starts hidden; each Show method makes it visible with texture 0, 1 or 2, and Hide hides it
 * again.
 */
using UnityEngine;

public class NewSkill : MonoBehaviour {
	
	public Texture2D[] texture;
	
		// Use this for initialization
	void Start () 
	{
		renderer.enabled = false;

	}
	
	public void ShowPiercing()
	{
		renderer.enabled = true;
		renderer.material.mainTexture = texture[0];
	}
	
	public void ShowSpread()
	{
		renderer.enabled = true;
		renderer.material.mainTexture = texture[1];
	}
	
	public void ShowBomb()
	{
		renderer.enabled = true;
		renderer.material.mainTexture = texture[2];
	}
	
	public void Hide()
	{
		renderer.enabled = false;
	}
}
