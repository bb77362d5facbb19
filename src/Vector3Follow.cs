/*
 * On each physics step, moves this object toward Target's position plus Offset, either snapping to
 * it and parenting to it or moving at most TransformSpeed units. It can also copy or slerp
 * Target's rotation and add joystick rotation. Target's transform is cached on enable, and
 * StopFollowing halts all of this until the next enable.
 */
using UnityEngine;

public class Vector3Follow : MonoBehaviour 
{
	public GameObject Target;
	
	public Vector3 Offset;

	public float TransformSpeed;

	public float RotationSpeed;
	
	public bool ExactFollow;
	
	public bool FollowRotation;
	
	public bool SmoothRotation;
	
	public bool RotateWithJoypadAxis;
	
	bool following;
	
	Transform thisTF;
	
	Transform tarTF;
	
	void OnEnable()
	{
		thisTF = gameObject.transform;
		tarTF = Target.transform;
		following = true;
	}
	
	public void StopFollowing()
	{
		following = false;
	}
	
	void FixedUpdate()
	{
		if(tarTF != null && following)
		{
			if(ExactFollow)
			{
				// Parenting also carries this object along with Target between physics steps.
				thisTF.parent = tarTF;
				thisTF.position = tarTF.position + Offset;
			}
			else
			{
				thisTF.position = Vector3.MoveTowards(thisTF.position, tarTF.position + Offset, TransformSpeed);
			}
			
			
			if(FollowRotation && SmoothRotation)
			{
				// The blend factor is Time.deltaTime * RotationSpeed, e.g. 0.02 * 5 = 0.1 closes a
				// tenth of the remaining angle per step.
				thisTF.rotation = Quaternion.Slerp(thisTF.rotation, tarTF.rotation, Time.deltaTime * RotationSpeed);
			}
			
			else if(FollowRotation && !SmoothRotation)
			{
				thisTF.rotation = tarTF.rotation;
			}
			
			if(RotateWithJoypadAxis)
			{
				Vector3 thisRotation = new Vector3(Input.GetAxisRaw("RAXISY"),
				                               	   Input.GetAxisRaw("RAXISX"),
				                               	   0);
                               	                                                   
                thisTF.Rotate(thisRotation * RotationSpeed);
			}
    	}
    }
}
