/*
 * Builds the house level's cut-scene objects in code and wires them into the scene's step
 * components. HouseCutScenes fills three steps taken from order by position: entrance at 0, finish
 * at 2 and newspaper at 3. CutFireFighter, CutCam and CutPath are the shared builders. The same
 * truck, both firefighters and the platform's FireFighterInPlatform are handed to more than one
 * step, so those steps act on one set of objects rather than copies. HouseEntrancePrefab builds
 * the door with its break clip and the two ways in.
 */
using System.Collections.Generic;
using UnityEngine;
using DPCommon;

/// <summary>
/// The house level's cut scenes: the street where the truck drives in and the crowd gathers, the
/// front door, the two firefighters, the rescued animals, the confetti and the newspaper.
/// </summary>
public static partial class Scenes
{
    /// <summary>The front door: its break clip and each firefighter's way in (by Id).</summary>
    static HouseEntrance HouseEntrancePrefab()
    {
        return EngineHost.BuildPrefab(() =>
        {
            GameObject entrance = Obj("HouseEntrance");
            var door = Obj("Door", entrance.transform).AddComponent<Animation>();
            door.playAutomatically = false;
            door.clip = Clip("BreakDoor", 1.3f);
            door.AddClip(door.clip, door.clip.name);
            // The clip is also added under its own name so it can be played by name. The two paths
            // start on opposite sides at x -1 and 1, both pass through (0, 0, -0.5), and end 0.5
            // apart. Array index 0 and 1 match the ids passed to CutFireFighter.
            return Add<HouseEntrance>(entrance, "breakDoorAnimation", door, "enterPaths", new[]
            {
                CutPath("EnterPath1", entrance.transform, new Vector3(-1f, 0f, -2f), new Vector3(0f, 0f, -0.5f), new Vector3(0f, 0f, 2f)),
                CutPath("EnterPath2", entrance.transform, new Vector3(1f, 0f, -2f), new Vector3(0f, 0f, -0.5f), new Vector3(0.5f, 0f, 2f))
            }).gameObject;
        }).GetComponent<HouseEntrance>();
    }

