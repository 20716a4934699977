using UnityEngine;

public class FollowDog : MonoBehaviour {

	Animator animator;
	
	public Transform dog;
	
	private Transform _transform;
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		_transform = GetComponent<Transform>();
	}
	
	// Update is called once per frame
	void Update () {
		// Walks toward the dog only while it is more than 15 units away, otherwise idles.
		if(Vector3.Distance(_transform.position, dog.position)>15)
		{
			animator.SetFloat("speed",0.3f);
			_transform.LookAt(dog.position);
			_transform.Translate(0,0, 0.1f);
		}else{
			animator.SetFloat("speed",0f);
			}
	}
}
