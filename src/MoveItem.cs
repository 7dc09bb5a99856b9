/*
 * Slides the object 1.5 units left of its starting x when selected and back when unselected;
 * bSelected ignores repeated calls.
 */
using UnityEngine;

public class MoveItem : MonoBehaviour {

	float ori_x;

	bool bSelected;
	// Use this for initialization
	void Start () 
	{
		ori_x = transform.position.x;
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void OnSelect()
	{
		if (bSelected)
			return;
		bSelected = true;
		iTween.MoveTo(gameObject, iTween.Hash ("x", ori_x-1.5f, "easetype", "easeInOutSine", "time", 0.5f, "delay", 0.2f));
	}

	public void OnUnselect()
	{
		if (!bSelected)
			return;

		bSelected = false;
		iTween.MoveTo(gameObject, iTween.Hash ("x", ori_x, "easetype", "easeInOutSine", "time", 0.5f, "delay", 0.2f));							
	}
	
}
