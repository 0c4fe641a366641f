using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Root of the camera rig; the actual Camera is the child "Main Camera", so shake can move it
/// locally while following moves this transform.
/// </summary>
public class CameraController : MonoBehaviour 
{
	public bool followObject = false;
	public GameObject objectToFollow;
	public bool followIgnoreTimeScale = false;
	public float capSpeedPerSecond;
	public float withinAreaStopCap;
	public bool followObjectZ;
	public Vector3 followOffset;
	
	private Camera theCamera;
	private float initialZ;
	
	List<ShakeEntry> shakeList = new List<ShakeEntry>();
	private Vector2 oldTotalShakeAmount;
	
	private bool zooming;
	private float originalZoom;
	private float zoomTimer;
	private float newZoom;
	private float zoomTime;
	private bool zoomIgnoreTimeScale;
	private G.MathEasing.types zoomEaseType;
	
	void Awake()
	{
		// Registers itself as the shared camera controller; a later instance overwrites the
		// earlier one.
		G.cameraController = this;
		theCamera = transform.FindChild("Main Camera").GetComponent<Camera>();
		// The starting Z is kept so following only offsets depth from this value.
		initialZ = transform.position.z;
	}
	
	void Update()
	{
		CalculateShake();
		CalculateOrthoZoom();
	}
	
	void LateUpdate () 
	{
		if(followObject == true)
		{
			if(capSpeedPerSecond > 0)
			{
				if(capSpeedPerSecond != 0)
				{
					// The gap is measured on X and Y to the target plus the offset; the depth is set below.
					Vector3 difference = objectToFollow.transform.position + followOffset - transform.position;
					difference.z = 0;
					// The cap is scaled by the time-scale factor each frame; jumps shorter than
					// 1.5 times that step are taken whole. With a cap of 2 and a factor of 1, a
					// gap of 2.5 is covered in one frame and a gap of 5 moves only 2.
					if(difference.magnitude > (capSpeedPerSecond * 1.5f) * G.GetTimeScale(followIgnoreTimeScale))
					{
						difference = difference.normalized * capSpeedPerSecond * G.GetTimeScale(followIgnoreTimeScale);
					}
					difference = difference + transform.position;
					// When followObjectZ is true the target's Z is ignored and the camera keeps
					// its starting depth; otherwise the target's Z is added to it.
					difference.z = initialZ + (followObjectZ == true ? 0 : objectToFollow.transform.position.z) + followOffset.z;
					transform.position = difference;
				}
			}
			else
			{
				// A cap of zero or below means snap straight to the target every frame.
				Vector3 followPosition = objectToFollow.transform.position;
				followPosition.z = initialZ + (followObjectZ == true ? 0 : objectToFollow.transform.position.z);
				transform.position = followPosition + followOffset;
			}
			
			// Once inside the snap box around the target on X and Y, the cap is set to -1, so
			// snapping continues until FollowObject sets a new speed.
			if(capSpeedPerSecond > 0)
			{
				if(transform.position.x <= objectToFollow.transform.position.x + withinAreaStopCap)
				{
					if(transform.position.x >= objectToFollow.transform.position.x - withinAreaStopCap)
					{
						if(transform.position.y <= objectToFollow.transform.position.y + withinAreaStopCap)
						{
							if(transform.position.y >= objectToFollow.transform.position.y - withinAreaStopCap)
							{
								capSpeedPerSecond = -1;
							}
						}
					}
				}
			}
		}
	}
	
	public void FollowObject(GameObject toFollow)
	{ FollowObject(toFollow, 1.5f, 0.1f); }
	
	/// <summary>
	/// Makes the camera follow the object the speed given until withen the position area <param name="snapDistance"/>.
	/// </summary>
	/// <param name="toFollow">GameObject of the object that the camera will follow</param>
	/// <param name="maxSpeed">The speed the camera will follow at</param>
	/// <param name="snapDistance">The distance the camera will need to be from the object in order to SNAP to the objects position</param>
	public void FollowObject(GameObject toFollow, float maxSpeed, float snapDistance)
	{
		followObject = true;
		objectToFollow = toFollow;
		capSpeedPerSecond = maxSpeed;
		withinAreaStopCap = snapDistance;
	}
	
	/// <summary>
	/// Makes the camera stop following the object.
	/// </summary>
	public void StopFollow()
	{ followObject = false; }
	
