/*
 * Fires one Cinemachine camera shake once StartTime seconds of enabled time have passed since
 * Awake or since a re-enable after firing. The shake component is looked up on the active virtual
 * camera and cached in statics shared by all instances. Awake sets the timer and validity,
 * OnDisable and OnEnable pause and resume the countdown, and Update triggers the shake.
 */
using Cinemachine;
using UnityEngine;
 
public class TriggerCameraShake : MonoBehaviour
{
    #region Member Variables

    private GameObject m_ShakeCamera;

    /// <summary>
    /// Static caches: once a shake component is found, later instances skip the scene search.
    /// </summary>
    static Cinemachine.CinemachineBrain sCinemachineBrain;
    static CinemachineCameraShake sCinemachineCameraShake;

    [Tooltip("How long to shake the camera (time in seconds)")]
    public float Duration = 2.0f;

    [Tooltip("Magnitude of the shake (in screen units)")]
    public float Magnitude = 2.0f;

    [Tooltip("When to start this shake based off of the spawning of the parent effect (time in seconds)")]
    public float StartTime = 0.0f;

    [Tooltip("How fast to shake the camera (in Hertz)")]
    public float Frequency = 10.0f;

    [Tooltip("A power factor for how fast to drop the magnitude over the duration\n\n(1.0 is linear, > 1.0 is faster initial falloff, 0.0 < 1.0 is slower initial falloff)")]
    public float FalloffRate = 3.0f;

    [Tooltip("How far 100% shake will be from the camera target")]
    public float MinimumDistanceFalloff = 0.0f;

    [Tooltip("How far from camera target will shake still be evident (0 for everywhere)")]
    public float MaximumDistanceFalloff = 100.0f;

    private bool mIsValid = false;
    private float m_TimerToStart = 0.0f;
    private float m_UsedTimeBeforeDisabled = 0.0f;
    private bool m_Triggered = false;

    #endregion Member Variables

    void Awake()
    {
        m_UsedTimeBeforeDisabled = 0.0f;
        m_Triggered = false;

        // The countdown starts here; the OnEnable that follows finds nothing to resume because
        // neither flag is set.
        m_TimerToStart = Time.time;

        if (sCinemachineCameraShake != null)
        {
            mIsValid = true;
            return;
        }

        if (sCinemachineBrain == null)
            sCinemachineBrain = FindObjectOfType<Cinemachine.CinemachineBrain>();

        if (sCinemachineBrain == null)
        {
            Debug.LogError("[DO] sCinemachineBrain not found in the current scene.");
            mIsValid = false;
            return;
        }

        ICinemachineCamera cinCamera = sCinemachineBrain.ActiveVirtualCamera;

        CinemachineVirtualCameraBase cinCam = cinCamera as CinemachineVirtualCameraBase;
        if (cinCam == null)
        {
            mIsValid = false;
            return;
        }
        else
        {
            sCinemachineCameraShake = cinCam.gameObject.GetComponent<CinemachineCameraShake>();
            // Invalid if the active camera has no CinemachineCameraShake; the brain stays cached
            // for the next instance.
            mIsValid = (sCinemachineCameraShake != null);
        }
    }

    private void ResetTimer()
    {
        if (m_Triggered)
        {
            // After a shake has fired, re-enabling restarts the full countdown so it can fire
            // again.
            m_TimerToStart = Time.time;
            m_Triggered = false;
        }
        else if (m_UsedTimeBeforeDisabled > 0.0f)
        {
            // Shifting the start back by the stored time continues the countdown: 0.4 s used and
            // enabled at 10 gives a start of 9.6.
            m_TimerToStart = Time.time - m_UsedTimeBeforeDisabled;
            m_UsedTimeBeforeDisabled = 0.0f;
        }
    }

    private void PauseTimer()
    {
        // Records elapsed time once, and only before firing; a shake already triggered needs no
        // pause.
        if (m_UsedTimeBeforeDisabled == 0.0f && !m_Triggered)
            m_UsedTimeBeforeDisabled = Time.time - m_TimerToStart;
    }

    void OnEnable()
    {
        ResetTimer();
    }

    void OnDisable()
    {
        PauseTimer();
    }

    // Update is called once per frame
    void Update()
    {
        if (!mIsValid)
            return;

        if (m_Triggered)
            return;

        // Fires on the first frame past StartTime; m_Triggered then blocks repeats until
        // re-enabled.
        if ((Time.time - m_TimerToStart) > StartTime)
        {
            m_Triggered = true;
            sCinemachineCameraShake.ShakeCamera(Duration, Magnitude, Frequency, FalloffRate, MinimumDistanceFalloff, MaximumDistanceFalloff, gameObject);
        }
    }
}
