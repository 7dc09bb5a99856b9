/*
 * Raises the material's _Cutoff from 0 to 1 over about timeToComplete seconds; with 3, each
 * 1/60-second step adds 1/180.
 */
using System.Collections;
using UnityEngine;

public class CircularProgress : MonoBehaviour
{
	public int timeToComplete = 3;

	private void Start()
    {
		StartCoroutine(RadialProgress(timeToComplete));
	}

	private IEnumerator RadialProgress( float time )
    {
		float rate = 1 / time;
		float i = 0;

		while( i < 1 )
        {
			i += (1f / 60f) * rate;
			gameObject.renderer.material.SetFloat( "_Cutoff", i );
			yield return new WaitForSeconds( 1f / 60f );
		}
		print( "Timer Completed" );
	}
}
