/*
 * Drives the same scripts into their edge cases: missing animator parameters, weight lists too
 * short to choose from, clamped and distance-limited shakes, paused triggers, the angle ramp's
 * jumps and stop, and vertex-stream toggles that combine or remove their component. Expected
 * script errors are taken with TakeErrors, so SceneTest's final check of the error stream still
 * passes.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : SceneTest
{
    [Fact]
    public void AnimRandomizersLogAMissingParameterAndSetZeroForFewerThanTwoWeights()
    {
        Animator animator = new GameObject("Character").AddComponent<Animator>();
        animator.AddParameter("Idle", AnimatorControllerParameterType.Int);
        animator.AddParameter("Blend", AnimatorControllerParameterType.Float);
        int idle = Animator.StringToHash("Idle");
        int blend = Animator.StringToHash("Blend");
        // Both parameters start at 5, so the test can see that a missing-parameter case leaves
        // them alone and that a reset to 0 happened.
        animator.SetInteger(idle, 5);
        animator.SetFloat(blend, 5f);

        AnimRandomizer missing = ScriptableObject.CreateInstance<AnimRandomizer>();
        missing.Parameter = "Walk";
        // Two weights leave the failed parameter lookup as the only problem.
        missing.PickWeights = new[] { 1, 1 };
        missing.OnStateEnter(animator, new AnimatorStateInfo(), 0);
        // TakeErrors removes the expected message, so the final empty-error check still holds.
        Assert.Contains("(Walk) that does not exist on the game object Animator (Character)", TakeErrors());
        AnimRandomizerFloatLoose missingFloat = ScriptableObject.CreateInstance<AnimRandomizerFloatLoose>();
        missingFloat.Parameter = "Run";
        missingFloat.PickWeights = new[] { 1, 1 };
        missingFloat.OnStateEnter(animator, new AnimatorStateInfo(), 0);
        Assert.Contains("(Run) that does not exist", TakeErrors());
        Assert.Equal(5, animator.GetInteger(idle));
        Assert.Equal(5f, animator.GetFloat(blend));

        AnimRandomizer single = ScriptableObject.CreateInstance<AnimRandomizer>();
        single.Parameter = "Idle";
        // One weight, or none in the float case, leaves nothing to choose between, and the
        // parameter is set to 0.
        single.PickWeights = new[] { 4 };
        single.OnStateEnter(animator, new AnimatorStateInfo(), 0);
        AnimRandomizerFloatLoose none = ScriptableObject.CreateInstance<AnimRandomizerFloatLoose>();
        none.Parameter = "Blend";
        none.PickWeights = new int[0];
        none.OnStateEnter(animator, new AnimatorStateInfo(), 0);
        Assert.Equal(0, animator.GetInteger(idle));
        Assert.Equal(0f, animator.GetFloat(blend));
    }

    [Fact]
    public void CameraShakeIsClampedFallsOffWithDistanceAndEndsWithItsEmitter()
    {
        CinemachineCameraShake shake = MakeShakeCamera();
        // Magnitudes of 5 and 50 far exceed MaximumMagnitude, so the offset is exactly the 0.5
        // limit.
        shake.MaximumMagnitude = 0.5f;
        GameObject emitter = new GameObject("Emitter");
        shake.ShakeCamera(5f, 50f, 10f, 1f, 0f, 100f, emitter);
        RunFrames(2);
        Assert.Equal(0.5f, ShakeOffset(shake), 3);

        // Destroying the emitter ends the shake within two frames.
        UnityEngine.Object.Destroy(emitter);
        RunFrames(2);
        Assert.Equal(0f, ShakeOffset(shake));

        GameObject farEmitter = new GameObject("Far Emitter");
        // At z 150 the emitter is about 160 units from the FreeLook at (0, 2, -10), and the shake
        // gives no offset there.
        farEmitter.transform.position = new Vector3(0f, 0f, 150f);
        shake.ShakeCamera(5f, 50f, 10f, 1f, 0f, 100f, farEmitter);
        RunFrames(2);
        Assert.Equal(0f, ShakeOffset(shake));
    }

    [Fact]
    public void TriggerCameraShakeDoesNotCountTimeDisabledAndNeedsABrain()
    {
        new GameObject("Lonely Explosion").AddComponent<TriggerCameraShake>();
        RunFrames(1);
        // Without a CinemachineBrain the trigger logs this error.
        Assert.Contains("sCinemachineBrain not found", TakeErrors());

        CinemachineCameraShake shake = MakeShakeCamera();
        TriggerCameraShake trigger = new GameObject("Explosion").AddComponent<TriggerCameraShake>();
        trigger.StartTime = 0.5f;
        // Eighteen enabled frames count 0.3 s, and the 60 disabled frames add nothing.
        RunFrames(18);
        trigger.enabled = false;
        RunFrames(60);
        trigger.enabled = true;
        RunFrames(9);
        // Nine more enabled frames make 27 in all, 0.45 s, still short of 0.5; six more make 33
        // frames, 0.55 s, and the shake has started.
        Assert.Equal(0f, ShakeOffset(shake));
        RunFrames(6);
        Assert.True(ShakeOffset(shake) > 0f);
    }

    [Fact]
    public void SetMatAngleValuesSkipsTwoSpansStopsPast360AndRestartsAt70()
    {
        GameObject shield = new GameObject("Shield");
        Material material = AddMaterial(shield, "Shield");
        FX_SCRIPT_SetMatAngleValues angles = shield.AddComponent<FX_SCRIPT_SetMatAngleValues>();
        // At RechargeDeltaTime 0.5, each 0.02 s tick adds 2 to the angle.
        angles.RechargeDeltaTime = 0.5f;

        List<float> values = new List<float>();
        for (int i = 0; i < 100; i++)
        {
            RunFrames(1, 0.02f);
            values.Add(material.GetFloat("_Angle"));
        }
        // The ramp jumps over 118–190 and 238–310, landing on 192 and 312. The last value equals
        // the one 19 ticks earlier, so it has stopped near 360.
        Assert.DoesNotContain(values, v => (v > 118.1f && v < 190f) || (v > 238.1f && v < 310f));
        Assert.Contains(192f, values);
        Assert.Contains(312f, values);
        Assert.InRange(values[values.Count - 1], 358f, 360f);
        Assert.Equal(values[values.Count - 1], values[values.Count - 20]);

        angles.enabled = false;
        // Disabling writes 0 at once, with no frame run.
        Assert.Equal(0f, material.GetFloat("_Angle"));
        angles.enabled = true;
        RunFrames(2, 0.02f);
        // After re-enabling, the first tick restarts at 70 and the second adds 2.
        Assert.Equal(72f, material.GetFloat("_Angle"), 3);
    }

    [Fact]
    public void SetVertexStreamsJoinsTogglesLeavesTheRendererWithoutOneAndCanRemoveItself()
    {
        // Both toggles together give the union of their streams, in one fixed order.
        Assert.Equal(
            new[] { ParticleSystemVertexStream.Position, ParticleSystemVertexStream.Color, ParticleSystemVertexStream.UV,
                ParticleSystemVertexStream.UV2, ParticleSystemVertexStream.AnimBlend, ParticleSystemVertexStream.Custom1XYZW,
                ParticleSystemVertexStream.Custom2X },
            JobTests.VertexStreams(s => s.AdditiveFrameBlend = s.Distortion = true));
        // With no toggle on, the renderer keeps Position, Normal, Color and UV.
        Assert.Equal(
            new[] { ParticleSystemVertexStream.Position, ParticleSystemVertexStream.Normal, ParticleSystemVertexStream.Color,
                ParticleSystemVertexStream.UV },
            JobTests.VertexStreams(s => { }));

        // The scene is emptied so that the finds below see only the next Sparks object.
        Engine.Reset();
        // With deleteOnEnable the component removes itself within a frame, and the streams it set
        // stay on the renderer.
        List<ParticleSystemVertexStream> streams = JobTests.VertexStreams(s => s.Geo = s.deleteOnEnable = true);
        RunFrames(1);
        Assert.Null(UnityEngine.Object.FindObjectOfType<FX_SCRIPT_SetVertexStreams>());
        List<ParticleSystemVertexStream> kept = new List<ParticleSystemVertexStream>();
        UnityEngine.Object.FindObjectOfType<ParticleSystemRenderer>().GetActiveVertexStreams(kept);
        Assert.Equal(streams, kept);
    }
}
