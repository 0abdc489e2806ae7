// Stand-in for SmoothFollow, Unity's standard camera script: each frame its camera moves part of the
// way toward the target.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public Transform target;

	public float damping = 3f;

	private void Update ()
	{
		if (target != null) {
			transform.position = Vector3.Lerp (transform.position, target.position, damping * Time.deltaTime);
		}
	}
}
