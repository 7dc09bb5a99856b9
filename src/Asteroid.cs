/*
 * Drives one asteroid: it aims at the object named AsteroidTarget with a small random offset, gets
 * pushed by Move, spins, and removes itself once it reaches x ≥ 0 or, when not paused, z ≤ end.
 * Bullets lower its hp; when it is destroyed with hp at or below zero and the ship still exists,
 * OnDestroy spawns a detonation and adds one resource to the ship. Every destruction also takes it
 * out of the PartnerArea list, so nearest-target lookups stop seeing it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Asteroid : MonoBehaviour{

    float x, y, z;

    public float speed = 10.0f;
    public float end = -40.0f;

    public bool pause = false;

    public float hp = 1f;

    public bool isInsideOfPartnerArea=false;

    public bool isDangerAsteroid = false;

    float _velocity;

    SpaceShip spaceShip;
    CheckInboundObject targetAsts;

    private void Start()
    {
        Transform t= GameObject.Find("AsteroidTarget").transform;
        if(!isDangerAsteroid)
        transform.LookAt(new Vector3(t.position.x, t.position.y + Random.Range(-3.0f, 3.0f), t.position.z + Random.Range(-3.0f, 3.0f)));
        else
            transform.LookAt(t.position);
            // This runs for both kinds of asteroid; only the LookAt above depends on
            // isDangerAsteroid.
            spaceShip = GameObject.Find("SpaceShip").transform.GetComponent<SpaceShip>();
        targetAsts = GameObject.Find("PartnerArea").gameObject.GetComponent<CheckInboundObject>();
    }

    private void Update() {
        transform.Rotate(new Vector3(x, y, 0) * Time.deltaTime);
    }
    public void Move(float velocity)
    {
        // These are random spin rates in degrees per second, used by Update; until Move runs they
        // are zero and the asteroid does not turn.
        x = Random.Range(-30.0f, 30.0f);
        y = Random.Range(-30.0f, 30.0f);

		Transform t = GameObject.Find ("AsteroidTarget").transform;
		transform.LookAt (new Vector3(t.position.x,t.position.y+Random.Range(-3.0f,3.0f), t.position.z+Random.Range(-3.0f,3.0f)));
		// The force is the velocity times five along the new facing, e.g. velocity 10 gives a push
		// of 50.
		rigidbody.AddForce (transform.forward * velocity * 5.0f);
		_velocity = velocity;
    }

    public void Slow()
    {
        StartCoroutine("StartSlow");
    }

    bool slowed;

    IEnumerator StartSlow()
    {
        // A hit while slowed would save the zero velocity, so it is left out.
        if (slowed) yield break;
        slowed = true;
        // The velocity is saved before it is zeroed so that it can be put back after three
        // seconds.
        Vector3 vel = rigidbody.velocity;

        rigidbody.velocity = Vector3.zero;
        yield return new WaitForSeconds(3f);

        rigidbody.velocity = vel;
        slowed = false;
    }

    private void FixedUpdate()
    {
        // This check comes before the pause test, so even a paused asteroid is removed once it
        // reaches x ≥ 0.
        if(transform.position.x >=0)
        {
            Destroy(gameObject);
        }

        if (pause) return;
        if (transform.position.z <= end)
        {
            Destroy(gameObject);
        }
    }

    public void Explosion()
    {
        StartCoroutine("ExploAndDie");
    }

    IEnumerator ExploAndDie()
    {
        GameObject prefab = Resources.Load("Prefab/Explosion") as GameObject;
        GameObject explo = Instantiate(prefab) as GameObject;
        explo.transform.position = this.transform.position;

        explo.transform.GetComponent<ParticleSystem>().Play();
        // The explosion's removal is set now, because destroying the asteroid stops this
        // coroutine. Only the renderer is hidden so the coroutine keeps running.
        Destroy(explo, 5f);
        transform.renderer.enabled = false;

        yield return new WaitForSeconds(5f);

        Destroy(gameObject);
    }

    public void Pause() {

        pause = true;
        // Freezing all constraints holds position and rotation while paused; Resume clears every
        // constraint again.
        rigidbody.constraints = RigidbodyConstraints.FreezeAll;
    }

    public void Resume() {

        pause = false;
        rigidbody.constraints = RigidbodyConstraints.None;
        
    }

    private void OnDestroy()
    {
        // Only a kill pays out, not a despawn at the end line or a destruction after the ship is
        // gone.
        if(hp <= 0.0f && GameObject.Find("SpaceShip") != null)
        {
            GameObject pre = Resources.Load("Prefab/Detonator-Insanity") as GameObject;
            GameObject insDet = (GameObject)Instantiate(pre, transform.position, Quaternion.identity);
            Destroy(insDet,3.5f);
            spaceShip.IncResource(1);
        }

        // This runs on every destruction path.
        targetAsts.RemoveFromList(gameObject);
    }

}
