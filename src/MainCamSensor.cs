/*
 * When a new first touch hits the object named Start, this calls the turret's StartWave, clears
 * the WaveNum text and moves Start to a fixed position.
 */
using UnityEngine;
 
public class MainCamSensor : MonoBehaviour {
	
	private Turret clsTurret;

	// Use this for initialization
	void Start () 
	{
		// The turret is looked up once, as the turret_1 child of SpaceShip.
		clsTurret = GameObject.Find("SpaceShip").transform.FindChild("turret_1").gameObject.GetComponent<Turret>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit;
				if (Physics.Raycast(ray,out hit))
				{
					if (hit.transform.name == "Start")
					{
						clsTurret.StartWave();
						
						GameObject.Find("WaveNum").gameObject.GetComponent<TextMesh>().text = string.Empty;
						GameObject.Find("Start").transform.position = new Vector3(17.0f,-5.368941f,-1.808846f);
					}
				}
			}
		}
     
	}
}
