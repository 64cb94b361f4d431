/*
 * Builds a scene of game objects under one root, fills in the fields the scripts expect, runs 120
 * frames through Engine.RunFrame while scripting input and animator calls, then prints what it
 * reads back from the objects and materials. The root is deactivated first and activated only once
 * every field is set. Inside the loop, the host sets the input before each RunFrame, and the
 * observations are sampled after it. That way each sample sees that frame's Update and LateUpdate,
 * including the CinemachineBrain's camera move. The numbered output lines at the end read from
 * state kept in locals during the loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Backtrace.Unity.Model;
using Cinemachine;
using Game.Application;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds one scene with every script on its game objects and the values an
/// inspector would give them, runs two seconds of frames with scripted input, and prints one line a
/// job, read back from the objects.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // The scene stays inactive while it is built, so each Awake and OnEnable sees its inspector
        // values, as when Unity loads a scene.
        GameObject scene = new GameObject("Scene");
        scene.SetActive(false);
        // Every object made here is parented to the inactive root unless a parent is given. The
        // params types go straight to the GameObject constructor, which is how the UI objects get
        // a RectTransform.
        GameObject Make(string name, Transform parent = null, params Type[] transform)
        {
            GameObject gameObject = new GameObject(name, transform);
            gameObject.transform.SetParent(parent ?? scene.transform);
            return gameObject;
        }
        // Adds a Renderer with one shared material for the named shader and returns the first
        // entry of its materials, which the printouts read back at the end.
        Material MakeMaterial(GameObject gameObject, string shader)
        {
            Renderer renderer = gameObject.AddComponent<Renderer>();
            renderer.sharedMaterials = new[] { new Material(Shader.Find(shader)) };
            return renderer.materials[0];
        }

        GameObject camera = Make("Main Camera");
        // The CinemachineBrain stub moves this camera in LateUpdate to the live virtual camera's
        // raw position plus the correction. So any distance between this camera and the FreeLook
        // transform is the correction the extensions added.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<CinemachineBrain>();
        camera.transform.rotation = Quaternion.Euler(10f, 0f, 0f);
        GameObject player = Make("Player");
        GameObject freeLook = Make("FreeLook Camera");
        // A virtual camera's raw position is its transform, so the camera sits at (0, 2, -10)
        // whenever no correction is applied.
        freeLook.transform.position = new Vector3(0f, 2f, -10f);
        freeLook.AddComponent<CinemachineFreeLook>().m_LookAt = player.transform;
        CinemachineCameraShake cameraShake = freeLook.AddComponent<CinemachineCameraShake>();
        // The player's position is printed at the end so that the effect of MoveTarget on the
        // LookAt target can be seen.
        cameraShake.MoveTarget = true;
        TriggerCameraShake triggerShake = Make("Explosion").AddComponent<TriggerCameraShake>();
        triggerShake.transform.position = new Vector3(0f, 0f, 5f);
        // The first frame with a nonzero camera offset is printed next to this StartTime of 0.5 s.
        triggerShake.StartTime = 0.5f;
        triggerShake.Duration = 1f;

        GameObject app = Make("App");
        BacktraceManager backtrace = app.AddComponent<BacktraceManager>();
        backtrace.mainComponent = app.AddComponent<MainComponent>();
        backtrace.configuration = ScriptableObject.CreateInstance<BacktraceConfiguration>();

        GameObject canvas = Make("Canvas", null, typeof(RectTransform));
        // Home is 800 by 600 at x 120. After Hide at frame 40, its anchoredPosition.x is printed.
        // DOTween tweens ease from the current value and are advanced in Update by the frame's
        // time.
        RectTransform home = (RectTransform)Make("Home Panel", canvas.transform, typeof(RectTransform)).transform;
        home.sizeDelta = new Vector2(800f, 600f);
        home.anchoredPosition = new Vector2(120f, 0f);
        home.gameObject.AddComponent<HomeUIManager>();
        RectTransform settings = (RectTransform)Make("Settings Panel", canvas.transform, typeof(RectTransform)).transform;
        settings.sizeDelta = new Vector2(800f, 600f);
        settings.gameObject.AddComponent<SettingsUIManager>();
        GameObject radialMenu = Make("Radial Menu", canvas.transform, typeof(RectTransform));
        Make("Menu Controller").AddComponent<ActivateRadialMenuMockup>().radialMenuParent = radialMenu;
        UIElementToFront toFront = canvas.AddComponent<UIElementToFront>();
        // The sibling indices of both panels are printed at the end.
        toFront.rectTransformToFront = home;
        toFront.rectTransformToBack = settings;
        Make("Links").AddComponent<URLRedirect>();

        Light lamp = Make("Lamp").AddComponent<Light>();
        lamp.transform.rotation = Quaternion.Euler(30f, 0f, 0f);
        LooseLampRandomizer lampRandomizer = lamp.gameObject.AddComponent<LooseLampRandomizer>();
        lampRandomizer.Rotation.enabled = true;
        lampRandomizer.Intensity.enabled = true;
        lampRandomizer.SpotAngle.enabled = true;
        Gradient warm = new Gradient();
        // The colour range goes from orange at 0 to a pale yellow at 1. Rotation, intensity and
        // spot angle are also enabled, so all four lamp values are printed.
        warm.colorKeys = new[] { new GradientColorKey(new Color(1f, 0.5f, 0f), 0f), new GradientColorKey(new Color(1f, 1f, 0.8f), 1f) };
        lampRandomizer.ColorRange = new EnableColorRangeAttribute(true, warm);
        BillboardSprite billboard = Make("Billboard").AddComponent<BillboardSprite>();
        BillboardSprite lookAtSprite = Make("Look-at Sprite").AddComponent<BillboardSprite>();
        // One sprite keeps the default alignNotLook, and this one turns it off. Its position off
        // the camera's axis makes the two forwards printed at the end differ.
        lookAtSprite.alignNotLook = false;
        lookAtSprite.transform.position = new Vector3(3f, 0f, 5f);
        SpritePulse pulse = Make("Pulse").AddComponent<SpritePulse>();
        pulse.speed = 0.8f;
        WindZone wind = Make("Wind Zone").AddComponent<WindZone>();
        // A yaw of 90 degrees points the zone's forward along world +x. The grass material's
        // _WindDirection and _MainWindSpeed can then be compared with that direction and with 2.5.
        wind.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        wind.windMain = 2.5f;

        GameObject trail = Make("Trail");
        Material trailMaterial = MakeMaterial(trail, "Carbon/Trail");
        trail.AddComponent<FX_SCRIPT_AddDistanceTraveledToUVs>();
        GameObject shield = Make("Shield");
        Material shieldMaterial = MakeMaterial(shield, "Carbon/Shield");
        shield.AddComponent<FX_SCRIPT_SetMatAngleValues>().RechargeDeltaTime = 0.5f;
        GameObject unit = Make("Unit");
        Material unitDissolve = MakeMaterial(unit, "Carbon/UnitShader_2.0_Dissove");
        Renderer armor = Make("Armor", unit.transform).AddComponent<Renderer>();
        // The armor holds two materials, the second with the Standard shader, so the printout
        // shows _Dissove_Value on both a dissolve and a non-dissolve material.
        armor.sharedMaterials = new[] { new Material(Shader.Find("Carbon/UnitShader_2.0_Dissove")), new Material(Shader.Find("Standard")) };
        unit.AddComponent<FX_SCRIPT_SetMatDissoveValue>().DissoveTime = 1f;
        GameObject grass = Make("Grass");
        Material grassMaterial = MakeMaterial(grass, "Carbon/Grass");
        grass.AddComponent<FX_SCRIPT_SetMatWindValues>();

        GameObject sparks = Make("Sparks");
        sparks.AddComponent<ParticleSystem>();
        ParticleSystemRenderer sparksRenderer = sparks.AddComponent<ParticleSystemRenderer>();
        FX_SCRIPT_SetVertexStreams vertexStreams = sparks.AddComponent<FX_SCRIPT_SetVertexStreams>();
        vertexStreams.AlphaNormalFlow = true;
        // The printout checks whether this component is still on Sparks after the run.
        vertexStreams.deleteOnEnable = true;
        GameObject sparkBurst = Make("Spark Burst");
        FX_SCRIPT_SpawnFX spawner = Make("Spawner").AddComponent<FX_SCRIPT_SpawnFX>();
        spawner.transform.position = new Vector3(4f, 0f, 2f);
        // Clones are found by the name "Spark Burst(Clone)". The First call in the printout throws
        // InvalidOperationException if none exists.
        spawner.fxPrefab = sparkBurst.transform;

        ParticleSystem fireflies = Make("Fireflies").AddComponent<ParticleSystem>();
        // Two particles are emitted every 15 frames, that is every 0.25 s, 16 in all. Each has a
        // 0.6 s lifetime.
        fireflies.main.startLifetime = 0.6f;
        fireflies.main.startSpeed = 1f;
        GameObject follower = Make("Audio Follower");
        // The follower stays inactive. Its clones are counted by name at the end.
        follower.SetActive(false);
        fireflies.gameObject.AddComponent<ParticleTriggerOnSpawn>().prefabWithAudioEvent = follower;

        Animator animator = Make("Character").AddComponent<Animator>();
        // The parameters must be added first. The Animator stub ignores a Set of a parameter it
        // lacks and returns 0 for a Get of one, so an unregistered name would print zeros.
        animator.AddParameter("Idle", AnimatorControllerParameterType.Int);
        animator.AddParameter("IdleBlend", AnimatorControllerParameterType.Float);
        animator.AddParameter("Scrub", AnimatorControllerParameterType.Float);
        AnimRandomizer randomizer = ScriptableObject.CreateInstance<AnimRandomizer>();
        randomizer.Parameter = "Idle";
        // OnStateEnter runs at frames 0, 20, 40, 60, 80 and 100, giving six Idle picks printed
        // against these weights.
        randomizer.PickWeights = new[] { 1, 2, 3 };
        AnimRandomizerFloatLoose randomizerFloat = ScriptableObject.CreateInstance<AnimRandomizerFloatLoose>();
        randomizerFloat.Parameter = "IdleBlend";
        randomizerFloat.PickWeights = new[] { 5, 5 };
        SetNormalizedTimeBehaviour scrub = ScriptableObject.CreateInstance<SetNormalizedTimeBehaviour>();
        scrub.AnimationParameterToUse = "Scrub";

        VariationConfiguration variation = ScriptableObject.CreateInstance<VariationConfiguration>();
        variation.Randomize = true;
        variation.Index = 2;
        FloatRange range = new FloatRange(0f, 10f, 2f, 8f, 1);

        scene.SetActive(true);

        // Two seconds at 60 frames a second, with the input and the calls a player would make.
        List<int> picks = new List<int>();
        List<float> floatPicks = new List<float>();
        string menuOpened = "";
        bool menuAfterRelease = true;
        float largestShake = 0f;
        float firstShake = -1f;
        float lastShake = -1f;
        // The mouse position is set once and stays for the whole run. The menu's position is
        // recorded at frame 12.
        Input.mousePosition = new Vector3(400f, 300f, 0f);
        for (int frame = 0; frame < 120; frame++)
        {
            // Keys are set before RunFrame, so that frame's Update sees them. Input.EndFrame
            // copies the held set, which makes GetMouseButtonDown true on frame 10 for the right
            // button and frame 12 for the left. GetMouseButtonUp is true for both on frame 20.
            Input.SetKey("mouse 1", frame >= 10 && frame < 20);
            Input.SetKey("mouse 0", frame >= 12 && frame < 20);
            // Held only on frame 30, so GetKeyDown is true on that frame alone.
            Input.SetKey("j", frame == 30);
            if (frame == 40)
            {
                HomeUIManager.Instance.Hide();
                SettingsUIManager.Instance.Show(0.1f);
            }
            if (frame % 15 == 0)
            {
                fireflies.Emit(2);
            }
            if (frame % 20 == 0)
            {
                // The Animator stub runs no states, so the host calls the behaviours directly with
                // a default AnimatorStateInfo.
                randomizer.OnStateEnter(animator, new AnimatorStateInfo(), 0);
                randomizerFloat.OnStateEnter(animator, new AnimatorStateInfo(), 0);
                scrub.OnStateEnter(animator, new AnimatorStateInfo(), 0);
                picks.Add(animator.GetInteger(Animator.StringToHash("Idle")));
                floatPicks.Add(animator.GetFloat(Animator.StringToHash("IdleBlend")));
            }
            // Scrub cycles through frame % 60 / 60. On the last frame, 119, it is 59/60 ≈ 0.983,
            // the value the normalized time is compared with.
            animator.SetFloat(Animator.StringToHash("Scrub"), frame % 60 / 60f);
            scrub.OnStateUpdate(animator, new AnimatorStateInfo(), 0);
            // The trail moves 0.05 on x and z each frame, which is about 0.0707 per frame along
            // the diagonal.
            trail.transform.position += new Vector3(0.05f, 0f, 0.05f);

            // RunFrame defaults to 1/60 s. It runs FixedUpdate for each 0.02 s step covered, then
            // Update, particles, LateUpdate and pending destroys, and then Input.EndFrame.
            Engine.RunFrame();

            if (frame == 12)
            {
                // Frame 12 is the first frame with both buttons held.
                menuOpened = radialMenu.activeSelf + " at " + radialMenu.transform.position;
            }
            if (frame == 20)
            {
                // Frame 20 is the first frame with both buttons released.
                menuAfterRelease = radialMenu.activeSelf;
            }
            float shake = (camera.transform.position - freeLook.transform.position).magnitude;
            if (shake > 0f)
            {
                // The -1 sentinel keeps the first time. After frame n, Time.time is (n + 1) / 60,
                // so a shake seen first at frame 29 reads 0.50 s.
                firstShake = firstShake < 0f ? Time.time : firstShake;
                lastShake = Time.time;
                largestShake = Math.Max(largestShake, shake);
            }
        }
        List<Vector4> ids = new List<Vector4>();
        // The w component of each particle's Custom2 data is printed as its id.
        fireflies.GetCustomParticleData(ids, ParticleSystemCustomData.Custom2);
        List<ParticleSystemVertexStream> streams = new List<ParticleSystemVertexStream>();
        sparksRenderer.GetActiveVertexStreams(streams);
        // A snapshot taken after the loop, used to count the clones by name.
        Transform[] transforms = UnityEngine.Object.FindObjectsOfType<Transform>();
        Console.WriteLine("1. ActivateRadialMenuMockup: menu opened " + menuOpened + ", active after the release: " + menuAfterRelease);
        Console.WriteLine("2. AnimRandomizer: Idle picks " + string.Join(", ", picks) + " (weights 1, 2, 3)");
        Console.WriteLine("3. AnimRandomizerFloatLoose: IdleBlend picks " + string.Join(", ", floatPicks) + " (weights 5, 5)");
        // The client's indexer reads a Dictionary, so an attribute key it lacks throws
        // KeyNotFoundException here.
        Console.WriteLine("4. BacktraceManager: client '" + backtrace.backtraceClient.name + "' with IsEditor " + backtrace.backtraceClient["IsEditor"]
            + ", BuildName " + backtrace.backtraceClient["BuildName"] + ", Configuration " + backtrace.backtraceClient["Configuration"]);
        Console.WriteLine("5. BillboardSprite: aligned forward " + billboard.transform.forward + " (camera's " + camera.transform.forward
            + "), look-at forward " + lookAtSprite.transform.forward);
        Console.WriteLine("6. CinemachineCameraShake: camera moved up to " + largestShake.ToString("F3") + " from its raw position, last at "
            + lastShake.ToString("F2") + " s; LookAt target now at " + player.transform.position);
        Console.WriteLine("7. TriggerCameraShake: shake started at " + firstShake.ToString("F2") + " s (StartTime 0.5)");
        Console.WriteLine("8. FX_SCRIPT_AddDistanceTraveledToUVs: _AddToUVs " + trailMaterial.GetFloat("_AddToUVs").ToString("F3")
            + " for a straight path of " + (trail.transform.position - new Vector3(0.05f, 0f, 0.05f)).magnitude.ToString("F3"));
        Console.WriteLine("9. FX_SCRIPT_SetMatAngleValues: _Angle " + shieldMaterial.GetFloat("_Angle").ToString("F1") + " (stopped past 360)");
        Console.WriteLine("10. FX_SCRIPT_SetMatDissoveValue: _Dissove_Value " + unitDissolve.GetFloat("_Dissove_Value").ToString("F3") + " on Unit, "
            + armor.materials[0].GetFloat("_Dissove_Value").ToString("F3") + " on Armor, " + armor.materials[1].GetFloat("_Dissove_Value") + " on its Standard material");
        Console.WriteLine("11. FX_SCRIPT_SetMatWindValues: _WindDirection " + grassMaterial.GetVector("_WindDirection") + ", _MainWindSpeed " + grassMaterial.GetFloat("_MainWindSpeed"));
        Console.WriteLine("12. FX_SCRIPT_SetVertexStreams: streams " + string.Join(", ", streams) + "; component left: " + (sparks.GetComponent<FX_SCRIPT_SetVertexStreams>() != null));
        Console.WriteLine("13. FX_SCRIPT_SpawnFX: " + transforms.Count(t => t.name == "Spark Burst(Clone)") + " clone of Spark Burst at "
            + transforms.First(t => t.name == "Spark Burst(Clone)").position);
        // RandomInRange is read five times, once per element, as Join enumerates the query.
        Console.WriteLine("14. FloatRange: " + string.Join(", ", Enumerable.Range(0, 5).Select(i => range.RandomInRange)) + " (0..10, 1 decimal, clamped to 2..8)");
        Console.WriteLine("15. HomeUIManager: anchoredPosition.x " + home.anchoredPosition.x + " (hidden)");
        Console.WriteLine("16. SettingsUIManager: anchoredPosition.x " + settings.anchoredPosition.x + " (shown)");
        Console.WriteLine("17. LooseLampRandomizer: intensity " + lamp.intensity.ToString("F2") + ", spot angle " + lamp.spotAngle.ToString("F1")
            + ", rotation " + lamp.transform.eulerAngles + ", colour " + lamp.color);
        Console.WriteLine("18. ParticleTriggerOnSpawn: " + fireflies.particleCount + " live particles with ids " + string.Join(", ", ids.Select(v => v.w))
            + ", " + transforms.Count(t => t.name == "Audio Follower(Clone)") + " followers");
        Console.WriteLine("19. SetNormalizedTimeBehaviour: normalized time " + animator.GetCurrentAnimatorStateInfo(0).normalizedTime.ToString("F3")
            + " = Scrub " + animator.GetFloat(Animator.StringToHash("Scrub")).ToString("F3"));
        Console.WriteLine("20. SpritePulse: localScale " + pulse.transform.localScale);
        Console.WriteLine("21. UIElementToFront: Settings Panel at sibling " + settings.GetSiblingIndex() + ", Home Panel at " + home.GetSiblingIndex());
        // Write leaves the line open, so whatever URLRedirection writes to standard output follows
        // the label.
        Console.Write("22. URLRedirect: ");
        URLRedirect.URLRedirection("https://example.com/news");
        Console.WriteLine("23. VariationConfiguration: Randomize " + variation.Randomize + ", Index " + variation.Index);
    }
}
