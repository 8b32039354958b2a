using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>Builds each scene's objects when it loads, wired as the scene files would wire them.</summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.sceneLoaded -= Build;
        SceneManager.sceneLoaded += Build;
    }

    static void Build(Scene scene)
    {
        switch (scene.name)
        {
            case "MainMenu":
                new GameObject("Menu").AddComponent<MainMenu>().gameSceneName = "Cutscene";
                break;
            case "Cutscene":
                BuildCutscene();
                break;
            case "Scene1":
                BuildScene1();
                break;
            case "InsideBuilding":
                GameObject komikon = new GameObject("Komikon");
                Animator anim = komikon.AddComponent<Animator>();
                AutoSceneChanger changer = komikon.AddComponent<AutoSceneChanger>();
                changer.anim = anim;
                changer.targetScene = "Scene2";
                break;
            case "Scene2":
                BuildScene2();
                break;
            default:
                Debug.LogError("No scene named " + scene.name);
                break;
        }
    }

    static void BuildCutscene()
    {
        Animator radio = new GameObject("Radio").AddComponent<Animator>();
        GameObject box = new GameObject("DialogueBox");
        CutsceneManager cutscene = new GameObject("Cutscene").AddComponent<CutsceneManager>();
        cutscene.cutsceneAnimator = radio;
        cutscene.dialogueBox = box;
        cutscene.nameText = Child(box, "Name", Vector3.zero).AddComponent<TextMeshProUGUI>();
        cutscene.dialogueText = Child(box, "Text", Vector3.zero).AddComponent<TextMeshProUGUI>();
        cutscene.fadeImage = new GameObject("Fade").AddComponent<Image>();
        cutscene.nextSceneName = "Scene1";
        cutscene.segments = new List<CutsceneSegment>
        {
            new CutsceneSegment
            {
                animTriggerName = "PutarRadio",
                speakerName = "Penyiar",
                sentences = new[] { "Selamat malam, pendengar setia.", "Malam ini topeng-topeng aneh muncul di kota." },
                animationDuration = 1f
            },
            new CutsceneSegment { speakerName = "Raka", sentences = new[] { "Topeng... seperti milikku?" }, animationDuration = 0.5f }
        };

        CrumblingGrid grid = new GameObject("Frame").AddComponent<CrumblingGrid>();
        grid.spriteSlices = new Sprite[875];
        for (int i = 0; i < grid.spriteSlices.Length; i++)
        {
            grid.spriteSlices[i] = new Sprite(0.2f, 0.2f);
        }

        GameObject signal = new GameObject("Signal");
        signal.AddComponent<RawImage>();
        signal.AddComponent<RandomRawImageBlinker>();
    }

    static void BuildScene1()
    {
        GameObject player = BuildPlayer();
        GameObject target = new GameObject("Target");
        target.transform.position = new Vector3(20f, 0f, 0f);
        player.GetComponent<PlayerTeleportSystem>().teleportTarget = target.transform;

        GameObject rock = new GameObject("Rock") { tag = "Rock" };
        rock.transform.position = new Vector3(6f, 0f, 0f);
        rock.AddComponent<BoxCollider2D>();

        PathSpawner spawner = new GameObject("PathSpawner").AddComponent<PathSpawner>();
        spawner.playerTransform = player.transform;
        spawner.pathPrefab = PathPrefab();

        GameObject door = new GameObject("Door");
        door.transform.position = new Vector3(-6f, 0f, 0f);
        BoxCollider2D doorBox = door.AddComponent<BoxCollider2D>();
        doorBox.size = new Vector2(2f, 2f);
        doorBox.isTrigger = true;
        InteractEnterBuilding2D enter = door.AddComponent<InteractEnterBuilding2D>();
        enter.sceneName = "InsideBuilding";
        enter.promptText = new GameObject("Prompt").AddComponent<TextMeshProUGUI>();

        GameObject tutorial = new GameObject("Tutorial");
        Dialogue dialogue = tutorial.AddComponent<Dialogue>();
        dialogue.textComponent = tutorial.AddComponent<TextMeshProUGUI>();
        dialogue.lines = new[] { "Tekan Q untuk ganti topeng.", "Z teleport, R mundur waktu.", "Marah? Spasi memukul batu." };
    }

    static void BuildScene2()
    {
        GameObject player = BuildPlayer();
        foreach (float x in new[] { 0f, 3f })
        {
            GameObject ground = new GameObject("Ground") { layer = 8 };
            ground.transform.position = new Vector3(x, -3.5f, 0f);
            ground.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 0.5f);
        }
        PathSpawnerFinal bridge = new GameObject("Bridge").AddComponent<PathSpawnerFinal>();
        bridge.playerTransform = player.transform;
        bridge.pathPrefab = PathPrefab();
        bridge.groundLayer = 1 << 8;
    }

    static GameObject BuildPlayer()
    {
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        player.AddComponent<BoxCollider2D>();
        Animator animator = player.AddComponent<Animator>();
        ChangeMask mask = player.AddComponent<ChangeMask>();
        mask.maskPrefabs = new[] { Mask("Happy"), Mask("Sad"), Mask("Angry") };
        mask.costumePrefabs = new[] { Engine.CreatePrefab("HappyCostume"), Engine.CreatePrefab("SadCostume") };
        mask.maskSpawnParent = Child(player, "Head", Vector3.zero).transform;
        mask.costumeSpawnParent = Child(player, "Body", Vector3.zero).transform;
        player.AddComponent<PlayerTeleportSystem>();

        GameObject fist = Child(player, "Fist", new Vector3(1f, 0f, 0f));
        fist.AddComponent<BoxCollider2D>().isTrigger = true;
        fist.AddComponent<RockDetector>().playerAnim = animator;
        return player;
    }

    static GameObject Mask(string maskName)
    {
        GameObject mask = Engine.CreatePrefab(maskName + "Mask");
        mask.AddComponent<MaskData>().maskName = maskName;
        return mask;
    }

    static GameObject PathPrefab()
    {
        GameObject path = Engine.CreatePrefab("Path");
        path.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 0.5f);
        path.AddComponent<PathPopUpAnim>();
        return path;
    }

    static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }
}
