/*
 * Builds the level root from the NewScene prefab and wires it in stages. First come the camera and
 * the lobby pieces, which go to LevelSceneManager. Then the jail and the three story scenes, the
 * first-level characters, and a UI whose sliders, buttons and groups are stored in LevelManager
 * fields. Last come the character and army prefabs in LevelManager's g_ fields, which the level
 * instantiates later. The helpers below return the object or array they make, so every fill can be
 * written into a field by the caller.
 */
using UnityEngine;
using UnityEngine.UI;
using static SceneBuilder;

/// <summary>
/// The level prefab (GameManager.newScene) with its Main Camera, and the prefabs held in its fields:
/// the player's king and killer, the NPC kings and killers, the army, the scene pieces. Each
/// character's Animator is given the events its clips would call.
/// </summary>
static class LevelPrefab
{
    /// <summary>
    /// Only Body applies this tag, so the player's king and killer get it; NPCKing, NPCKiller and
    /// Army never call Body, so those objects keep no tag from here.
    /// </summary>
    const string Tag = "PlayerController";

    /// <summary>
    /// Returns the same root it builds, after every field under it has been assigned.
    /// </summary>
    public static GameObject Build()
    {
        GameObject root = Prefab("NewScene");

        // The camera follows this level's characters, so each round starts with a fresh one.
        GameObject mainCamera = Child(root, "Main Camera");
        // Unity's Camera.main finds the camera by this tag.
        mainCamera.tag = "MainCamera";
        // Ten units back on z, so sprites lying at z 0 sit in front of the camera.
        mainCamera.transform.localPosition = new Vector3(0, 0, -10);
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<CameraMove>();
        mainCamera.AddComponent<LockPosition>();

        // World: the scene pieces under the lobby, the jail, the three stories.
        GameObject lobbyPiece = ScenePiece(Prefab("Lobby"), false);
        // Only this piece is built with kingStory true, so it alone gets the
        // EnterKingStoryScenePoint door.
        GameObject kingPiece = ScenePiece(Prefab("KingStoryLobby"), true);
        GameObject lobby = Child(root, "Lobby");
        // Unlike the two prefab pieces above, this piece is already placed under the lobby; it
        // fills slot 0 of m_CurrentScenePrefabs at 961, while slot 1 starts null.
        GameObject firstPiece = ScenePiece(Child(lobby, "Lobby"), false);

        LevelSceneManager sceneManager = Add<LevelSceneManager>(root, "LevelSceneManager");
        AudioSource music = sceneManager.gameObject.AddComponent<AudioSource>();
        music.clip = Resources.Load<AudioClip>("Sound/bgm");
        music.loop = true;
        sceneManager.g_BackgroundMusic = music;
        // The order gives the slots: index 0 is the plain lobby piece and index 1 the king-story
        // piece.
        Set(sceneManager, "m_ScenePrefabs", new[] { lobbyPiece, kingPiece });
        Set(sceneManager, "m_ScenesObjectParent", lobby.transform);
        Set(sceneManager, "m_CurrentScenePrefabs", new GameObject[] { firstPiece, null });

        JailScene jail = Add<JailScene>(root, "JailScene", false);
        // One prisoner figure per PlayerController name, made by PerController with jailed true.
        Set(jail, "m_ControllerJailPrefabs", JailFigures(jail.gameObject));
        // The count after '=' sets how many entries the array gets; the loop below reads back
        // three GameObjects and hides each one.
        Fill(jail, "m_SkeletonObjects=3");
        foreach (GameObject skeleton in Get<GameObject[]>(jail, "m_SkeletonObjects"))
        {
            skeleton.SetActive(false);
        }
        sceneManager.g_JailScene = jail;

        StoryKingScene storyKing = Add<StoryKingScene>(root, "StoryKingScene", false);
        Fill(storyKing);
        // The second king of the story starts hidden.
        Get<GameObject>(storyKing, "m_Scene2_KingController").SetActive(false);
        Animator storyAnimator = storyKing.gameObject.AddComponent<Animator>();
        // The KingStory clip calls AFUNC_ChangeScene2 at time 3, and KingStory is also the default
        // state, so the event fires without any other trigger.
        storyAnimator.AddEvent("KingStory", 3f, "AFUNC_ChangeScene2");
        storyAnimator.defaultState = "KingStory";
        StroyLoveScene storyLove = Add<StroyLoveScene>(root, "StoryLoveScene", false);
        Fill(storyLove, "m_HeadAgeSprites=4");
        StoryWCScene storyWC = Add<StoryWCScene>(root, "StoryWCScene", false);
        Fill(storyWC);
        // All three story scenes are moved to y 30, away from the characters placed at y 0 below.
        foreach (Component story in new Component[] { storyKing, storyLove, storyWC })
        {
            story.transform.localPosition = new Vector3(0, 30, 0);
        }
        // The array order, King, Love, WC, is the index order in m_StorySceneObjects.
        Set(sceneManager, "m_StorySceneObjects", new[] { storyKing.gameObject, storyLove.gameObject, storyWC.gameObject });

        LevelAssetManager assets = Add<LevelAssetManager>(root, "LevelAssetManager");
        Fill(assets, "g_AudioClips=6");

        // The characters of the first level: the NPC king walking ahead, the player's killer behind.
        NPCKing(Child(root, "NPCKingController")).transform.localPosition = Vector3.zero;
        // At x −3 this killer stands three units behind the NPC king at x 0; it is built by the
        // same Killer helper as the g_KillerController prefab at 1044.
        Killer(Child(root, "KillerController")).transform.localPosition = new Vector3(-3, 0, 0);

        // The level's UI.
        GameObject ui = Child(root, "UI");
        ui.AddComponent<Canvas>();

        ColourBackground colour = Add<ColourBackground>(ui, "ColourBackground");
        Set(colour, "m_Image", colour.gameObject.AddComponent<Image>());
        Fill(colour, "m_DeathAudioClips=3");

        LevelManager level = Add<LevelManager>(root, "LevelManager");
        level.g_LobbySceneTransform = lobby.transform;
        level.m_AttackSlider = Slider(ui, "AttackSlider", true);
        // Both sliders get maxValue 100 from Slider; only health starts full at 100, and the
        // attack slider is left at its starting value.
        level.m_HealthSlider = Slider(ui, "HealthSlider", false);
        level.m_HealthSlider.value = 100;
        level.skillBtn = Add<Button>(ui, "SkillBtn");
        // The red point is a child of the skill button.
        Child(level.skillBtn.gameObject, "RedPoint", false);
        level.guideGo = Child(ui, "Guide", false);
        Add<Button>(level.guideGo, "guidImage1");
        Add<Button>(level.guideGo, "guidImage2");
        level.guideTxt = Add<Text>(level.guideGo, "GuideText");
        level.achieveGuid = Child(ui, "AchieveGuid", false);
        Fill(level.achieveGuid.AddComponent<AchieveGuid>());
        // The LevelManager keeps only the button's GameObject, not the Button.
        level.assassnUpObj = Btn(ui, "AssassinUp", level, "AssassUpInput", false).gameObject;
        level.MedicineBottleObj = Btn(ui, "MedicineBottle", level, "MedicineBottleInput", false).gameObject;

        RestartUIGroup restart = Add<RestartUIGroup>(ui, "RestartUIGroup", false);
        // The restart group is handed the level root itself.
        restart.old = root;
        Btn(restart.gameObject, "RestartBtn", restart, "OnRestartButtonDown");
        Set(level, "m_RestartUIGroup", restart);

        PlayUIGroup play = Add<PlayUIGroup>(ui, "PlayUIGroup");
        Btn(play.gameObject, "PlayBtn", play, "OnPlayButtonDown");
        level.taskBtn = Btn(play.gameObject, "TaskBtn", play, "OnTaskBtnClick").gameObject;
        Btn(play.gameObject, "SettingBtn", play, "OnSettingBtnClick");
        play.duiHuanBtn = Btn(play.gameObject, "duiHuanBtn", play, "RedeemOpenBtnClick");
        // The arrow image is a child of the AssassinBtn object, not of the play group.
        play.arrow = Add<Image>(Btn(play.gameObject, "AssassinBtn", play, "AssassinBtn").gameObject, "arrow");
        play.redeemPanel = Child(play.gameObject, "redeemPanel", false).AddComponent<RectTransform>();
        GameObject redeemBg = Child(play.redeemPanel.gameObject, "redeemBg");
        play.redeemBg = redeemBg.AddComponent<RectTransform>();
        play.redeemInput = Add<InputField>(redeemBg, "redeemInput");
        Btn(redeemBg, "RedeemBtn", play, "RedeemBtnClick");
        Btn(redeemBg, "CloseBtn", play, "RedeemPanelCloseClick");
        play.tipText = Child(play.gameObject, "tipText", false);
        play.tipText.AddComponent<Text>();
        Add<Icon>(play.gameObject, "Icon");
        SplendidGame splendid = Add<SplendidGame>(play.gameObject, "SplendidGame");
        // This button is wired directly with AddPersistentListener to Splendid on the same object,
        // not through Btn.
        splendid.gameObject.AddComponent<Button>().onClick.AddPersistentListener(splendid, "Splendid");

        // The prefabs the level instantiates.
        level.g_KingController = King(Prefab("KingController"));
        level.g_KillerController = Killer(Prefab("KillerController"));
        level.g_NPCKingController_Yellow = NPCKing(Prefab("NPCKingController_Yellow"));
        level.g_NPCKingController_GreenSteward = NPCKing(Prefab("NPCKingController_GreenSteward"));
        // Each NPC killer pairs a prefab suffix with a PlayerController value and the method its
        // Kill clip calls. Business uses BlackKiller and the plain AFUNC_KillColourBackground, the
        // same event as Yellow and the player's killer.
        level.g_NPCKillerController_Yellow = NPCKiller("Yellow", PlayerController.YellowKiller, "AFUNC_KillColourBackground");
        level.g_NPCKillerController_Clown = NPCKiller("Clown", PlayerController.Clown, "AFUNC_KillColourBackground_Clown");
        level.g_NPCKillerController_Woman = NPCKiller("Woman", PlayerController.Woman, "AFUNC_KillColourBackground_Woman");
        level.g_NPCKillerController_GreenSteward = NPCKiller("GreenSteward", PlayerController.GreenDrinkSteward, "AFUNC_KillColourBackground_GreenSteward");
        level.g_NPCKillerController_RedSteward = NPCKiller("RedSteward", PlayerController.RedDrinkSteward, "AFUNC_KillColourBackground_RedSteward");
        level.g_NPCKillerController_Business = NPCKiller("Business", PlayerController.BlackKiller, "AFUNC_KillColourBackground");
        level.g_ArmyGroupController = Army();

        // Activation is the final step, once every field under the root is set.
        root.SetActive(true);
        return root;
    }