	private void CalculateShake()
	{
		if(shakeList.Count > 0)
		{
			// Expired shakes are collected first and removed afterwards, so the list is never
			// changed while it is being walked by index.
			List<ShakeEntry> removeList = new List<ShakeEntry>();
			Vector2 totalAmount = Vector2.zero;
			for(int y=0; y<shakeList.Count; y++)
			{
				// The sum includes shakes that expire on this frame, so their amount still counts
				// for one last frame.
				totalAmount += shakeList[y].amount;
				shakeList[y].SetTime(shakeList[y].time - Time.deltaTime);
				if(shakeList[y].time <= 0) { removeList.Add(shakeList[y]); }
			}
			for(int r=0; r<removeList.Count; r++)
			{
				shakeList.Remove(removeList[r]);
			}
			// The iTween shake is restarted only when the summed amount changes, which lets a
			// running shake keep playing.
			if (totalAmount != oldTotalShakeAmount)
			{
				iTween.Stop(theCamera.gameObject, "ShakePosition", false);
				
				if(shakeList.Count >= 1)
				{
					// The restarted shake lasts as long as the longest remaining shake.
					float highestTime = 0;
					
					for(int i=0; i<shakeList.Count; i++)
					{
						if(shakeList[i].time > highestTime)
						{ highestTime = shakeList[i].time; }
					}
					
					iTween.ShakePosition(theCamera.gameObject, iTween.Hash("amount", (Vector3)totalAmount, "time", highestTime, "islocal", true));
				}
				else
				{
					// With every shake gone, the camera eases back to its local origin over 0.05
					// seconds.
					iTween.MoveTo(theCamera.gameObject, iTween.Hash("position", Vector3.zero, "time", 0.05f, "easetype", iTween.EaseType.easeInOutSine, "islocal", true));
				}
			}
			oldTotalShakeAmount = totalAmount;
		}
		else
		{
			if(oldTotalShakeAmount != Vector2.zero)
			{
				oldTotalShakeAmount = Vector2.zero;
				theCamera.transform.localPosition = Vector3.zero;
			}
		}
		
		// Fallback return to centre at 25 units per second; a step shorter than the remaining
		// distance snaps to zero so it cannot overshoot.
		if(shakeList.Count == 0)
		{
			if(theCamera.transform.localPosition != Vector3.zero)
			{
				float returnSpeed = 25;
				Vector3 difference = Vector3.zero - theCamera.transform.localPosition;
				if(difference.magnitude < returnSpeed * Time.deltaTime)
				{
					theCamera.transform.localPosition = Vector3.zero;
				}
				else
				{
					theCamera.transform.localPosition += difference.normalized * returnSpeed * Time.deltaTime;
				}
			}
		}
	}
	
	/// <summary>
	/// Shake the camera for <param name="time"/>
	/// </summary>
	/// <param name="amount">The amount of this camera to shake on the X and Y axis</param>
	/// <param name="time">The amount of time which the shake effect should last</param>
	public void Shake(Vector2 amount, float time)
	{
		// Shakes stack: each added entry adds its amount to the total until its own time runs out.
		shakeList.Add(new ShakeEntry(amount, time));
	}
	
	/// <summary>
	/// Makes the camera zoom to <param name="newSize"/> over <param name="time"/>.
	/// </summary>
	/// <param name="newSize">The orthagraphic size that the camera will zoom to</param>
	/// <param name="time">The amount of time the zoom will take</param>
	/// <param name="ignoreTimeScale">If set to <c>true</c> it will ignore the timescale</param>
	/// <param name="easeType">The type of easing to be used</param>
	public void SetOrthoZoom(float newSize, float time, bool ignoreTimeScale, G.MathEasing.types easeType)
	{
		zoomTimer = 0;
		zooming = true;
		newZoom = newSize;
		zoomTime = time;
		zoomIgnoreTimeScale = ignoreTimeScale;
		// Each call starts a new ease from the current size, so a zoom can be interrupted and
		// retargeted.
		originalZoom = theCamera.orthographicSize;
		zoomEaseType = easeType;
	}
	
	private void CalculateOrthoZoom()
	{
		if(zooming == true)
		{
			// The timer grows by the time-scale factor each frame and stops once it reaches
			// zoomTime, so a zoom takes zoomTime seconds.
			zoomTimer += G.GetTimeScale(zoomIgnoreTimeScale);
			theCamera.orthographicSize = G.MathEasing.CalculateEase(zoomEaseType, originalZoom, newZoom, zoomTimer, zoomTime);
			if(zoomTimer >= zoomTime)
			{ zooming = false; }
		}
	}
	
	/// <summary>
	/// A class, not a struct, so SetTime changes the entry held in the list.
	/// </summary>
	private class ShakeEntry
	{
		public Vector2 amount;
		public float time;
		public ShakeEntry(Vector2 amount, float time) 
		{ 
			this.amount = amount;
			this.time = time;
		}
		public void SetTime(float newTime) { time = newTime; }
	}
}
