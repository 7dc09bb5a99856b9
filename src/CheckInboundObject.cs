/*
 * Keeps a list of the asteroids currently inside this trigger area and answers which one is
 * nearest to a given transform.
 */
using UnityEngine;
using System.Collections;

public class CheckInboundObject : MonoBehaviour
{
    [HideInInspector]
    public ArrayList targetAsteroids;
    // Use this for initialization
    void Start()
    {
        targetAsteroids = new ArrayList();
    }

	private void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Asteroid")
            targetAsteroids.Add(other.gameObject);
    }

	private void OnTriggerExit(Collider other) {
        if (other.gameObject.tag == "Asteroid")
            targetAsteroids.Remove(other.gameObject);
    }

    /// <summary>
    /// A linear scan that skips entries equal to null (destroyed objects); it returns null when the
    /// list is empty or holds no live asteroid.
    /// </summary>
    public Transform GetNearest(Transform t)
    {
        Transform returnT = null;
        float distTemp;
        float distMin = 1000000;
        foreach (GameObject o in targetAsteroids) {

            if(o == null)
            {

            }
            else
            {
                Vector3 diff = o.transform.position - t.position;
                distTemp = diff.magnitude;

                if (distTemp < distMin)
                {
                    distMin = distTemp;
                    returnT = o.transform;
                }
            }
        }
        return returnT;
    }

    /// <summary>
    /// Called from Asteroid.OnDestroy so a destroyed asteroid is dropped at once; removing an
    /// object that is not in the list does nothing.
    /// </summary>
    public void RemoveFromList(GameObject o) {
        targetAsteroids.Remove(o);
    }
}