    /// <summary>
    /// Every slider made here has maxValue 100.
    /// </summary>
    static Slider Slider(GameObject ui, string name, bool active)
    {
        Slider slider = Add<Slider>(ui, name, active);
        slider.maxValue = 100;
        return slider;
    }

    /// <summary>
    /// A 42-unit piece of the endless lobby: its NextScenePoint halfway along, the king-story door
    /// on the KingStoryLobby piece, decorations of which RandomActive shows one, a torch.
    /// </summary>
    static GameObject ScenePiece(GameObject piece, bool kingStory)
    {
        if (kingStory)
        {
            // The king-story door sits at x 30, past this piece's NextScenePoint at 21.
            piece.AddComponent<KingStoryLobbyScene>();
            Trigger(Add<EnterKingStoryScenePoint>(piece, "EnterKingStoryScenePoint").gameObject, 30);
        }
        else
        {
            piece.AddComponent<LobbyScene>();
        }
        // x 21 is half of the 42-unit piece.
        Trigger(Add<NextScenePoint>(piece, "NextScenePoint").gameObject, 21);
        RandomActive decorations = Add<RandomActive>(piece, "Decorations");
        // Three decoration groups are made and all hidden here; RandomActive is what shows one.
        Fill(decorations, "m_ActiveGroups=3");
        foreach (GameObject group in Get<GameObject[]>(decorations, "m_ActiveGroups"))
        {
            group.SetActive(false);
        }
        // Four torch frames at interval 6.
        FrameAnim(Child(piece, "Torch"), 4, 6);
        return piece;
    }

