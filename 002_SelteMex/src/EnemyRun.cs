/*
 * Runs an enemy driven by legacy Animation along a waypoint loop until it is caught. Each frame
 * EscapeRun starts the "run" clip once, then turns toward the current waypoint and moves forward.
 * Once caught, the enemy becomes kinematic and plays the fall clip a single time. Waypoint
 * triggers advance the target index, and an EscapePoint trigger sets escaped, which stops
 * movement.
 */
using UnityEngine;
using System.Collections;

public class EnemyRun : MonoBehaviour {
	public GameObject cam;
	public bool caught;
	public bool fell;
	public bool startedRunning;
	public bool escaped;
	
	public Transform[] waypoints;
	public int previousTargetNumber;
	public int curretTargetNumber;
	
	private Transform _transform;
	public Transform dog;
	public bool dogSpotted;

	// Use this for initialization
	void Start () {
		caught = false;
		fell = false;
		startedRunning = false;
		
		previousTargetNumber = 0;
		curretTargetNumber = 0;
		
		_transform = transform;
		dogSpotted = false;
	}
	
	// Update is called once per frame
	void Update () {
		EscapeRun();
	}
	
	void RandomRun()
	{
	
		if(!startedRunning)
		{
			
			animation.clip = animation["running_inPlace"].clip;
			animation.Play();
			startedRunning = true;
		}
		
		if(!caught)
		{
			if(!escaped)
			{
			_transform.LookAt(waypoints[curretTargetNumber]);
			
			_transform.Translate(0, 0, 20*Time.deltaTime);
			}
			else
			{
			}
		}
		else
		{
			
			audio.enabled = true;
			animation.clip = animation["fall_flat"].clip;
			animation.Play();
		}
	}
	
	void EscapeRun()
	{
	
		if(!startedRunning)
		{
			
			animation.clip = animation["run"].clip;
			animation.Play();
			startedRunning = true;
		}
		
		if(!caught)
		{
			if(!escaped)
			{
			_transform.LookAt(waypoints[curretTargetNumber]);
			// Moves 8 units per second along local forward after LookAt, for example 0.16 units in
			// a 0.02 s frame.
			_transform.Translate(0, 0, 8*Time.deltaTime);
			}
			else
			{
			}
		}
		else
		{	
			if(!fell)
			{
			rigidbody.isKinematic = true;
			if(GetComponent<AudioSource>())
			{
			 audio.Play();
			}
			animation.clip = animation["fall"].clip;			
			animation.wrapMode = WrapMode.Once;
			animation.Play();
			fell =true;
			}
			
		// In scenes 2 and 5 this starts a new ThiefCaughtCam on each frame while caught; each one
		// activates cam after 2 s.
		if(Application.loadedLevel==2 || Application.loadedLevel==5)
		{
			StartCoroutine(ThiefCaughtCam());
		}
		
		}
	}
	
	IEnumerator ThiefCaughtCam()
	{
		yield return new WaitForSeconds(2);
		cam.SetActive(true);
		
	}
	
	
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.CompareTag("Waypoint"))
		{
			// The index wraps to 0 after the last waypoint: with 3 waypoints it goes 1, 2, 0.
			if(curretTargetNumber < waypoints.Length-1)
			{
			curretTargetNumber +=1;
			}else{
			curretTargetNumber = 0;
			}
		}
		
		
		if(col.gameObject.CompareTag("LastWaypoint"))
		{
		// Disabling the collider makes this trigger, like the escape point, count once.
		col.gameObject.GetComponent<Collider>().enabled = false;
		curretTargetNumber +=1;
		}
		
		if(col.gameObject.CompareTag("EscapePoint"))
		{
		col.gameObject.GetComponent<Collider>().enabled = false;
		escaped = true;
		}
	}
}
