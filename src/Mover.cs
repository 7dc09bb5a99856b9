using UnityEngine;
using System.Collections;
 
public class Mover : MonoBehaviour {
	 
	public float speed = 5.5f;
	public float end = -40;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		float dist = speed * Time.deltaTime;
		// Moves along negative z at speed units per second and is destroyed once z reaches end.
		transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z-dist);
		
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
		explo.transform.position = transform.position;
        explo.transform.GetComponent<ParticleSystem>().Play();
		// Set now, because Update may destroy this object, and with it this coroutine, first.
		Destroy(explo, 5.0f);
		// Hidden rather than destroyed so the explosion can play for 5 seconds before both objects
		// are removed.
		transform.renderer.enabled = false;

        yield return new WaitForSeconds(5.0f);

		Destroy(gameObject);
	}
	
}