    /// <summary>The fields and objects of the entrance, finish and newspaper steps.</summary>
    static void HouseCutScenes(HouseLevelStep[] order, FireTruckPlatform platform)
    {
        GameObject street = Obj("Street");
        GameObject truck = Obj("FireTruck", street.transform, new Vector3(-30f, 0f, -10f));
        // The drive-in path runs from the truck's start at (-30, 0, -10) to (-6, 0, -10) over 3
        // seconds. The finish step's FireTruckPosition sits on the same point, so the truck is
        // already in place for the finish.
        var fireTruck = Add<FireTruckInHouse>(truck, "driveInPath", CutPath("DriveInPath", street.transform, truck.transform.position, new Vector3(-6f, 0f, -10f)), "driveInTime", 3f);
        // Ids 0 and 1 pick EnterPath1 and EnterPath2 in the entrance prefab.
        FireFighter fireFighter1 = CutFireFighter("FireFighter1", truck.transform, 0);
        FireFighter fireFighter2 = CutFireFighter("FireFighter2", truck.transform, 1);

        GameObject crowd = Obj("Masses", street.transform);
        var stands = new Transform[3];
        // The three stands sit 1.5 apart along z -5, at x -10, -8.5 and -7.
        for (int i = 0; i < stands.Length; i++)
            stands[i] = Obj("Stand" + (i + 1), crowd.transform, new Vector3(-10f + 1.5f * i, 0f, -5f)).transform;
        var masses = new Animator[5];
        // The five crowd members start inactive, each with its own gasping and crying sounds, and
        // are handed to MassesManager as Animators.
        for (int i = 0; i < masses.Length; i++)
        {
            GameObject mass = Obj("Mass" + (i + 1), crowd.transform);
            Sounds("Sounds_Mass" + (i + 1), mass.transform, "DPFF_VO_EX_Gasping_big", "DPFF_VO_EX_Crying_big");
            mass.SetActive(false);
            masses[i] = mass.AddComponent<Animator>();
        }

        Transform anchor = Obj("FinalRoomCameraAnchor", street.transform).transform;
        // order must have at least four entries, with index 0 an EnterCutSceneStep, 2 a
        // FinishCutSceneStep and 3 a NewspaperStep, or the casts throw. Index 1 is not touched
        // here. The platform moves between y -4 (hidden) and y -1 (shown) at z -7. The entrance
        // point at x 2.5 lies midway between the two firefighter positions at 1.5 and 3.5.
        Set((EnterCutSceneStep)order[0], "startCamera", CutCam("StartCamera", new Vector3(-16f, 5f, -30f), new Vector3(-16f, 1f, -10f)),
            "carStopCamera", CutCam("CarStopCamera", new Vector3(-4f, 4f, -24f), new Vector3(-3f, 1f, -8f)),
            "entranceCamera", CutCam("EntranceCamera", new Vector3(1f, 3f, -17f), new Vector3(1f, 1f, -3f)),
            "finalRoomCamera", CutCam("FinalRoomCamera", new Vector3(0f, 2f, 0f), new Vector3(0f, 1f, 7f), anchor),
            "fireTruck", fireTruck, "fireFighter1", fireFighter1, "fireFighter2", fireFighter2,
            "platformHidePosition", Obj("PlatformHidePosition", street.transform, new Vector3(0f, -4f, -7f)).transform,
            "platformShowPosition", Obj("PlatformShowPosition", street.transform, new Vector3(0f, -1f, -7f)).transform,
            "fireFighterPosition1", Obj("FireFighterPosition1", street.transform, new Vector3(1.5f, 0f, -2f)).transform,
            "fireFighterPosition2", Obj("FireFighterPosition2", street.transform, new Vector3(3.5f, 0f, -2f)).transform,
            "entrancePosition", Obj("EntrancePosition", street.transform, new Vector3(2.5f, 0f, 0f)).transform,
            "massesManager", Add<MassesManager>(crowd, "masses", masses, "standPositions", stands),
            "pandaWalkInPath", CutPath("PandaWalkInPath", street.transform, new Vector3(-6f, 0f, -8.5f), new Vector3(-2f, 0f, -6f), new Vector3(1.5f, 0f, -3f)));

        // The rescued animals start inactive under Celebration and are passed to the finish step
        // as a list.
        GameObject party = Obj("Celebration");
        var animals = new List<GameObject>();
        foreach (string name in new[] { "Cat", "Dog", "Pig", "Cow", "Raccoon" })
        {
            GameObject animal = Obj(name, party.transform);
            animal.AddComponent<Animator>();
            animal.SetActive(false);
            animals.Add(animal);
        }
        Transform truckPosition = Obj("FireTruckPosition", party.transform, new Vector3(-6f, 0f, -10f)).transform;
        truckPosition.eulerAngles = new Vector3(0f, 90f, 0f);
        // Confetti is placed 4 units above (2.5, 0, -4), the end of FireFighterPath.
        var confetti = Add<ParticleSystem>(Obj("Confetti", party.transform, new Vector3(2.5f, 4f, -4f)), "m_PlayOnAwake", false, "m_Loop", false);
        // The camera stored as startCamera is PlatformStopCamera. It sits at the platform's shown
        // position (0, -1, -7) and looks along +z. ElephantPath and LastSaveAnimalPath both start
        // at that same x and z. platform must hold a FireFighterInPlatform in its children, or
        // reading .gameObject on the result throws.
        Set((FinishCutSceneStep)order[2], "finalCamera", CutCam("FinalCamera", new Vector3(2f, 3f, -14f), new Vector3(2f, 1f, -4f)),
            "WaveCamera", CutCam("WaveCamera", new Vector3(2f, 5f, -24f), new Vector3(2f, 2f, -4f)),
            "startCamera", CutCam("PlatformStopCamera", new Vector3(0f, -1f, -7f), new Vector3(0f, -1f, 0f)),
            "fireFighters", new List<GameObject> { fireFighter1.gameObject, fireFighter2.gameObject }, "animals", animals,
            "FireFighterOutPosition", Obj("FireFighterOutPosition", party.transform, new Vector3(4f, 0f, -5f)).transform,
            "fireTruckPosition", truckPosition,
            "animalStandPsotions", new[] { Obj("AnimalStand1", party.transform, new Vector3(5.5f, 0f, -6f)).transform,
                Obj("AnimalStand2", party.transform, new Vector3(6.5f, 0f, -5f)).transform, Obj("AnimalStand3", party.transform, new Vector3(7.5f, 0f, -6f)).transform },
            "fireFighterPath", CutPath("FireFighterPath", party.transform, new Vector3(2.5f, 0f, 1f), new Vector3(2.5f, 0f, -4f)),
            "elephantPath", CutPath("ElephantPath", party.transform, new Vector3(0f, 0f, -7f), new Vector3(-1f, 0f, -5f)),
            "lastSaveAnimalPath", CutPath("LastSaveAnimalPath", party.transform, new Vector3(0f, 0f, -7f), new Vector3(2.5f, 0f, -5.5f)),
            "elephant", platform.GetComponentInChildren<FireFighterInPlatform>().gameObject, "confetti", confetti, "truck", fireTruck);

        // The newspaper page is placed at x 100, apart from the street. Its two cameras both look
        // at it from z -2 and then z -8, which gives the zoom-out over zoomOutTime of 2 seconds.
        NewspaperStep newspaper = (NewspaperStep)order[3];
        GameObject page = Obj("NewspaperPage", newspaper.transform, new Vector3(100f, 0f, 0f));
        Box(page, 4f);
        page.AddComponent<DPRaycastReceiver>();
        // The bake camera has the same pose as WaveCamera. It renders into a 256 by 256 ARGB32
        // texture with a 16-bit depth buffer instead of to the screen.
        Camera bakeCamera = CutCam("BakeCamera", new Vector3(2f, 5f, -24f), new Vector3(2f, 2f, -4f), newspaper.transform);
        bakeCamera.targetTexture = new RenderTexture(256, 256, 16, RenderTextureFormat.ARGB32);
        bakeCamera.gameObject.AddComponent<BakeTextureHelper>();
        // The flash sprite sits one unit in front of the page and starts disabled.
        var flash = Obj("Flash", page.transform, new Vector3(0f, 0f, -1f)).AddComponent<SpriteRenderer>();
        flash.enabled = false;
        Set(newspaper, "photoRender", Obj("Photo", page.transform).AddComponent<MeshRenderer>(), "bakeCamera", bakeCamera,
            "startCamera", CutCam("NewspaperStartCamera", new Vector3(100f, 0f, -2f), new Vector3(100f, 0f, 0f)),
            "finalCamera", CutCam("NewspaperFinalCamera", new Vector3(100f, 0f, -8f), new Vector3(100f, 0f, 0f)), "zoomOutTime", 2f, "flash", flash);
    }

