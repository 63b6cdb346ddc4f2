using UnityEngine;

public class AutoRotation : MonoBehaviour 
{
	public float speed;
	public Vector3 axis;
    [SerializeField]
    public Space space;

	// Update is called once per frame
	void Update () 
	{
		// speed is in degrees per second. space chooses whether axis is local or world.
		transform.Rotate(axis, speed*Time.deltaTime,space);
    }
}
