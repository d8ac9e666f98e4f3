// Host-side entry of the engine stand-in (not Unity API): the host registers scenes and assets, steps frames and sets input.
using System;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		/// <summary>Raised with the scene's name each time a level is loaded.</summary>
		public static event Action<string> SceneLoaded;

		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get; set; }

		public static void RegisterScene(string name, Action build)
		{
			Engine.scenes[name] = build;
		}

		public static void RegisterResource(string path, Object asset)
		{
			Engine.resources[path] = asset;
		}

		/// <summary>Builds a prefab: an asset that lives outside every scene and is only copied by Instantiate.</summary>
		public static GameObject BuildPrefab(Func<GameObject> build)
		{
			bool was = Engine.buildingAsset;
			Engine.buildingAsset = true;
			try
			{
				return build();
			}
			finally
			{
				Engine.buildingAsset = was;
			}
		}

		/// <summary>Loads a registered scene now, as the first scene of a run.</summary>
		public static void LoadScene(string name)
		{
			Engine.Load(name, false);
		}

		public static void Step(float dt)
		{
			Engine.Step(dt);
		}

		public static void Seed(int seed)
		{
			Random.EngineSeed(seed);
		}

		public static string PersistentDataPath
		{
			get { return Application.persistentDataPath; }
			set { Application.persistentDataPath = value; }
		}

		/// <summary>The first live object with that name, inactive ones included.</summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.Find(g => !g.destroyed && g.name == name && g.activeInHierarchy)
				?? Engine.objects.Find(g => !g.destroyed && g.name == name);
		}

		internal static void RaiseSceneLoaded(string name)
		{
			SceneLoaded?.Invoke(name);
		}
	}
}
