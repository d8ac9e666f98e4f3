using UnityEngine;

/// <summary>
/// 在物体上的火
/// </summary>
public class FireOnObject : CombustibleObject {

	public FireOnObject(){
		
	}
}
