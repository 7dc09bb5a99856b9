/*
 * Flies a partner fighter that, during a wave, asks the PartnerArea's CheckInboundObject for the
 * nearest target each physics step, turns toward it, pushes forward and fires a pair of lasers on
 * a cooldown. When the Turret reports the wave done, the fighter is frozen and parked at a fixed
 * spot facing the area. Start loads Settings and calls Upgrade, which turns the fighter level into
 * speed, cooldown and damage.
 */
using UnityEngine;

public class PartnerAI : MonoBehaviour {
						
	Transform prevTarget;
	Transform area;

	public Transform LeftTarget;
	public Transform LeftRefBullet;
	public Transform RightTarget;
	public Transform RightRefBullet;
	
	float fireDelay;
	public float fireDelayTime = 2f;
	
	public float velocity = 150f;
	
	float atk_power;
	float energy = 30f;
	
	bool active = true;
	
	public Transform turretObj;
	
	Turret turret;
	
	Vector3 basePos;
	
	CheckInboundObject targetAsts;
	
	Transform cam;

	void Start ()
	{
		area = GameObject.Find("PartnerArea").transform;
		Settings.Load();
		Upgrade();
		turret = turretObj.gameObject.GetComponent<Turret>();
		basePos = new Vector3(-5.353535f, -3.763137f, -6.399002f);
		targetAsts = GameObject.Find("PartnerArea").gameObject.GetComponent<CheckInboundObject>();
	}
	
	void FixedUpdate ()
	{
		if(turret.isWaveDone)
		{
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			transform.LookAt(area.position);
			transform.position = basePos;
			return;
		}
		
		
		Transform target = targetAsts.GetNearest(transform);
		
		if(target)
		{
			if(fireDelay <= 0)
			{
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;
	            GameObject bulletPrefab1 = Resources.Load("Prefab/Laser") as GameObject;
	            // Each laser starts at its muzzle point, is aimed at its fixed aim point rather
	            // than at the target itself, and is removed after 1.5 seconds.
	            GameObject bulletObject1 = Instantiate(bulletPrefab1, LeftRefBullet.position, Quaternion.identity) as GameObject;
				bulletObject1.transform.GetComponent<Bullet>().power = atk_power;
				bulletObject1.transform.GetComponent<Bullet>().piercingMode = false;
				bulletObject1.transform.GetComponent<Bullet>().spreadMode = false;
	            bulletObject1.transform.parent = transform;
	            bulletObject1.transform.LookAt(LeftTarget);
	            bulletObject1.transform.parent = null;
	            bulletObject1.GetComponent<Bullet>().Play();
	            Destroy(bulletObject1.gameObject, 1.5F);
				
				GameObject bulletPrefab = Resources.Load("Prefab/Laser") as GameObject;
	            GameObject bulletObject = Instantiate(bulletPrefab, RightRefBullet.position, Quaternion.identity) as GameObject;
				bulletObject.transform.GetComponent<Bullet>().power = atk_power;
				bulletObject.transform.GetComponent<Bullet>().piercingMode = false;
				bulletObject.transform.GetComponent<Bullet>().spreadMode = false;
	            bulletObject.transform.parent = transform;
	            bulletObject.transform.LookAt(RightTarget);
	            bulletObject.transform.parent = null;
				rigidbody.constraints = RigidbodyConstraints.None;

	            bulletObject.GetComponent<Bullet>().Play();
	            Destroy(bulletObject.gameObject, 1.5F);

				// fireDelay starts at zero, so the first step that sees a target fires at once.
				fireDelay = fireDelayTime;
			}
			
			if(fireDelay > 0)
			{
				fireDelay -= Time.fixedDeltaTime;
			}
			
			// A change of nearest target freezes the body for this step while the turn below
			// begins; while the target stays the same the body moves freely.
			if(prevTarget != target)
			{
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;
				prevTarget = target;
			}
			else{
				rigidbody.constraints = RigidbodyConstraints.None;
			}
			
			rigidbody.AddForce(transform.forward * velocity * Time.fixedDeltaTime);
		}
		else{
			
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			// Clearing prevTarget makes the next target found count as new, while the fighter
			// drifts at a tenth of its velocity and turns toward the area.
			prevTarget = null;
			target = area;
			rigidbody.constraints = RigidbodyConstraints.None;
			rigidbody.AddForce(transform.forward * (velocity / 10) * Time.fixedDeltaTime);
		}
			
		Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
        // Inside FixedUpdate, Time.deltaTime equals the fixed step, so with a 0.02 s step each
        // call turns a fifth of the way to the wanted heading.
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime*10);
	}
	
	public void Upgrade()
	{
		velocity = 200 * Settings.fighterLevel;
		// Level 1 gives speed 200 and a 2 s cooldown, and level 10 gives 2000 and 1.46 s. From
		// level 33 on, 2 - 32 * 0.06 = 0.08, so the clamp holds the cooldown at 0.1 s.
		fireDelayTime = 2f - (Settings.fighterLevel - 1) * 0.06f;
		
		if(fireDelayTime < 0.1f)
		{
			fireDelayTime = 0.1f;
		}
		
		atk_power = Settings.GetFighterDamage();
	}
}
