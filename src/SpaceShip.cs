/*
 * Tracks the ship's shield and stone count. Hits from objects tagged Asteroid cut the shield by an
 * amount based on their speed, a coroutine regenerates it, and both values are shown on TextMesh
 * counters and written to PlayerPrefs. A shield at or below zero shows Game Over and loads scene 1
 * five seconds later. The counters are looked up in Start.
 */
using UnityEngine;
using System.Collections;

public class SpaceShip : MonoBehaviour {

    private Vector3 originPosL;
    private Vector3 originPosR;
    private Transform camL;
    private Transform camR;
    float shakeAmount = 0.05f;
	public int hp = 50;
	public int totalRes = 1000;
	
	private TextMesh stoneNum;
	private TextMesh energyShield;
	public float shieldRegenInerval = 0.1f;

	void Awake () {
	}

	void Start () {

        if (Settings.VR_MODE)
        {
            // The cameras' start positions are kept so Shake can return them there; outside VR
            // mode they stay unset.
            camL = transform.FindChild("turret_1").FindChild("HeadCam").FindChild("Camera_left");
            camR = transform.FindChild("turret_1").FindChild("HeadCam").FindChild("Camera_right");
            originPosL = camL.localPosition;
            originPosR = camR.localPosition;
        }

		// The count starts at zero, and IncResource adds the saved total, which shows it on the
		// counter and writes it back.
		totalRes = 0;
		
		hp = 50;
		
		if(hp == 0)
		{
			hp = 50;
		}
		
		stoneNum = GameObject.Find("ResourceCounter").gameObject.GetComponent<TextMesh>();
		energyShield = GameObject.Find("EnergyShieldNum").gameObject.GetComponent<TextMesh>();
		energyShield.text = hp.ToString();
		IncResource(PlayerPrefs.GetInt("TACHY STONE"));
		StartCoroutine("RegenShield");
	}
	
	IEnumerator RegenShield()
	{
		while (Application.isPlaying)
		{
		    // With the 0.1 s default the shield gains one point per tick, going from 0 to 50 in
		    // about five seconds; each value is stored without PlayerPrefs.Save.
		    yield return new WaitForSeconds(shieldRegenInerval);
			
			if(hp < 50)
			{
				hp += 1;
				energyShield.text = hp.ToString();
				PlayerPrefs.SetInt("SPACESHIP_SHIELD", hp);	
				print("EnergySheild" + energyShield.text);
			}
		}
	}
	
	public void SetHP(int newHP)
	{
		hp = newHP;
		energyShield.text = hp.ToString();
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Asteroid") {
			Destroy(other.gameObject);
			
			GameObject particle = Resources.Load("Prefab/Lightning Spark") as GameObject;
			GameObject go = Instantiate(particle) as GameObject;

			go.transform.position = other.transform.position;
			go.gameObject.GetComponent<ParticleSystem>().Play();
			Destroy(go.gameObject, 5f);
			
			
			particle = Resources.Load("Prefab/Detonator-Insanity") as GameObject;
			GameObject destroyEffect = Instantiate(particle, other.transform.position, Quaternion.identity) as GameObject;
			Destroy(destroyEffect, 3.5f);
			
			print(other.transform.rigidbody.velocity.x);
			
			// Destroy takes effect after the frame, so the asteroid's rigidbody is still readable
			// here. The cast truncates, so an x speed of 30 costs 7 points and one between 0 and 4
			// costs none.
			hp -= (int)(other.transform.rigidbody.velocity.x / 4);
			energyShield.text = hp.ToString();
			
			iTween.ShakePosition(gameObject, iTween.Hash("x", 0.5f, "easetype", "linear", "time", 0.5f));
			
			if(hp > 0)
			{
				PlayerPrefs.SetInt("SPACESHIP_SHIELD", hp);	
				PlayerPrefs.Save();
			}
			else
			{
				GameObject.Find("WaveNum").gameObject.GetComponent<TextMesh>().text = "Game Over";
				StartCoroutine("RestartGame");
			}
		}
	}
	
	IEnumerator RestartGame()
	{
		yield return new WaitForSeconds(5f);
		Application.LoadLevel(1);
	}

    IEnumerator Shake()
    {
        // Applies three random offsets of up to 0.05 units, each held for 1/120 s, and then snaps
        // the cameras back.
        for (int i = 0; i < 3; i++)
        {
            camL.localPosition = originPosL + Random.insideUnitSphere * shakeAmount;
            camR.localPosition = originPosR + Random.insideUnitSphere * shakeAmount;
            yield return new WaitForSeconds(1.0f / 120);
        }
        camL.localPosition = originPosL;
        camR.localPosition = originPosR;
    }
	
	public void IncResource(int amount)
	{
		if(stoneNum)
		{
			totalRes += amount;
			stoneNum.text = totalRes.ToString();
			PlayerPrefs.SetInt("TACHY STONE", totalRes);
			PlayerPrefs.Save();
		}
	}
}
