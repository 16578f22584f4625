/*
 * Builds the assassination level under AssassinateRoot: camera, jail, colour flash, HUD, and a
 * LevelManager that receives the king and killer templates made under Prefabs. Private serialized
 * fields are filled by reflection, as a scene file would fill them. The five assassins come from
 * one loop, indexed by the PlayerController cast and kept in step with the Who names and the
 * kill-event suffixes. The level music is the same AudioSource that SoundControl plays.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary> The assassination level under AssassinateRoot, its prefabs and the story ending. </summary>
public static partial class Scene
{
    /// <summary>
    /// Index i names the assassin for (PlayerController)i, and LevelView uses the same cast to look
    /// names up.
    /// </summary>
    public static readonly string[] Who = { "黄衣刺客", "美女刺客", "小丑", "绿衣酒保", "红衣酒保" };
    // A [SerializeField] private field, as the scene file sets it.
    static void Set(object o, string field, object value) =>
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);

    /// <summary>
    /// Each state's event, when given, fires halfway through the state; for example, Cough lasts
    /// 1.5, so "Cough" fires at 0.75.
    /// </summary>
    static Animator Anim(GameObject go, params (string state, float length, string ev)[] states)
    {
        var a = go.AddComponent<Animator>();
        foreach (var s in states)
            if (s.ev == null) EngineHost.AddState(a, s.state, s.length);
            else EngineHost.AddState(a, s.state, s.length, (s.length / 2, s.ev));
        return a;
    }

    // The king's body: a hidden child that DeathController leaves where he fell.
    static DeathController Body(GameObject king)
    {
        // The body starts hidden under its king, and the dead king's body label reads "国王倒下了".
        var d = Add<DeathController>(king, "Body", false);
        Label(R(d), "Text", "国王倒下了");
        return d;
    }

    static void Level(GameObject manager, GameObject root, SoundControl sound, MainGamePanel main)
    {
        var cam = Go(root, "Main Camera");
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraMove>();
        cam.AddComponent<LockPosition>();

        var jail = Add<JailScene>(root, "JailScene");
        // The jail sits 100 units below the level, apart from the action.
        jail.transform.localPosition = new Vector3(0, -100, 0);
        var cells = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Cell names use the enum name of index i, and each cell's text uses Who[i], so both
            // stay index-aligned with the assassins.
            cells[i] = Go(R(jail), "Jail" + (PlayerController)i, false);
            Label(cells[i], "Text", Who[i] + "被关进了大牢");
        }
        Set(jail, "m_ControllerJailPrefabs", cells);
        var bones = new GameObject[4];
        for (int i = 0; i < 4; i++) bones[i] = Go(R(jail), "Skeleton" + i, false);
        Set(jail, "m_SkeletonObjects", bones);

        string[] clips = { "cough", "right", "hook", "tea", "chain", "box" };
        // The clips are loaded from Resources "Sound/" in this order, so an index into
        // g_AudioClips picks the clip at the same position in clips.
        Add<LevelAssetManager>(root, "LevelAssets").g_AudioClips = System.Array.ConvertAll(clips, c => Resources.Load<AudioClip>("Sound/" + c));

        var flash = Add<ColourBackground>(root, "Flash");
        // Gives ColourBackground its CanvasGroup and a hidden Colour image, which Show turns on
        // for each flash.
        Set(flash, "m_CanvasGroup", flash.gameObject.AddComponent<CanvasGroup>());
        Set(flash, "m_Image", Img(R(flash), "Colour", false));

        var hud = Go(root, "LevelUI");
        var slider = Add<Slider>(hud, "AttackSlider");
        // 0 to 100 matches the "/100" that LevelView prints.
        slider.maxValue = 100;
        // AttackBtn is a bare object with no Button; it reaches LevelManager only through
        // m_AttackButton.
        var attack = Go(hud, "AttackBtn");
        Label(attack, "Text", "按住刺杀");
        var look = Add<Button>(hud, "LookBackBtn");
        Label(R(look), "Text", "回头");
        // The level's skill button opens the main panel's talent system, using the same method as
        // the main panel's own button.
        var skill = Btn(hud, "SkillBtn", main, "OnTalentSystemBtnClick", "技能");
        RedPoint(R(skill));
        var guide = Go(hud, "Guide", false);
        Label(guide, "Text", "国王回头时不要出手，等他转回去再按住刺杀");
        var status = Label(hud, "Status");
        // The Status label carries a LevelView that rewrites its own text every frame.
        status.gameObject.AddComponent<LevelView>().text = status;

        // The level restarts each time AssassinateRoot is activated; it comes after the camera and jail it uses.
        var lm = Add<LevelManager>(root, "Level");
        EngineHost.Bind(look.onClick, lm, "OnLookBackBtnClick");
        lm.m_AttackSlider = slider;
        lm.skillBtn = R(skill);
        lm.guideGo = guide;
        Set(lm, "m_AttackButton", attack);
        Set(lm, "m_AudioSource", R(lm).AddComponent<AudioSource>());

        var npcKing = Go(prefabs, "NPCKing");
        var nk = npcKing.AddComponent<NPCKingController>();
        // Left-look events fire at 0.5 for FastLeftLook and at 1 for LeftLook.
        Set(nk, "m_Animator", Anim(npcKing, ("Walk", 1, null), ("UpLook", 1.5f, null), ("Cough", 1.5f, "Cough"),
            ("FastLeftLook", 1, "AFUNC_LeftLook"), ("LeftLook", 2, "AFUNC_LeftLook")));
        Set(nk, "m_DeathController", Body(npcKing));
        lm.g_NPCKingController_Yellow = npcKing;

        var king = Add<KingController>(prefabs, "King");
        Set(king, "m_DeathController", Body(R(king)));
        lm.g_KingController = R(king);
        lm.g_KillerController = R(Add<KillerController>(prefabs, "Killer"));

        // Index-aligned with the assassins; index 0 has an empty suffix, which gives the plain
        // "AFUNC_KillColourBackground" event.
        string[] kills = { "", "_Woman", "_Clown", "_GreenSteward", "_RedSteward" };
        lm.g_NPCKillerControllers = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            var k = Add<NPCKillerController>(prefabs, ((PlayerController)i).ToString());
            k.m_PlayerController = (PlayerController)i;
            k.m_MHandTransform = Go(R(k), "Hand").transform;
            var head = Add<SpriteRenderer>(R(k), "Head");
            Set(k, "m_HeadSpriteRenderer", head);
            // LevelView reads the last character of the sprite name, so these three names make the
            // head show 0, 1 or 2.
            Set(k, "m_HeadLevelSprites", new[] { Art("Head0"), Art("Head1"), Art("Head2") });
            var stay = Go(R(k), "Stay", false);
            Label(stay, "Text", Who[i] + "装作若无其事");
            Set(k, "m_StayGameObject", stay);
            Set(k, "m_AttackHandRotateOffset", 1f);
            Set(k, "m_Animator", Anim(R(k), ("Walk", 1, null), ("Kill", 1, "AFUNC_KillColourBackground" + kills[i]),
                ("GetCrown", 1, "AFUNC_GetCrown"), ("Stay", 1, "StayAnimation"), ("DiscoverJail", 1, null)));
            lm.g_NPCKillerControllers[i] = R(k);
        }

        // On the always-active manager object: the music is the same source SoundControl plays.
        var lsm = manager.AddComponent<LevelSceneManager>();
        lsm.g_BackgroundMusic = sound.bgSource;
        var army = Go(prefabs, "Soldiers");
        army.AddComponent<TimeDestroyObject>();
        Label(army, "Text", "士兵冲上来抓住了刺客");
        Set(lsm, "m_ArmyPrefab", army);
        // The story view is a hidden object under the canvas, and its button calls
        // OnStoryOverClick.
        var story = Go(canvas, "Story", false);
        Set(lsm, "m_StoryObject", story);
        Set(lsm, "m_StoryText", Label(story, "Text"));
        Btn(story, "StoryOK", lsm, "OnStoryOverClick", "重新开始");

        var tip = Panel<StartTipPanel>("国王回头时不要出手");
        Btn(R(tip), "StartTipOK", tip, "OnCloseBtnClick", "知道了");
    }
}
