using System;
using System.IO;
using Cinemachine;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from an empty scene, and fails it when a script logged an error that the test
/// did not take.
/// </summary>
public abstract class SceneTest : IDisposable
{
    private readonly TextWriter mStandardError = Console.Error;
    private readonly StringWriter mErrors = new StringWriter();

    protected SceneTest()
    {
        Engine.Reset();
        Console.SetError(mErrors);
    }

    public void Dispose()
    {
        Console.SetError(mStandardError);
        Assert.Equal("", mErrors.ToString());
    }

    protected string TakeErrors()
    {
        string errors = mErrors.ToString();
        mErrors.GetStringBuilder().Clear();
        return errors;
    }

    protected static void RunFrames(int count, float deltaTime = 1f / 60f)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.RunFrame(deltaTime);
        }
    }

    protected static Material AddMaterial(GameObject gameObject, params string[] shaders)
    {
        Renderer renderer = gameObject.AddComponent<Renderer>();
        renderer.sharedMaterials = Array.ConvertAll(shaders, s => new Material(Shader.Find(s)));
        return renderer.material;
    }

    /// <summary>
    /// A main camera with a brain, and a FreeLook camera with the shake and a LookAt target.
    /// </summary>
    protected static CinemachineCameraShake MakeShakeCamera()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<CinemachineBrain>();
        GameObject freeLook = new GameObject("FreeLook");
        freeLook.transform.position = new Vector3(0f, 2f, -10f);
        freeLook.AddComponent<CinemachineFreeLook>().m_LookAt = new GameObject("Target").transform;
        return freeLook.AddComponent<CinemachineCameraShake>();
    }

    // How far the brain moved the camera from the virtual camera's raw position.
    protected static float ShakeOffset(CinemachineCameraShake shake) => (Camera.main.transform.position - shake.transform.position).magnitude;
}
