using UnityEngine;
using System.Collections;

namespace Manager
{
	public class ManagerDefault : MonoBehaviour 
	{
		public Rect screenPosition;
	
		private float oldRealTime;
		public float realDeltaTime;
		//Used for quitting stuff
		private int quitStage = 0;
		
		void Awake () 
		{
			G.Managers.Default = this;
			
			// With no loading state, the game goes to the loading scene first; otherwise it
			// returns to the scene that sent it here.
			if(G.loading == null)
			{ Application.LoadLevel("loading"); }//This is done so that nothing errors out with the first launch
			else 
			{ Application.LoadLevel(G.previousScene); }
			
			RealTimerAwake();
		}

		void Update () 
		{
			DefaultControls();
			RealTimerUpdate();
			
			//Save frame count down
			if(G.saveFrameCountDown > 0)
			{
				// The countdown delays the disk write, so several changes close together end in
				// one PlayerPrefs.Save.
				G.saveFrameCountDown--;
				if(G.saveFrameCountDown == 0)
				{
					Debug.Log("SAVED TO COMPUTER");
					PlayerPrefs.Save();
				}
			}
		}
		
		void OnApplicationPause(bool state)
		{
			//Because when it pauses (like building the game) before the first frame happens weird stuff happens where realtimeSinceStartup is offset
			if(state == false)
			{
				// Resets the baseline on resume so the pause is not counted in the next
				// realDeltaTime.
				oldRealTime = Time.realtimeSinceStartup;
			}
		}
		
		private void DefaultControls()
		{
			//Temp quit stuff
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				Application.Quit();
			}
		}
		
		public void RealTimerOldReset()
		{ oldRealTime = Time.realtimeSinceStartup; }
		
		private void RealTimerAwake()
		{
			RealTimerOldReset();
		}
		
		private void RealTimerUpdate()
		{
			// Unscaled time between frames, not affected by Time.timeScale.
			realDeltaTime = Time.realtimeSinceStartup - oldRealTime;
			RealTimerOldReset();
		}
		
		//This was done because when quitting the application if you do it too quickly the graphics don't get reset properly and it crashes or does something bad stuff
		void OnApplicationQuit()
		{
			if(quitStage == 0)
			{
				// The first quit request is cancelled so the screen size can be restored first.
				// quitStage 1 lets the second request go through.
				Application.CancelQuit();
				
				StartCoroutine(QuitRes());
			}
		}
		
		IEnumerator QuitRes()
		{
			// The screen is blanked before the size change so nothing is drawn during the switch.
			Camera.main.cullingMask = 0;
			Camera.main.backgroundColor = Color.black;
			yield return new WaitForEndOfFrame();
			G.ApplyStartupScreenSize();
			quitStage = 1;
			yield return new WaitForEndOfFrame();
			Application.Quit();
		}
	}
}
