/*
 * Registers the "start" scene and a shared background-music prefab, and builds the intro scene.
 * BuildIntro creates the camera, the sound loader and the test menu, then the intro animation
 * helper with the house, truck and panda. After those come the title, the start button, the water
 * gun and the backdrop fire. The Intro component ends up holding the test menu and the water gun.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Scenes the intro's test menu offers (shown in test mode only).</summary>
    public static readonly List<string> TestScenes = new List<string> { "firestationlevel", "roadlevel", "houselevel", "roomtester", "presetroomtester",
        "car", "pathlogic", "bus", "leantween", "firetest", "setdressing", "roadtools" };

    /// <summary>
    /// The field exists so the registration lambda runs during the class's static initialization.
    /// Its stored value is not read here.
    /// </summary>
    static readonly bool registeredIntro = Register(() =>
    {
        EngineHost.RegisterScene("start", BuildIntro);
        EngineHost.RegisterResource("Prefab/Sounds/BackgroundMusicContainer", EngineHost.BuildPrefab(() =>
        {
            GameObject container = Obj("BackgroundMusicContainer");
            // Seven ambient holders are made, one per music name, each named with an "Ambient"
            // suffix.
            foreach (string music in new[] { "Splash", "FireStation", "Radio", "DressingRoom", "Road", "House", "Victory" })
                Holder(container.transform, music + "Ambient", true, 60f);
            container.AddComponent<SoundDictionaryContainer>();
            return container;
        }));
    });

    /// <summary>"start": the come-in animation, the title, the start button, the water spray and the backdrop fire.</summary>
    static void BuildIntro()
    {
        Cam("Main Camera", new Vector3(0f, 1f, -10f), new Vector3(0f, 1f, 0f));
        // The scene's sound container is a prefab that the loader copies in, as the scene file holds it.
        GameObject sounds = EngineHost.BuildPrefab(() => Sounds("Sounds_Start", null, "DPFF_SFX_IntroLogo", "DPFF_SFX_IntroHoseSpray", "DPFF_AMB_IntroFireLoop",
            "DPFF_SFX_IntroTruck", "DPFF_SFX_IntroFiremenLand", "DPFF_SFX_IntroDoorBangOne", "DPFF_SFX_IntroDoorBangTwo", "DPFF_SFX_IntroDoorBangOpen"));
        // The loader gets a list holding only the Sounds_Start prefab built above.
        Add<SoundContainerLoader>(Obj("SoundContainerLoader"), "dictionariesToLoad", new List<GameObject> { sounds });
        // The menu receives a copy of TestScenes as an array, so editing the list later does not
        // change an already built menu.
        var testMenu = Add<TestMenu>(Obj("TestMenu"), "testScenes", TestScenes.ToArray());

        GameObject intro = Obj("Intro");
        GameObject helper = Obj("IntroAnimationHelper", intro.transform);

        GameObject house = Obj("House", helper.transform, new Vector3(0f, 0f, 5f));
        house.AddComponent<MeshRenderer>();
        // Animation events raised on the house are sent to the helper object, where
        // IntroAnimationHelper is attached below.
        Add<AnimationEventReceiver>(house, "receiver", helper);
        var houseAnimation = house.AddComponent<Animation>();
        houseAnimation.playAutomatically = false;
        // The 2-second clip fires three events at 0.5, 1 and 1.5 seconds. They come in the order
        // of the door-bang-one, bang-two and bang-open sounds loaded above.
        houseAnimation.clip = Clip("HouseComeIn", 2f, "OnAnimationEvent:OnBangOne", 0.5f, "OnAnimationEvent:OnBangTwo", 1f, "OnAnimationEvent:OnBangOpen", 1.5f);
        houseAnimation.AddClip(houseAnimation.clip, houseAnimation.clip.name);

        GameObject animals = Obj("Animals", helper.transform, new Vector3(0f, 0f, 2f));
        var animalAnimation = Obj("Truck", animals.transform).AddComponent<Animation>();
        animalAnimation.playAutomatically = false;
        animalAnimation.clip = Clip("TruckJumpIn", 1f);
        animalAnimation.AddClip(animalAnimation.clip, animalAnimation.clip.name);
        var animator = Obj("Panda", animals.transform).AddComponent<Animator>();
        // Idle is passed true and RunIn is not.
        EngineHost.AddState(animator, "Idle", Clip("Idle", 1f), true);
        EngineHost.AddState(animator, "RunIn", Clip("RunIn", 1f));
        // The animals jump in at 2 seconds, when the 2-second house clip ends, and the intro ends
        // at 3.5 seconds.
        Set(helper.AddComponent<IntroAnimationHelper>(), "animations", new[] { animalAnimation }, "houseAinmation", houseAnimation,
            "animators", new[] { animator }, "animalJumpInTime", 2f, "endTime", 3.5f, "animalParent", animals);

        GameObject title = Obj("IntroTitle", intro.transform, new Vector3(0f, 3f, 0f));
        var titleAnimation = title.AddComponent<Animation>();
        titleAnimation.playAutomatically = false;
        titleAnimation.clip = Clip("TitleIn", 0.7f);
        titleAnimation.AddClip(titleAnimation.clip, titleAnimation.clip.name);
        title.AddComponent<IntroTitle>();

        // The button gets a box of size 2 and a raycast receiver, so a ray cast against it can
        // find it.
        GameObject button = Obj("StartButton", intro.transform, new Vector3(0f, -1f, 0f));
        Box(button, 2f);
        button.AddComponent<DPCommon.DPRaycastReceiver>();
        button.AddComponent<StartButton>();

        GameObject gun = Obj("WaterGun", intro.transform, new Vector3(-3f, -1f, 0f));
        // The water particles are configured with 1 and two false flags before the gun script is
        // added.
        EngineHost.SetParticles(Obj("Water", gun.transform).AddComponent<ParticleSystem>(), 1f, false, false);
        var waterGun = gun.AddComponent<IntroWaterGun>();
        Set(intro.AddComponent<Intro>(), "testMenu", testMenu, "waterGun", waterGun);

        GameObject fire = Obj("IntroFire", null, new Vector3(0f, 0f, 5f));
        GameObject flames = Obj("Fire", fire.transform);
        flames.AddComponent<FFFire>();
        Obj("Flames", flames.transform).AddComponent<ParticleSystem>();
        // The fire controller gets the same house object that plays HouseComeIn, with a grow time
        // of 4 seconds.
        Add<IntroFireController>(fire, "fireGrowTime", 4f, "houseModel", house);
    }
}