    /// <summary>One of the house level's two firefighters, riding in the truck, with the point a kiss lands on.</summary>
    static FireFighter CutFireFighter(string name, Transform truck, int id)
    {
        // The kiss point is 0.6 units along local -z from the firefighter's root. It is set on the
        // first FireFighterAnimationHelper found under that root.
        FireFighter fireFighter = HouseFireFighter(name, truck, id);
        Set(fireFighter.GetComponentInChildren<FireFighterAnimationHelper>(), "kissPosition", Obj("KissPosition", fireFighter.transform, new Vector3(0f, 0f, -0.6f)).transform);
        return fireFighter;
    }

    /// <summary>A pose the main camera is moved to (not rendering).</summary>
    static Camera CutCam(string name, Vector3 position, Vector3 lookAt, Transform parent = null)
    {
        // The camera is disabled so it never draws on its own. It only supplies a position and
        // rotation. A parent, such as the final-room anchor, makes the pose follow that transform.
        Camera cam = Cam(name, position, lookAt, false, parent);
        cam.enabled = false;
        return cam;
    }

    /// <summary>A LeanTween path of straight legs through these points in the parent's space.</summary>
    static LeanTweenPath CutPath(string name, Transform parent, params Vector3[] stops)
    {
        // Each neighbouring pair of stops becomes one group of four points, laid out as start,
        // end, start, end. For example, three stops give two legs and eight points. Fewer than two
        // stops give an empty array.
        var points = new List<Vector3>();
        for (int i = 1; i < stops.Length; i++)
            points.AddRange(new[] { stops[i - 1], stops[i], stops[i - 1], stops[i] });
        return Add<LeanTweenPath>(Obj(name, parent), "localPoints", points.ToArray());
    }
}
