using UnityEngine;

/// <summary>
/// 地面上的火
/// </summary>
public class FireOnPath : CombustibleObject {
	
	public FireOnPath(){
		
	}

}
