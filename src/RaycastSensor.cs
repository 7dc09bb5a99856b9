/*
 * Lets the player start the next wave by aiming at the object tagged Start. Between waves, when
 * the turret's yaw is at least 190, a forward ray is cast each frame, and a hit on Start runs a
 * 1.2 second countdown shown through indicator textures, after which the Turret starts the wave.
 */
using UnityEngine;
using System.Collections;

public class RaycastSensor : MonoBehaviour {
	
	public Transform turretObj;
	Turret clsTurret;
	public Transform Target;
	
	public Texture2D[] indicator;
	
	bool beginStart;
	
	string lastRayTag;
	
	// Use this for initialization
	void Start () {
		clsTurret = turretObj.gameObject.GetComponent<Turret>();
		
		lastRayTag = string.Empty;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(clsTurret.isWaveDone)
		{
			if(turretObj.localEulerAngles.y < 0 || turretObj.localEulerAngles.y >= 190)
			{
				RaycastHit hit;
				
				// The ray starts 0.3 units along x and 1.2 units above this object, and reaches
				// 2000 units on all layers.
				Vector3 pos = new Vector3(transform.position.x + 0.3f, transform.position.y + 1.2f, transform.position.z);
				
				// During the countdown a hit on anything but Start cancels it, like no hit.
				if (Physics.Raycast(pos, transform.TransformDirection(Vector3.forward), out hit, 2000, -1) && (!beginStart || hit.transform.tag == "Start"))
				{	
					if(hit.transform.tag != "Untagged")
					{
						print(hit.transform.tag);
					}
					
					Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward));
			
					// A new countdown needs no countdown running and a previous hit that was not
					// also Start.
					if(hit.transform.tag == "Start" && (!beginStart && lastRayTag != hit.transform.tag))
					{
						StartCoroutine("StartIndicator");
						beginStart = true;
					}
					
					
					lastRayTag = hit.transform.tag;
				}
				else if(beginStart)
				{
					StopCoroutine("StartIndicator");
					Target.GetComponent<GUITexture>().texture = indicator[0];
					lastRayTag = string.Empty;
					beginStart = false;
				}
			}
		}
	}
	
	IEnumerator StartIndicator()
	{

		int count = 1;
		// Shows indicator[1] to indicator[5] at 0.2 s steps, so the array needs at least six
		// textures, with indicator[0] as the idle image.
		while(count < 6) 
		{
		    yield return new WaitForSeconds(0.2f);
			Target.GetComponent<GUITexture>().texture = indicator[count];
			count++;
		}

		yield return new WaitForSeconds(0.2f);
		Target.GetComponent<GUITexture>().texture = indicator[0];
		lastRayTag = string.Empty;
		beginStart = false;
		clsTurret.StartWave();
			
		GameObject.Find("WaveNum").gameObject.GetComponent<TextMesh>().text = string.Empty;
		
		GameObject.Find("Start").transform.position = new Vector3(17f, -5.368941f, -1.808846f);
	}
}
