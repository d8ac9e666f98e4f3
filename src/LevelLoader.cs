/*
 * Picks one of the inspector-assigned road levels at random, keeps it and destroys the GameObjects
 * of all the others. GetLevelInfo reads from the kept level, so it needs LoadLevel to have run
 * first.
 */
using UnityEngine;
public class LevelLoader : MonoBehaviour {
    [SerializeField]
    RoadLevel[] levels= null;
    [SerializeField]
    int testLevelIndex = 0;
    int selectedLevelNum;
    RoadLevel roadLevel;

    /// <summary>
    /// Static, so it outlives this loader and lets the next load avoid repeating the previous pick.
    /// </summary>
    private static int lastSelectedLevel = 0;

    public RoadLevel LoadLevel() {
        selectedLevelNum = GenerateSelectedLevel();
        roadLevel = GetLevelByIndex(selectedLevelNum);
        return roadLevel;
    }

    public string GetLevelInfo() {
        return roadLevel.GetLevelInfo();
    }

    private int GenerateSelectedLevel() {
        int selectedLevelIndex = 1;
        do {
            // A one-based number from 1 to levels.Length; with a single level the loop exits even
            // on a repeat.
            selectedLevelIndex = Random.Range(1, levels.Length + 1);
        } while (selectedLevelIndex == lastSelectedLevel && levels.Length > 1);
        lastSelectedLevel = selectedLevelIndex;
        return selectedLevelIndex;
    }

    private string GenerateLevelStr() {
        string levelStr = "Level_";
        if (selectedLevelNum < 10)
        {
            levelStr = levelStr + "0" + selectedLevelNum;
        }
        else
        {
            levelStr += selectedLevelNum;
        }
        return levelStr;
    }

    private RoadLevel GetLevelByIndex(int index)
    {
        RoadLevel rLevel = null;
        for (int i = 0; i < levels.Length; i++)
        {
            // The index is one-based, so number 2 keeps levels[1].
            if (i == index - 1)
            {
                rLevel = levels[i];
            }
            else
            {
                Destroy(levels[i].gameObject);
            }
        }

        return rLevel;
    }
    


}
