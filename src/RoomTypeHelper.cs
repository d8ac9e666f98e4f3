/*
 * GetRoomType returns RoomType.None for every entrance and exit pair.
 */
using UnityEngine;

public class RoomTypeHelper
{

	public RoomTypeHelper () {
	
	}

	public RoomType GetRoomType(EntranceType entrance, ExitType exit) {
		
		return RoomType.None;

	}

}
