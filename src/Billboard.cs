/*
 * Turns this object each frame to face the way WorldCamera faces, with its up pointing along the
 * camera's down.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
    public Camera WorldCamera;

	private void Update ()
	{
	    transform.LookAt(
	        transform.position + WorldCamera.transform.rotation*Vector3.forward,
	        WorldCamera.transform.rotation*Vector3.down);
    }
}
