/*
 * Runs gameplay and effects scripts through scripted input and whole frames, then checks the scene
 * state they leave. Most tests build objects in the empty scene that SceneTest prepares, set the
 * script's fields, advance time with RunFrames at 1/60 s or 0.02 s per frame, and assert on
 * transforms, materials, animator parameters or console output. Objects that read their fields on
 * activation are kept inactive until those fields are set. Picks checks the no-repeat rule for the
 * animator randomizers. VertexStreams builds a particle renderer and is also used by RuleTests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Backtrace.Unity.Model;
using Cinemachine;
using Game.Application;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the scripts, through the stand-in engine's frames.
/// </summary>
public class JobTests : SceneTest
{
    [Fact]
    public void RadialMenuOpensAtTheMouseWhileRightIsHeldAndLeftPressedAndClosesOnRelease()
    {
        GameObject menu = new GameObject("Radial Menu");
        new GameObject("Controller").AddComponent<ActivateRadialMenuMockup>().radialMenuParent = menu;
        // The same mouse coordinates are later checked as the menu's world position, so the menu
        // is placed directly at them.
        Input.mousePosition = new Vector3(200f, 100f, 0f);
        Input.SetKey("mouse 0", true);
        RunFrames(1);
        // With the right button up, a left press leaves the menu closed.
        Assert.False(menu.activeSelf);

        Input.SetKey("mouse 0", false);
        // The right button is held for a whole frame before the left press, the order this test
        // uses to open the menu.
        Input.SetKey("mouse 1", true);
        RunFrames(1);
        Input.SetKey("mouse 0", true);
        RunFrames(1);
        Assert.True(menu.activeSelf);
        Assert.Equal(new Vector3(200f, 100f, 0f).ToString(), menu.transform.position.ToString());

        // Releasing the right button alone closes it.
        Input.SetKey("mouse 1", false);
        RunFrames(1);
        Assert.False(menu.activeSelf);
    }

    [Fact]
    public void AnimRandomizerPicksAWeightedIndexDifferentFromTheLast()
    {
        Animator animator = new GameObject("Character").AddComponent<Animator>();
        // The parameter must exist on the animator; RuleTests shows that a missing one is logged
        // and left unchanged.
        animator.AddParameter("Idle", AnimatorControllerParameterType.Int);
        AnimRandomizer randomizer = ScriptableObject.CreateInstance<AnimRandomizer>();
        randomizer.Parameter = "Idle";
        randomizer.PickWeights = new[] { 1, 0, 1 };
        randomizer.MaxRands = 100;

        // The zero weight is never picked, so the picks alternate between 0 and 2.
        Assert.All(Picks(randomizer, animator, () => animator.GetInteger(Animator.StringToHash("Idle"))), p => Assert.Contains(p, new[] { 0f, 2f }));
    }

    // Forty state entries; no pick repeats the one before it.
    private static List<float> Picks(StateMachineBehaviour randomizer, Animator animator, Func<float> read)
    {
        List<float> picks = new List<float>();
        for (int i = 0; i < 40; i++)
        {
            // A default AnimatorStateInfo and layer 0 are passed, since only the animator's
            // parameter is read back.
            randomizer.OnStateEnter(animator, new AnimatorStateInfo(), 0);
            picks.Add(read());
        }
        // Skip(1).Zip(picks) pairs every pick with the one just before it: for picks a, b, c it
        // yields (b, a) and (c, b).
        Assert.All(picks.Skip(1).Zip(picks), pair => Assert.NotEqual(pair.First, pair.Second));
        return picks;
    }

    [Fact]
    public void AnimRandomizerFloatLoosePicksAWeightedIndexIntoAFloatParameter()
    {
        Animator animator = new GameObject("Character").AddComponent<Animator>();
        animator.AddParameter("Blend", AnimatorControllerParameterType.Float);
        AnimRandomizerFloatLoose randomizer = ScriptableObject.CreateInstance<AnimRandomizerFloatLoose>();
        randomizer.Parameter = "Blend";
        // Index 0 has weight 0, so only indices 1 and 2 remain, and the picked index lands in the
        // float parameter as 1f or 2f.
        randomizer.PickWeights = new[] { 0, 3, 3 };
        randomizer.MaxRands = 100;

        Assert.All(Picks(randomizer, animator, () => animator.GetFloat(Animator.StringToHash("Blend"))), p => Assert.Contains(p, new[] { 1f, 2f }));
    }

    [Fact]
    public void BacktraceManagerCreatesTheClientWithItsAttributesWhenTheAppFinishesInit()
    {
        GameObject app = new GameObject("App");
        // The object stays inactive while the manager's fields are filled, so its Awake and
        // OnEnable run only at SetActive(true), with mainComponent and configuration already set.
        app.SetActive(false);
        BacktraceManager manager = app.AddComponent<BacktraceManager>();
        manager.mainComponent = app.AddComponent<MainComponent>();
        manager.configuration = ScriptableObject.CreateInstance<BacktraceConfiguration>();
        app.SetActive(true);
        // Activation alone does not create the client; it appears after the first frame.
        Assert.Null(manager.backtraceClient);

        RunFrames(1);

        Assert.Equal("BacktraceClient", manager.backtraceClient.name);
        Assert.Same(manager.configuration, manager.backtraceClient.Configuration);
        // Attributes are read through the client's indexer as strings, so the editor flag is the
        // text False.
        Assert.Equal("False", manager.backtraceClient["IsEditor"]);
        Assert.Equal("Game 1.0.0.0", manager.backtraceClient["BuildName"]);
        // Either build configuration is accepted, so the test passes in Debug and Release builds.
        Assert.Contains(manager.backtraceClient["Configuration"], new[] { "Debug", "Release" });
    }

    [Fact]
    public void BillboardSpriteAlignsWithOrLooksAtTheMainCamera()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // The camera sits 10 units behind the origin, where both sprites stay.
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.transform.rotation = Quaternion.Euler(20f, 30f, 0f);
        BillboardSprite aligned = new GameObject("Aligned").AddComponent<BillboardSprite>();
        BillboardSprite looking = new GameObject("Looking").AddComponent<BillboardSprite>();
        looking.alignNotLook = false;

        RunFrames(1);

        // Aligning copies the camera's facing, while looking turns the sprite toward the camera:
        // from the origin to (0, 0, -10) is the direction (0, 0, -1), whatever the camera's
        // rotation.
        Assert.Equal(camera.transform.forward.ToString(), aligned.transform.forward.ToString());
        Assert.Equal(new Vector3(0f, 0f, -1f).ToString(), looking.transform.forward.ToString());
    }

    [Fact]
    public void CinemachineCameraShakeMovesTheCameraAndTargetUntilTheImpulseEnds()
    {
        CinemachineCameraShake shake = MakeShakeCamera();
        shake.MoveTarget = true;
        Transform target = shake.GetComponent<CinemachineFreeLook>().LookAt;
        // The LookAt target, which starts at the origin, is the emitter, and with MoveTarget set
        // it must be moved by the shake as well.
        shake.ShakeCamera(1f, 2f, 10f, 1f, 0f, 100f, target.gameObject);

        for (int i = 0; i < 6; i++)
        {
            RunFrames(1);
            // The upper bound 2√3 is the length of a vector whose three components are each 2; the
            // lower bound requires a real offset on every one of the first six frames.
            Assert.InRange(ShakeOffset(shake), 1e-4f, 2f * (float)Math.Sqrt(3));
        }
        Assert.True(target.position.magnitude > 0f);

        // At 0.9 s of 1 s the linear falloff leaves a tenth of the magnitude.
        RunFrames(48);
        // Six frames plus 48 make 54 frames of 1/60 s, which is 0.9 s, and a tenth of 2√3 is
        // 0.2√3.
        Assert.InRange(ShakeOffset(shake), 0f, 0.2f * (float)Math.Sqrt(3));
        // Twelve more frames bring the time to 66/60 = 1.1 s, past the 1 s end, so the camera is
        // back on the virtual camera's position.
        RunFrames(12);
        Assert.Equal(0f, ShakeOffset(shake));

        // A virtual camera with no FreeLook has no LookAt target, and still shakes.
        GameObject plain = new GameObject("Virtual Camera");
        // Priority 20 is set so the brain can pick this camera; ShakeOffset measures Camera.main
        // against this camera's own position.
        plain.AddComponent<CinemachineVirtualCameraBase>().m_Priority = 20;
        CinemachineCameraShake plainShake = plain.AddComponent<CinemachineCameraShake>();
        // The camera's own object is the emitter, so the shake source is at zero distance.
        plainShake.ShakeCamera(1f, 2f, 10f, 1f, 0f, 100f, plain);
        RunFrames(1);
        Assert.True(ShakeOffset(plainShake) > 0f);
    }

    [Fact]
    public void TriggerCameraShakeFiresOneShakeStartTimeAfterSpawning()
    {
        CinemachineCameraShake shake = MakeShakeCamera();
        // The trigger is not handed the shake component; it still shakes the FreeLook, and
        // RuleTests shows it logs an error when no CinemachineBrain exists.
        TriggerCameraShake trigger = new GameObject("Explosion").AddComponent<TriggerCameraShake>();
        trigger.StartTime = 0.5f;
        trigger.Duration = 1f;

        // At 1/60 s per frame, 29 frames are about 0.483 s, just short of StartTime 0.5, and 31
        // frames are about 0.517 s, just past it.
        RunFrames(29);
        Assert.Equal(0f, ShakeOffset(shake));
        RunFrames(2);
        Assert.True(ShakeOffset(shake) > 0f);
    }

    [Fact]
    public void AddDistanceTraveledToUVsAddsThePathLength()
    {
        GameObject trail = new GameObject("Trail");
        Material material = AddMaterial(trail, "Trail");
        trail.AddComponent<FX_SCRIPT_AddDistanceTraveledToUVs>();
        // The first frame records the starting position, so later frames add only movement.
        RunFrames(1);

        trail.transform.position = new Vector3(3f, 4f, 0f);
        RunFrames(1);
        trail.transform.position = Vector3.zero;
        // Moving to (3, 4, 0) covers 5 units and coming back covers another 5, so the sum is 10
        // even though the trail ends where it began.
        RunFrames(1);

        Assert.Equal(10f, material.GetFloat("_AddToUVs"), 4);
    }

    [Fact]
    public void SetMatAngleValuesRampsTheAngleFrom70EachPhysicsTick()
    {
        GameObject shield = new GameObject("Shield");
        Material material = AddMaterial(shield, "Shield");
        shield.AddComponent<FX_SCRIPT_SetMatAngleValues>().RechargeDeltaTime = 5f;

        // Frames of 0.02 s are run; the first one writes the starting angle 70.
        RunFrames(1, 0.02f);
        Assert.Equal(70f, material.GetFloat("_Angle"));
        RunFrames(10, 0.02f);
        // Ten more ticks add 2 in total, 0.2 per tick with RechargeDeltaTime 5.
        Assert.Equal(72f, material.GetFloat("_Angle"), 3);
    }

    [Fact]
    public void SetMatDissoveValueRampsOnlyTheDissolveMaterialsOfTheObjectAndItsChildren()
    {
        GameObject unit = new GameObject("Unit");
        // The unit stays inactive while its child, materials and DissoveTime are set up, so the
        // script starts with the whole hierarchy in place.
        unit.SetActive(false);
        Material own = AddMaterial(unit, "Carbon/UnitShader_2.0_Dissove");
        GameObject armor = new GameObject("Armor");
        armor.transform.SetParent(unit.transform);
        // The armor has two materials: the dissolve shader first and Standard second, and the
        // Standard one must stay untouched.
        AddMaterial(armor, "Carbon/UnitShader_2.0_Dissove", "Standard");
        unit.AddComponent<FX_SCRIPT_SetMatDissoveValue>().DissoveTime = 1f;
        unit.SetActive(true);

        // One tick finds the materials, then each tick adds 0.8 * 0.02 / 1.
        RunFrames(26, 0.02f);
        Material[] armorMaterials = armor.GetComponent<Renderer>().materials;
        // 0.384 is 24 steps of 0.016.
        Assert.Equal(0.384f, own.GetFloat("_Dissove_Value"), 3);
        Assert.Equal(0.384f, armorMaterials[0].GetFloat("_Dissove_Value"), 3);
        Assert.Equal(0f, armorMaterials[1].GetFloat("_Dissove_Value"));

        // Past 0.8 the ramp starts again from 0.
        RunFrames(30, 0.02f);
        // Thirty more steps would take 0.384 well past 0.8, so the value has wrapped and climbed
        // back less than 0.1.
        Assert.InRange(own.GetFloat("_Dissove_Value"), 0f, 0.1f);
    }

    [Fact]
    public void SetMatWindValuesCopiesTheWindZone()
    {
        WindZone wind = new GameObject("Wind").AddComponent<WindZone>();
        // A 90° turn about y points the zone's forward along +x, which is copied into
        // _WindDirection as (1, 0, 0, 0).
        wind.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        wind.windMain = 3f;
        GameObject grass = new GameObject("Grass");
        Material material = AddMaterial(grass, "Grass");
        grass.AddComponent<FX_SCRIPT_SetMatWindValues>();

        RunFrames(1);

        Assert.Equal(new Vector4(1f, 0f, 0f, 0f).ToString(), material.GetVector("_WindDirection").ToString());
        // windMain is copied unchanged as the main wind speed.
        Assert.Equal(3f, material.GetFloat("_MainWindSpeed"));
    }

    [Fact]
    public void SetVertexStreamsSetsTheStreamsTheToggledShaderReads()
    {
        Assert.Equal(
            new[] { ParticleSystemVertexStream.Position, ParticleSystemVertexStream.Color, ParticleSystemVertexStream.UV,
                ParticleSystemVertexStream.Custom1XYZW, ParticleSystemVertexStream.Custom2X },
            VertexStreams(s => s.Distortion = true));
    }

    // The streams a particle renderer has once the toggles are set and the component is enabled.
    internal static List<ParticleSystemVertexStream> VertexStreams(Action<FX_SCRIPT_SetVertexStreams> toggle)
    {
        GameObject sparks = new GameObject("Sparks");
        // The object stays inactive until the toggle callback has run, so the component applies
        // the chosen toggles when it is enabled.
        sparks.SetActive(false);
        sparks.AddComponent<ParticleSystem>();
        ParticleSystemRenderer renderer = sparks.AddComponent<ParticleSystemRenderer>();
        toggle(sparks.AddComponent<FX_SCRIPT_SetVertexStreams>());
        sparks.SetActive(true);
        List<ParticleSystemVertexStream> streams = new List<ParticleSystemVertexStream>();
        // The renderer's active streams are read after activation, giving the result the component
        // leaves.
        renderer.GetActiveVertexStreams(streams);
        return streams;
    }

    [Fact]
    public void SpawnFXClonesThePrefabAtItsPositionWhenTheKeyIsPressed()
    {
        GameObject burst = new GameObject("Burst");
        FX_SCRIPT_SpawnFX spawner = new GameObject("Spawner").AddComponent<FX_SCRIPT_SpawnFX>();
        spawner.fxPrefab = burst.transform;
        // useLocalRotation gives the clone the spawner's rotation, which is checked through its
        // forward vector.
        spawner.useLocalRotation = true;
        spawner.transform.position = new Vector3(1f, 2f, 3f);
        spawner.transform.rotation = Quaternion.Euler(0f, 45f, 0f);

        Input.SetKey("j", true);
        // The key stays down for three frames, yet only one clone appears, so spawning happens on
        // the press and not on every held frame.
        RunFrames(3);

        // Only clones with the (Clone) suffix are counted, which keeps the Burst prefab object
        // itself out of the count.
        Transform[] clones = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == "Burst(Clone)").ToArray();
        Assert.Single(clones);
        Assert.Equal(spawner.transform.position.ToString(), clones[0].position.ToString());
        Assert.Equal(spawner.transform.forward.ToString(), clones[0].forward.ToString());
        // The prefab's own rotation is left as it was.
        Assert.Equal(new Vector3(0f, 0f, 1f).ToString(), burst.transform.forward.ToString());
    }

    [Fact]
    public void FloatRangeRoundsToItsPrecisionAndClampsToItsRange()
    {
        FloatRange range = new FloatRange(0f, 10f, 2f, 8f, 1);
        for (int i = 0; i < 200; i++)
        {
            float value = range.RandomInRange;
            Assert.InRange(value, 2f, 8f);
            // A value with one decimal digit is whole once multiplied by 10, checked to three
            // decimal places; 200 draws give a stray value many chances to show up.
            Assert.Equal(Math.Round(value * 10f), value * 10f, 3);
        }
    }

    [Fact]
    public void HomeUIManagerSnapsToZeroThenSlidesOutLeftAndBack()
    {
        RectTransform panel = (RectTransform)new GameObject("Home", typeof(RectTransform)).transform;
        // The panel's width of 400 is the distance it slides.
        panel.sizeDelta = new Vector2(400f, 300f);
        panel.anchoredPosition = new Vector2(50f, 0f);
        panel.gameObject.AddComponent<HomeUIManager>();
        // It starts at x 50, and two frames later it has snapped to 0.
        RunFrames(2);
        Assert.Equal(0f, panel.anchoredPosition.x);

        // Instance refers to the component just added, so the static calls reach this panel.
        HomeUIManager.Instance.Hide();
        RunFrames(20);
        // Twenty frames, about 0.33 s, are enough to finish the slide to -400, one width to the
        // left.
        Assert.Equal(-400f, panel.anchoredPosition.x);

        // The 0.2 passed to Show acts as a delay here: after 11 frames, about 0.18 s, the panel
        // has not moved.
        HomeUIManager.Instance.Show(0.2f);
        RunFrames(11);
        Assert.Equal(-400f, panel.anchoredPosition.x);
        RunFrames(20);
        // After 31 frames in all, about 0.52 s, it is back at 0.
        Assert.Equal(0f, panel.anchoredPosition.x);
    }

    [Fact]
    public void SettingsUIManagerStartsHiddenRightThenSlidesInAndOut()
    {
        RectTransform panel = (RectTransform)new GameObject("Settings", typeof(RectTransform)).transform;
        panel.sizeDelta = new Vector2(400f, 300f);
        panel.gameObject.AddComponent<SettingsUIManager>();
        RunFrames(2);
        // Before any call, the panel waits one width to the right, at x 400.
        Assert.Equal(400f, panel.anchoredPosition.x);

        SettingsUIManager.Instance.Show();
        RunFrames(20);
        Assert.Equal(0f, panel.anchoredPosition.x);

        SettingsUIManager.Instance.Hide();
        RunFrames(20);
        Assert.Equal(400f, panel.anchoredPosition.x);
    }

    [Fact]
    public void LooseLampRandomizerRandomizesEachEnabledRange()
    {
        Light lamp = new GameObject("Lamp").AddComponent<Light>();
        lamp.transform.rotation = Quaternion.Euler(10f, 0f, 0f);
        LooseLampRandomizer randomizer = lamp.gameObject.AddComponent<LooseLampRandomizer>();
        // Three ranges are switched on through their enabled flags, and the color range through
        // the attribute's first constructor argument.
        randomizer.Rotation.enabled = true;
        randomizer.Intensity.enabled = true;
        randomizer.SpotAngle.enabled = true;
        Gradient gradient = new Gradient();
        // The gradient runs from pure red to pure blue, so any blend between the keys has r + b =
        // 1 and g = 0, which the color checks rely on.
        gradient.colorKeys = new[] { new GradientColorKey(new Color(1f, 0f, 0f), 0f), new GradientColorKey(new Color(0f, 0f, 1f), 1f) };
        randomizer.ColorRange = new EnableColorRangeAttribute(true, gradient);
        Light unchanged = new GameObject("Unchanged Lamp").AddComponent<Light>();
        // The second lamp gets a switched-off color range and must keep a Light's starting
        // intensity of 1 and its white color.
        unchanged.gameObject.AddComponent<LooseLampRandomizer>().ColorRange = new EnableColorRangeAttribute(false, gradient);

        RunFrames(1);

        Assert.InRange(lamp.intensity, 0.5f, 2f);
        Assert.InRange(lamp.spotAngle, 5f, 30f);
        // The x rotation ends within 5 of its starting value of 10.
        Assert.InRange(lamp.transform.eulerAngles.x, 5f, 15f);
        Assert.Equal(1f, lamp.color.r + lamp.color.b, 4);
        Assert.Equal(0f, lamp.color.g);
        Assert.Equal(1f, unchanged.intensity);
        Assert.Equal(Color.white.ToString(), unchanged.color.ToString());
    }

    [Fact]
    public void ParticleTriggerOnSpawnGivesEachParticleAnIdAndAFollowerUntilItDies()
    {
        ParticleSystem particles = new GameObject("Fireflies").AddComponent<ParticleSystem>();
        // A 0.1 s lifetime and zero speed keep the particles in place and let them die within a
        // few frames.
        particles.main.startLifetime = 0.1f;
        particles.main.startSpeed = 0f;
        GameObject follower = new GameObject("Follower");
        follower.SetActive(false);
        particles.gameObject.AddComponent<ParticleTriggerOnSpawn>().prefabWithAudioEvent = follower;
        Func<Transform[]> followers = () => UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == "Follower(Clone)").ToArray();

        particles.Emit(3);
        RunFrames(1);
        // The system moves to (5, 0, 0) after the first frame, and every follower is found there
        // after the next.
        particles.transform.position = new Vector3(5f, 0f, 0f);
        RunFrames(1);

        List<Vector4> ids = new List<Vector4>();
        particles.GetCustomParticleData(ids, ParticleSystemCustomData.Custom2);
        // The id sits in the w component of Custom2; zero counts as no id, and the three particles
        // must carry three different ids.
        Assert.Equal(3, ids.Select(v => v.w).Where(id => id != 0f).Distinct().Count());
        Assert.Equal(3, followers().Length);
        Assert.All(followers(), f => Assert.Equal(particles.transform.position.ToString(), f.position.ToString()));

        // By 12 frames, 0.2 s, every particle has outlived its 0.1 s, and each follower is gone
        // along with its particle.
        RunFrames(10);
        Assert.Equal(0, particles.particleCount);
        Assert.Empty(followers());
    }

    [Fact]
    public void SetNormalizedTimeBehaviourPlaysTheStateAtTheParameter()
    {
        Animator animator = new GameObject("Character").AddComponent<Animator>();
        animator.AddParameter("Scrub", AnimatorControllerParameterType.Float);
        SetNormalizedTimeBehaviour behaviour = ScriptableObject.CreateInstance<SetNormalizedTimeBehaviour>();
        behaviour.AnimationParameterToUse = "Scrub";
        // OnStateEnter runs before the parameter is set, and OnStateUpdate then applies the
        // parameter's current value.
        behaviour.OnStateEnter(animator, new AnimatorStateInfo(), 0);

        animator.SetFloat(Animator.StringToHash("Scrub"), 0.25f);
        behaviour.OnStateUpdate(animator, new AnimatorStateInfo(), 0);

        Assert.Equal(0.25f, animator.GetCurrentAnimatorStateInfo(0).normalizedTime);
    }

    [Fact]
    public void SpritePulsePingPongsScaleBetweenMinAndMax()
    {
        SpritePulse pulse = new GameObject("Pulse").AddComponent<SpritePulse>();
        pulse.speed = 2f;

        // 0.75 s at speed 2 is 1.5 into a ping-pong of length 1: back down to 0.5 above minScale.
        RunFrames(45);

        Assert.Equal(1.5f, pulse.transform.localScale.x, 3);
        Assert.Equal(1.5f, pulse.transform.localScale.y, 3);
        // Only x and y pulse; z stays at 1.
        Assert.Equal(1f, pulse.transform.localScale.z);
    }

    [Fact]
    public void UIElementToFrontPutsTheBackElementFirstAndTheFrontOneLast()
    {
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
        RectTransform[] panels = new RectTransform[3];
        for (int i = 0; i < panels.Length; i++)
        {
            panels[i] = (RectTransform)new GameObject("Panel " + i, typeof(RectTransform)).transform;
            // The panels take sibling indices 0, 1 and 2 in creation order.
            panels[i].SetParent(canvas.transform);
        }
        UIElementToFront toFront = canvas.AddComponent<UIElementToFront>();
        toFront.rectTransformToFront = panels[0];
        toFront.rectTransformToBack = panels[2];

        RunFrames(1);

        // The front panel moves from index 0 to the last index, 2, and the back one from 2 to 0;
        // in a UI hierarchy, later siblings draw on top.
        Assert.Equal(2, panels[0].GetSiblingIndex());
        Assert.Equal(0, panels[2].GetSiblingIndex());
    }

    [Fact]
    public void URLRedirectionAsksSteamsOverlayToOpenTheUrl()
    {
        TextWriter standardOutput = Console.Out;
        StringWriter output = new StringWriter();
        // Standard output is captured only around the call and is restored before asserting, so a
        // failed check leaves Console.Out as it was.
        Console.SetOut(output);
        URLRedirect.URLRedirection("https://example.com/news");
        Console.SetOut(standardOutput);

        // Only the URL's presence in the output is checked.
        Assert.Contains("https://example.com/news", output.ToString());
    }
}