    static void Trigger(GameObject go, float x)
    {
        // Each trigger is a thin 0.5 × 20 box at the given x, tall enough to span the lane.
        go.transform.localPosition = new Vector3(x, 0, 0);
        go.AddComponent<Collider2D>().size = new Vector2(0.5f, 20);
    }

    static void Body(GameObject go)
    {
        go.tag = Tag;
        // Every tagged body gets a 1 × 2 collider.
        go.AddComponent<Collider2D>().size = new Vector2(1, 2);
    }

    static void FrameAnim(GameObject go, int frames, float interval)
    {
        FrameAnimController anim = go.AddComponent<FrameAnimController>();
        Set(anim, "m_FrameInterval", interval);
        Fill(anim, "m_Sprites=" + frames);
        // A SpriteRenderer already on the object is reused; only when there is none is one added.
        Set(anim, "m_SpriteRenderer", go.GetComponent<SpriteRenderer>() ?? go.AddComponent<SpriteRenderer>());
    }

    /// <summary>
    /// The body left behind: the killer's weapon in it (one per PlayerController), the clown's
    /// clothes, the age; it clears itself after a minute (TimeDestroyObject).
    /// </summary>
    static DeathController Death(GameObject owner)
    {
        // The body starts as a hidden child named Death.
        DeathController death = Add<DeathController>(owner, "Death", false);
        death.gameObject.AddComponent<TimeDestroyObject>();
        Set(death, "m_WeaponPrefabs", PerController(death.gameObject, "Weapons", false));
        Set(death, "m_ClothesPrefab", Child(death.gameObject, "Clothes", false));
        // Four age objects, Year0 to Year3, go into the field m_YearPerfabs.
        GameObject[] years = new GameObject[4];
        for (int i = 0; i < years.Length; i++)
        {
            years[i] = Child(death.gameObject, "Year" + i, false);
        }
        Set(death, "m_YearPerfabs", years);
        return death;
    }

