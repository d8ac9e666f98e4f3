/*
 * Finds the MapPath components under a parent object. When manual selection is on, a child test
 * menu picks one of them. When it is off, one is drawn at random at start and handed out when
 * AskForMap is called. Either way the chosen path is enabled and announced through OnPathChosen.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapPathSelector : MonoBehaviour {
	//for manual level selection
	[SerializeField]
	bool manualSelectionEnabled;
	[SerializeField]
	GameObject pathsParent;

	[SerializeField]
	List<int> idFilter;

	MapPath randomPath;

	PathSelectTestMenu testMenu;
	void Start(){
		MapPath[] pathsArr = pathsParent.GetComponentsInChildren<MapPath> ();
		List<MapPath> remainingPaths = FiltPathes (pathsArr);

		testMenu = GetComponentInChildren<PathSelectTestMenu> ();
		if (manualSelectionEnabled) {
			testMenu.OnPathChosen += ChoosePath;
			testMenu.Initialize (remainingPaths.ToArray());
		} else {
			testMenu.Hide ();
			// Any index of the list can be drawn; with no paths found the list is empty and
			// indexing throws.
			randomPath = remainingPaths [Random.Range (0, remainingPaths.Count)];
		}
	}

	List<MapPath> FiltPathes(MapPath[] pathes){
		List<MapPath> remainingPathes = new List<MapPath> ();
		if (idFilter.Count > 0) {
			foreach (MapPath path in pathes) {
				remainingPathes.Add (path);
			}
		} else {
			remainingPathes = new List<MapPath> (pathes);
		}
		return remainingPathes;
	}
	
	public event MapPathSelectorHandler OnPathChosen;
	public delegate void MapPathSelectorHandler(MapPath path);

	public void AskForMap(){
		// In manual mode this does nothing, because the menu's OnPathChosen drives ChoosePath
		// instead.
		if (!manualSelectionEnabled) {
			ChoosePath (randomPath);
		}
	}

	void ChoosePath(MapPath path){
		if (manualSelectionEnabled) {
			testMenu.Hide ();
		}

		path.EnablePath ();

		if (OnPathChosen != null) {
			OnPathChosen (path);
		}
	}
}
