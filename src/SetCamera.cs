/*
 * When enabled, applies one change to the CameraController on cameraObject, then disables itself.
 * With SETNewFollow set, it copies the follow flag and, if one is given, the target. With
 * SETNewOrthoSize set, it starts a sine ease-in-out zoom, unless orthoSize is still -1.
 */
using UnityEngine;

public class SetCamera : MonoBehaviour 
{
	public GameObject cameraObject;
	public CameraController cameraController;
	
	public bool SETNewFollow;
	public bool shouldFollowEh;
	public GameObject shouldFollowThis;
	
	public bool SETNewOrthoSize;
	public float orthoSize = -1;
	public float time;
	public bool ignoreTimeScale;
	
	void Awake () 
	{
		cameraController = cameraObject.GetComponent<CameraController>();	
	}
	
	void Update () 
	{
		if(enabled == true)
		{
			if(SETNewFollow == true)
			{
				cameraController.followObject = shouldFollowEh;
				if(shouldFollowThis != null)
				{
					cameraController.objectToFollow = shouldFollowThis;
				}
			}
			
			if(SETNewOrthoSize == true)
			{
				if(orthoSize != -1)
				{
					cameraController.SetOrthoZoom(orthoSize, time, ignoreTimeScale, G.MathEasing.types.SineEaseInOut);
				}
			}
			
			enabled = false;
		}
	}
}
