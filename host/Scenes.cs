// The game's scenes as the engine would load them from the build's scene list: each builder creates the
// scene's objects with the game's real components (see SceneBuilder for how serialized fields are set).
using UnityEngine;

public static class Scenes
{
	public const string FirstScene = "RYFirstScene";
	public const string GameScene = "RYGameScene1";

	public static void Register()
	{
		Engine.RegisterScene(0, FirstScene, BuildFirstScene);
		Engine.RegisterScene(1, GameScene, BuildGameScene);
		Engine.RegisterAsset("Initial_CutScene/bob_cut_scene_SkeletonData", BobCutScene);
	}

	/// <summary>The launch scene: loading blocks, splash, privacy panel and the bob cut-scene, run by RYFirstSceneManager.</summary>
	static void BuildFirstScene()
	{
		GameObject go = SceneBuilder.Create("RYFirstSceneManager", null, typeof(RYFirstSceneManager));
		RYFirstSceneManager manager = go.GetComponent<RYFirstSceneManager>();
		SceneBuilder.Set(manager, "mUtilityManager", SceneBuilder.Prefab("RYUtilityManagerController", typeof(RYUtilityManagerController)));
		SceneBuilder.Wire(manager, go, 0);
		Transform privacy = manager.transform.Find("mPrivacyPolicy");
		manager.transform.Find("mPrivacyPolicyConfirmBtn").SetParent(privacy, false);
		privacy.gameObject.SetActive(false);
		for (int i = 0; i < SceneBuilder.DefaultArrayLength; i++)
			manager.transform.Find("m_LoadingBlocks_" + i).gameObject.SetActive(false);
		SceneBuilder.HandlerButtons(manager, go);
		SceneBuilder.Companions(go);
		go.SetActive(true);
	}

	/// <summary>Placeholder art for the intro cut-scene's skeleton: one animation, as long as the cut-scene's texts run.</summary>
	static Object BobCutScene()
	{
		Spine.Unity.SkeletonDataAsset asset = ScriptableObject.CreateInstance<Spine.Unity.SkeletonDataAsset>();
		asset.name = "bob_cut_scene_SkeletonData";
		asset.GetSkeletonData(true).FindAnimation("animation").Duration = 25f;
		return asset;
	}

	/// <summary>The game scene: level map and game play, opened by RYUserInterfaceManager (see GameScene).</summary>
	static void BuildGameScene()
	{
		global::GameScene.Build();
	}
}
