/*
 * Runs asteroid waves. Start builds the seven asteroid prefab paths, finds the ship, and writes
 * the wave and Start labels in Korean or English according to the system language. StartWave
 * launches a coroutine that spawns normal asteroids at an even pace and tells the Turret when the
 * wave is done. Each asteroid's size, mass, hit points and push grow with Settings.waveLevel.
 */
using UnityEngine;
using System.Collections;

public class SpawnAsteroid : MonoBehaviour {

	public float spawnDelay = 10f;
	
	const int ast_num = 7;
	private string[] asteroids = new string[ast_num];
	
	public Transform turretObj;
	
	public float delayTime;
	
	int spawnedAsteroid;
	
	Transform spaceShip;
	
	public bool startWave;
	
	GUIText gText;

	void Start () {
		
		for(int i = 0; i < ast_num; i++)
		{
			asteroids[i] = "Prefab/Asteroid" + (i+1);
		}
	
		spaceShip = GameObject.Find("SpaceShip").transform;
		
		spawnDelay = 10f;
		delayTime = spawnDelay;
		startWave = false;
		
		Settings.Load();
		string wave = string.Empty;
		if(Settings.waveLevel == 0)
		{
			if(Application.systemLanguage == SystemLanguage.Korean)
			{
				wave = "웨이브 1";
			}
			else{
				wave = "WAVE 1";
			}
		}
		else{
			if(Application.systemLanguage == SystemLanguage.Korean)
			{
				wave = "웨이브 " + Settings.waveLevel;
			}
			else{
				wave = "Wave " + Settings.waveLevel;
			}
		}
		GameObject.Find("WaveNum").gameObject.GetComponent<TextMesh>().text = wave;
		
		// if lang is korean
		if(Application.systemLanguage == SystemLanguage.Korean)
		{
			GameObject.Find("Start").transform.FindChild("StartText").gameObject.GetComponent<TextMesh>().text = "시작";
		}
		else{
			GameObject.Find("Start").transform.FindChild("StartText").gameObject.GetComponent<TextMesh>().text = "Start";
		}
	}
	
	public void StartWave()
	{
		StartCoroutine("SpawnAsteroidWave");
	}
	
	IEnumerator SpawnAsteroidWave()
	{
		// total asteroids
		int totalAsteroids = 15 + (Settings.waveLevel * 10);
		
		// duration in seconds
		float duration = 60 + (Settings.waveLevel / 5f) * 10;
		if(duration > 120)
		{
			duration = 120;
		}
		
		// interval in seconds
		float interval = duration / totalAsteroids;
		
		for(int i = 0; i < totalAsteroids; i++)
		{
			SpawnNormalAsteroid();
			spawnedAsteroid++;
			
			yield return new WaitForSeconds(interval);
		}
		
		// WaveDone is called one interval after the last spawn.
		turretObj.gameObject.GetComponent<Turret>().WaveDone();
	}
	
	void SpawnHeavyAsteroid()
	{
		// Integer Random.Range excludes its upper bound, so 0 to 998 taken modulo 7 gives an index
		// from 0 to 6.
		int rnd = Random.Range(0, 999) % ast_num;
	
		GameObject astPrefab = Resources.Load(asteroids[rnd]) as GameObject;
        GameObject astObject = Instantiate(astPrefab) as GameObject;
		
		GameObject dangerPrefab = Resources.Load("Prefab/WarnDanger") as GameObject;
        GameObject dangerObject = Instantiate(dangerPrefab) as GameObject;
		
		dangerObject.transform.GetComponent<FollowFighter>().target = astObject.transform;
		
		dangerObject.transform.parent = astObject.transform;
		
		astObject.transform.position = new Vector3(spaceShip.position.x + Random.Range(-120f, -60f), Random.Range(-5f, 5f), Random.Range(-15f, 15f));
		astObject.transform.LookAt(spaceShip);
		
		// setting asteroid
		astObject.GetComponent<Asteroid>().hp = 5f;
		astObject.GetComponent<Asteroid>().speed = 1800;
		astObject.GetComponent<Asteroid>().isDangerAsteroid = true;
		Destroy(astObject.gameObject, 30f);
	}
	
	void SpawnNormalAsteroid()
	{
		int rnd = Random.Range(0, 999) % ast_num;
		
		GameObject astPrefab = Resources.Load(asteroids[rnd]) as GameObject;
        GameObject astObject = Instantiate(astPrefab) as GameObject;
		
		float mass = 0f;
		
		float wave = 4;
		float sizeRandomRange = 0.08f;
		
		if(Settings.waveLevel < 70)
		{
			// size calc
			mass = Random.Range(-0.01f, sizeRandomRange / (8 - Settings.waveLevel / 10f));
		}
		else
			mass = Random.Range(-0.01f, sizeRandomRange);
		
		// Negative draws become zero, so a share of asteroids gets the smallest size.
		if(mass < 0)
		{
			mass = 0;
		}
		
		float big = sizeRandomRange / 6;
		
		// Dividing by 0.08 / 6 scales the draw to at most 6. At wave 10 the value runs from 4 to
		// about 4.86, giving hit points from 11 up to (4.86 - 3) * 11 truncated to 20, and a push
		// up to about 1214.
		wave += (mass) / big;
		
		float hp = (int)((wave - 3) * 11);
		
		astObject.rigidbody.mass = wave;
		
        astObject.transform.position = new Vector3(spaceShip.position.x + Random.Range(-120f, -130f), Random.Range(-27f, 50f), Random.Range(-30f, 30f));
		
		// setting asteroid
		astObject.GetComponent<Asteroid>().hp = hp;
		astObject.GetComponent<Asteroid>().Move(wave * 250);
		
		Destroy(astObject.gameObject, 30f);
	}
}
