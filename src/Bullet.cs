/*
 * Handles a fired laser: Play sends it forward with a quiet sound, and a hit on an asteroid
 * subtracts power from its hp, destroying it at zero or below and otherwise showing a short
 * explosion. There are two hit paths, one for solid collisions and one for trigger contact; only
 * the trigger path applies slow and spread modes and remembers the last asteroid it passed. Unless
 * piercingMode is set, the bullet removes itself after its first hit.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

    Vector3 oriPos;

    public float power = 1f;

    public Transform[] spreadTarget;
    public AudioClip laserSound;

    [HideInInspector]
    public bool piercingMode;
    public bool spreadMode;
    public bool slowMode;

	// Use this for initialization
	void Start () {
        oriPos = transform.position;
        //set material's emission
        renderer.material.SetColor("_Emission", new Color(0,0,210,0));
	}

    public void Play()
    {
        AudioSource.PlayClipAtPoint(laserSound, transform.position, 0.02f);
        rigidbody.AddForce(transform.forward * 3000);
    }
    bool bPassed = false;
    GameObject passedObj;
    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Asteroid")
        {
            Asteroid a = col.gameObject.GetComponent<Asteroid>();
            // The hp is lowered on the asteroid itself; a hit of power 1 on hp 1 leaves 0, which
            // counts as a kill.
            float hp = a.hp -= power;

            if(hp <= 0)
            {
                // Asteroid.OnDestroy spawns the detonation and adds the resource.
                Destroy(col.gameObject);
            }
            else
            {
                GameObject pre = Resources.Load("Prefab/Explosion") as GameObject;
                GameObject ins = (GameObject)Instantiate(pre, transform.position, Quaternion.identity);
                ins.transform.GetComponent<ParticleSystem>().Play();
                Destroy(ins.gameObject, 1.5f);
            }
        }

        //remove bullet
        if (!piercingMode)
        {
            print("bullet destroied");
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Asteroid")
        {
            // A piercing bullet can trigger on the same asteroid again; passedObj skips a repeat,
            // but only for the most recent asteroid.
            if (other.gameObject != passedObj)
            {
                float hp = other.gameObject.GetComponent<Asteroid>().hp;

                // An asteroid already below zero hp is skipped, so no second set of effects is
                // spawned for it.
                if (hp < 0) return;

                Asteroid a = other.gameObject.GetComponent<Asteroid>();

                float remainHp = a.hp -= power;

                if (remainHp <= 0)
                {
                    //delete asteroid
                    Destroy(other.gameObject);

                }
                else
                {
                    //just explode bullet freese
                    GameObject pre = Resources.Load("Prefab/Explosion") as GameObject;
                    GameObject ins = (GameObject)Instantiate(pre, transform.position, Quaternion.identity);

                    // Slow is applied only to an asteroid that survives the hit.
                    if (slowMode)
                        other.gameObject.GetComponent<Asteroid>().Slow();

                    ins.transform.GetComponent<ParticleSystem>().Play();
                    Destroy(ins.gameObject, 1.5f);
                }

                if (spreadMode)
                {
                    // Four smaller lasers carry a quarter of the power each, e.g. power 1 gives
                    // 0.25; with spread and piercing turned off they cannot spread again.
                    // spreadTarget needs at least four entries.
                    for (int i = 0; i < 4; i++)
                    {
                        GameObject laser = Resources.Load("Prefab/Laser") as GameObject;

                        GameObject inslaser = Instantiate(laser, transform.position, Quaternion.identity) as GameObject;
                        inslaser.transform.GetComponent<Bullet>().power = power / 4f;
                        inslaser.transform.GetComponent<Bullet>().spreadMode = false;
                        inslaser.transform.GetComponent<Bullet>().piercingMode = false;
                        inslaser.transform.parent = transform;
                        inslaser.transform.LookAt(spreadTarget[i]);
                        inslaser.transform.parent = null;
                        inslaser.GetComponent<Bullet>().Play();
                        // Each spawned laser is removed after six seconds if it hits nothing.
                        Destroy(inslaser.gameObject, 6);
                    }
                }

                //remove bullet
                if (!piercingMode)
                {
                    Destroy(gameObject);
                }

                // This is set even when the bullet was just destroyed; it only matters for a
                // piercing bullet.
                passedObj = other.gameObject;
            }
        }
    }

}
