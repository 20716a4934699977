using UnityEngine;

/// <summary>
/// Steers the scene-2 runner: EnemyRunMechAnim does not turn it there, so the nav agent heads for
/// its current waypoint.
/// </summary>
public class NavAgentMove : MonoBehaviour {
	NavMeshAgent agent;
	EnemyRunMechAnim enemyRun;

	// Use this for initialization
	void Start () {
		agent = GetComponent<NavMeshAgent>();
		enemyRun = GetComponent<EnemyRunMechAnim>();
	}

	// Update is called once per frame
	void Update () {
		agent.SetDestination(enemyRun.waypoints[enemyRun.curretTargetNumber].position);
	}
}
