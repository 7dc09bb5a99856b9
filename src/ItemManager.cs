/*
 * Runs an endless cycle of timed turret power-ups. Start fills a table with the items the current
 * wave level unlocks, and StartItemGen begins the loop. StartWaitTimer counts waitTime seconds
 * down on the ItemTimer text, picks a random item and turns its turret mode on. ItemTimer then
 * counts the item's duration on the skill icon, turns the mode off or fires Bomb, sets waitTime to
 * the item's coolTime and starts StartWaitTimer again. Both coroutines are started by name so that
 * Reset can stop them by name.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;



public class ItemManager : MonoBehaviour {

	private TextMesh timerTxt;
	public Transform skill;
	public Transform effect;
	public Transform turret;
	public Texture2D[] items; // 0: empty, 1:turretRate, 2:piercing
	public AudioClip bombSound;
	public Transform bombEffect;

	private int itemType;
	private int waitTime = 30;
	private ArrayList itemTable;
	private TextMesh skillTimer;
	
	private PropItem selectedItem;
	
	// Use this for initialization
	void Start () 
	{
		timerTxt = GameObject.Find("ItemTimer").gameObject.GetComponent<TextMesh>();
		waitTime = 30;
	
		itemTable = new ArrayList();
		// The first item is always available; the others unlock at wave levels 5, 15 and 25.
		AddItem ("TurretSpdX2",10,30,1);
		if (Settings.waveLevel >= 5)
			AddItem ("Piercing",10,20,2);
		if (Settings.waveLevel >= 15)
			AddItem ("Spread",10,45,3);
		if (Settings.waveLevel >= 25)
			AddItem ("Bomb",3,120,4);
		
		skillTimer = skill.FindChild("SkillTimer").gameObject.GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void StartItemGen()
	{
		StartCoroutine("StartWaitTimer");
	}
	
	IEnumerator StartWaitTimer()
	{
		timerTxt.text = waitTime.ToString();
		// With waitTime 30 the text shows 30, then 29 after one second, and reaches 0 after thirty
		// seconds.
		for (int i = 0; i < waitTime; i ++)
		{
			yield return new WaitForSeconds(1.0f);
			
			timerTxt.text = (waitTime-1-i).ToString();
		}
		
		yield return new WaitForSeconds(2.0f);
		
		// The upper bound of Range is exclusive, so with three items a roll of 2501 gives 2501 % 3
		// = 2.
		int index = UnityEngine.Random.Range(0,itemTable.Count*1000) % itemTable.Count;
		print ("index: "+index.ToString()+"itemTable.Count :" + itemTable.Count.ToString());
		
		selectedItem = (PropItem)itemTable[index];
		// Bomb has no starting action here; it only fires when its duration ends.
		if (selectedItem.name == "TurretSpdX2")
		{
			turret.GetComponent<Turret>().StartRateX2();		
		}else if (selectedItem.name == "Piercing")
		{
			turret.GetComponent<Turret>().StartPiercingMode();
		}else if (selectedItem.name == "Spread")
		{
			turret.GetComponent<Turret>().StartSpreadMode();
		}
		
		skill.renderer.material.mainTexture = items[selectedItem.texture];
		
		StartCoroutine("ItemTimer");
	}

	IEnumerator ItemTimer()
	{
		int durTime = selectedItem.duration;
		skillTimer.text = durTime.ToString();
		
		
		for (int i = 0; i < durTime; i ++)
        {
            yield return new WaitForSeconds(1.0f);
            
			skillTimer.text = (durTime-1-i).ToString();
        }
		
		skill.renderer.material.mainTexture = items[0];
		if (selectedItem.name == "TurretSpdX2")
		{
			turret.GetComponent<Turret>().StopRateX2();		
		}else if (selectedItem.name == "Piercing")
		{
			turret.GetComponent<Turret>().StopPiercingMode();
		}else if (selectedItem.name == "Spread")
		{
			turret.GetComponent<Turret>().StopSpreadMode();
		}else if (selectedItem.name == "Bomb")
		{
			Bomb();
		}
		
		// The next wait uses this item's cool-down, for example 120 seconds after Bomb.
		waitTime = selectedItem.coolTime;
		yield return new WaitForSeconds(2.0f);
		StartCoroutine("StartWaitTimer");
	}
	
	void Bomb()
	{
		bombEffect.GetComponent<ParticleSystem>().Play();
		AudioSource.PlayClipAtPoint(bombSound,transform.position);
		GameObject[] asteroids = GameObject.FindGameObjectsWithTag("Asteroid");
		for (int i = 0; i < asteroids.Length; i ++)
		{
			asteroids[i].transform.GetComponent<Asteroid>().hp = 0;
			Destroy (asteroids[i].gameObject);
		}
	}
	
	/// <summary>
	/// Stops both loops and the running item and shows the empty icon; the next cycle waits the full
	/// 30 seconds.
	/// </summary>
	public void Reset()
	{
		StopCoroutine("StartWaitTimer");
		StopCoroutine("ItemTimer");
		// ItemTimer no longer runs to stop the item, so its mode is stopped here.
		turret.GetComponent<Turret>().StopRateX2();
		turret.GetComponent<Turret>().StopPiercingMode();
		turret.GetComponent<Turret>().StopSpreadMode();
		
		skill.renderer.material.mainTexture = items[0];
		skill.FindChild("SkillTimer").gameObject.GetComponent<TextMesh>().text = "0";
		
		waitTime = 30;
	}
	
	/// <summary>
	/// textureNum indexes items for the skill icon, so it must stay within that array's length.
	/// </summary>
	public void AddItem(string name, int duration, int coolTime, int textureNum)
	{
		PropItem item = new PropItem();
		item.name = name;
		item.duration = duration;
		item.coolTime = coolTime;
		item.texture = textureNum;

		itemTable.Add(item);
	}

	public void AddPiercing()
	{
	
	}
	
	/// <summary>
	/// Holds one item's name, its active seconds, its cool-down seconds and its icon index.
	/// </summary>
	private class PropItem
	{
		public string name;
		public int coolTime;
		public int duration;
		public int texture;
	}
}