    /// <summary>
    /// One inactive object per PlayerController value, in enum order (the arrays are indexed by
    /// it); with ControllerJailPrefab when they are jailed figures.
    /// </summary>
    static GameObject[] PerController(GameObject owner, string folder, bool jailed)
    {
        // Enum.GetNames returns the names in declared order. Each object is made as folder + "/" +
        // name, for example "Weapons/BlackKiller".
        string[] names = System.Enum.GetNames(typeof(PlayerController));
        GameObject[] objects = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            objects[i] = Child(owner, folder + "/" + names[i], false);
            if (jailed)
            {
                // Jailed figures also get a renderer and two sprites each.
                ControllerJailPrefab figure = objects[i].AddComponent<ControllerJailPrefab>();
                Set(figure, "m_SpriteRenderer", objects[i].AddComponent<SpriteRenderer>());
                Fill(figure, "m_Sprites=2");
            }
        }
        return objects;
    }

    static GameObject[] JailFigures(GameObject jail)
    {
        // The army at 1231 makes its own, separate set of prisoner figures in the same way.
        return PerController(jail, "Prisoners", true);
    }

    static GameObject King(GameObject go)
    {
        Body(go);
        KingController king = go.AddComponent<KingController>();
        king.m_Animator = go.AddComponent<Animator>();
        // The Death clip calls AFUNC_OldDeath at time 1.
        king.m_Animator.AddEvent("Death", 1f, "AFUNC_OldDeath");
        Set(king, "m_ControllerAgeFrameLimit", 170f);
        Set(king, "m_DeathController", Death(go));
        Set(king, "m_DrinkHand", Child(go, "DrinkHand", false));
        Fill(king, "m_ControllerHeadAgeSprites=12");
        SyncSpriteRenderer shadow = Add<SyncSpriteRenderer>(go, "HeadShadow");
        // This reads a field of the king after Fill(king, …) at 1166, so it must stay below that
        // step.
        Set(shadow, "m_Target", Get<SpriteRenderer>(king, "m_ControllerHeadSpriteRenderer"));
        Set(shadow, "m_SpriteRenderer", shadow.gameObject.AddComponent<SpriteRenderer>());
        return go;
    }

    static GameObject Killer(GameObject go)
    {
        Body(go);
        KillerController killer = go.AddComponent<KillerController>();
        // The player's killer uses BlackKiller, the same value as the Business NPC killer.
        Set(killer, "m_PlayerController", PlayerController.BlackKiller);
        Animator animator = go.AddComponent<Animator>();
        animator.AddEvent("Kill", 0.5f, "AFUNC_KillColourBackground");
        animator.AddEvent("Stay", 0.1f, "StayAnimation");
        Set(killer, "m_Animator", animator);
        killer.m_MHandTransform = Hand(go);
        // The hand sprite sits on the Hand child, which is tilted 30°.
        killer.handSprite = killer.m_MHandTransform.gameObject.AddComponent<SpriteRenderer>();
        Set(killer, "m_StayGameObject", Child(go, "Stay", false));
        // One Fill can set several arrays: here three head-level sprites, five hands and one head.
        Fill(killer, "m_HeadLevelSprites=3 hands=5 heads=1");
        return go;
    }

    static Transform Hand(GameObject go)
    {
        Transform hand = Child(go, "Hand").transform;
        // A 30° tilt around z, shared by player and NPC killers.
        hand.eulerAngles = new Vector3(0, 0, 30);
        return hand;
    }

    static GameObject NPCKing(GameObject go)
    {
        NPCKingController king = go.AddComponent<NPCKingController>();
        Animator animator = go.AddComponent<Animator>();
        // LeftLook and FastLeftLook call the same AFUNC_LeftLook, at times 0.3 and 0.1.
        animator.AddEvent("LeftLook", 0.3f, "AFUNC_LeftLook");
        animator.AddEvent("FastLeftLook", 0.1f, "AFUNC_LeftLook");
        animator.AddEvent("Cough", 0.3f, "Cough");
        Set(king, "m_Animator", animator);
        Set(king, "m_DeathController", Death(go));
        // The cape runs four frames at interval 10.
        FrameAnim(Child(go, "Cape"), 4, 10);
        return go;
    }

    static GameObject NPCKiller(string name, PlayerController controller, string killEvent)
    {
        // The prefab name is built from the suffix, for example "NPCKillerController_Clown".
        GameObject go = Prefab("NPCKillerController_" + name);
        NPCKillerController killer = go.AddComponent<NPCKillerController>();
        // Unlike the player's killer, which is set with Set, this field is assigned directly.
        killer.m_PlayerController = controller;
        Animator animator = go.AddComponent<Animator>();
        animator.AddEvent("Kill", 0.5f, killEvent);
        animator.AddEvent("GetCrown", 0.5f, "AFUNC_GetCrown");
        animator.AddEvent("Stay", 0.1f, "StayAnimation");
        Set(killer, "m_Animator", animator);
        killer.m_MHandTransform = Hand(go);
        Set(killer, "m_StayGameObject", Child(go, "Stay", false));
        // Only NPC killers get an attack-hand rotate offset, here 1.
        Set(killer, "m_AttackHandRotateOffset", 1f);
        Fill(killer, "m_HeadLevelSprites=3");
        return go;
    }

    static GameObject Army()
    {
        GameObject go = Prefab("ArmyGroupController");
        ArmyGroupController army = go.AddComponent<ArmyGroupController>();
        Set(army, "m_Animator", go.AddComponent<Animator>());
        Set(army, "m_JailControllerPrefabs", PerController(go, "Prisoners", true));
        GameObject[] soldiers = new GameObject[3];
        for (int i = 0; i < soldiers.Length; i++)
        {
            // Soldiers are named "Soldier (0)" to "Soldier (2)" and spaced one unit apart
            // leftward, at x 0, −1 and −2.
            soldiers[i] = Child(go, "Soldier (" + i + ")");
            soldiers[i].transform.localPosition = new Vector3(-i, 0, 0);
            FrameAnim(soldiers[i], 4, 5);
        }
        Set(army, "m_ArmyControllers", soldiers);
        return go;
    }
}

