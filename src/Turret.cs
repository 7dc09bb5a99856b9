using UnityEngine;

/// <summary>
/// The ship's turret. Between waves it waits for Start; during a wave it fires lasers along its
/// aim, as fast as the turret level allows and changed by the item that ItemManager runs.
/// </summary>
public class Turret : MonoBehaviour {

	public bool isWaveDone = true;

	public Transform spawner;
	public Transform itemManager;
	public Transform newSkill;

	bool rateX2;
	bool piercingMode;
	bool spreadMode;

	float fireDelay;

	Transform start;
	Vector3 startPos;

	void Start ()
	{
		start = GameObject.Find("Start").transform;
		startPos = start.position;
	}

	void FixedUpdate ()
	{
		if(isWaveDone)
			return;

		// Level 1 fires every 0.2 s, and rate x2 halves that. What a step overshoots carries over,
		// so the rate holds between fixed steps.
		if(fireDelay <= 0)
		{
			Fire();
			fireDelay += rateX2 ? 5f / Settings.GetTurretSpeed() : 10f / Settings.GetTurretSpeed();
		}

		fireDelay -= Time.fixedDeltaTime;
	}

	void Fire()
	{
		GameObject laser = Resources.Load("Prefab/Laser") as GameObject;
		GameObject bulletObject = Instantiate(laser, transform.position, transform.rotation) as GameObject;
		Bullet bullet = bulletObject.GetComponent<Bullet>();
		bullet.power = Settings.GetTurretDamage();
		bullet.piercingMode = piercingMode;
		bullet.spreadMode = spreadMode;
		bullet.Play();
		Destroy(bulletObject, 1.5f);
	}

	public void StartWave()
	{
		isWaveDone = false;
		spawner.GetComponent<SpawnAsteroid>().StartWave();
		itemManager.GetComponent<ItemManager>().StartItemGen();
		newSkill.GetComponent<NewSkill>().Hide();
	}

	public void WaveDone()
	{
		isWaveDone = true;

		Settings.waveLevel++;
		Settings.SaveWaveLevel();
		PlayerPrefs.Save();

		itemManager.GetComponent<ItemManager>().Reset();

		// Start comes back so that the next wave can be started.
		start.position = startPos;

		if(Application.systemLanguage == SystemLanguage.Korean)
			GameObject.Find("WaveNum").GetComponent<TextMesh>().text = "웨이브 " + Settings.waveLevel;
		else
			GameObject.Find("WaveNum").GetComponent<TextMesh>().text = "Wave " + Settings.waveLevel;

		// The levels at which ItemManager unlocks an item.
		if(Settings.waveLevel == 5)
			newSkill.GetComponent<NewSkill>().ShowPiercing();
		else if(Settings.waveLevel == 15)
			newSkill.GetComponent<NewSkill>().ShowSpread();
		else if(Settings.waveLevel == 25)
			newSkill.GetComponent<NewSkill>().ShowBomb();
	}

	public void StartRateX2()
	{
		rateX2 = true;
	}

	public void StopRateX2()
	{
		rateX2 = false;
	}

	public void StartPiercingMode()
	{
		piercingMode = true;
	}

	public void StopPiercingMode()
	{
		piercingMode = false;
	}

	public void StartSpreadMode()
	{
		spreadMode = true;
	}

	public void StopSpreadMode()
	{
		spreadMode = false;
	}
}
