/*
 * Animator-driven counterpart of EnemyRun: it sets the Speed parameter to 5 once and turns the
 * enemy toward its current waypoint, but moves nothing itself. Once caught, it becomes kinematic,
 * plays the audio source if there is one, and sets Fall; fell guards this so it happens once. In
 * scene 2 it also disables NavAgentMove and NavMeshAgent, which DogScript enables there when the
 * enemy is found.
 */
using UnityEngine;
using System.Collections;

public class EnemyRunMechAnim : MonoBehaviour {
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
	/// <summary>
	/// DogScript sets this on EnemySight contact; this class never reads it.
	/// </summary>
	public bool dogSpotted;
	Animator animator;

	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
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
			
			animator.SetFloat("Speed",5f);
			startedRunning = true;
		}
		
		if(!caught)
		{
			if(!escaped)
			{
			_transform.LookAt(waypoints[curretTargetNumber]);
			}
			else
			{
			}
		}
		else
		{
			
			audio.enabled = true;
			
			animator.SetBool("Fall",true);
			
		}
	}
	
	void EscapeRun()
	{
	
		if(!startedRunning)
		{
			
			animator.SetFloat("Speed",5f);
			startedRunning = true;
		}
		
		if(!caught)
		{
			if(!escaped)
			{
				
				
				
				
				// In scene 2 the waypoint list is not used for turning.
				if(Application.loadedLevel != 2){
					
			_transform.LookAt(waypoints[curretTargetNumber]);
				}
			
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
			animator.SetBool("Fall",true);
			
			fell =true;
				
			if(Application.loadedLevel == 2)
			{
				
				GetComponent<NavAgentMove>().enabled = false;
				GetComponent<NavMeshAgent>().enabled = false;
				
				
				
				
			}
			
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
			// The index wraps to 0 past the last waypoint. LastWaypoint adds 1 without wrapping
			// and disables its collider so it counts once.
			if(curretTargetNumber < waypoints.Length-1)
			{
			curretTargetNumber +=1;
			}else{
			curretTargetNumber = 0;
			}
		}
		
		
		if(col.gameObject.CompareTag("LastWaypoint"))
		{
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
