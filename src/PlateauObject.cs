/*
 * An environment object that only forwards Start and Update to BaseEnvironmentObject, so it just
 * caches its mesh.
 */
using UnityEngine;

public class PlateauObject : BaseEnvironmentObject{
	public void Start(){	
		base.Start();
	}
	
	public void Update(){
		base.Update();
	}
}
