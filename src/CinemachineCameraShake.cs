using System.Collections.Generic;
using UnityEngine;
using Cinemachine;

/// <summary>
/// An add - on module for Cinemachine Virtual Camera that shakes the camera's transform after the virtual camera has done its positioning.
/// Add this script - file to your project. This extension will automatically appear as a component called 
///     "Cinemachine Camera Shake" on the CMVCam GameObject(also, virtual cameras on other GameObjects that are slaved to this one).
/// </summary>
[ExecuteInEditMode] [SaveDuringPlay] [AddComponentMenu("")]   // Hide in menu
public class CinemachineCameraShake : CinemachineExtension
{
    [Tooltip("Maximum magnitude of movement for this camera to shake")]
    public float MaximumMagnitude = 100f;
    [Tooltip("Shake should affect the camera's location")]
    public bool MoveCamera = true; 
    [Tooltip("Shake should affect the camera's target")]
    public bool MoveTarget = false;
    [Tooltip("Modify movement of target by a scale factor (compensate for longer lenses, etc)\nDefault of 0.02f works for current long camera")]
    public float TargetScale = 0.02f;


    List<ShakeImpulse> m_Shakers = new List<ShakeImpulse>();
    Vector3 m_TargetOffset = Vector3.zero;

    /// <summary>
    /// Virtual function for CM extensions called by CM, adjusts positions each before each VC is called.
    /// </summary>
    /// <param name="vcam"></param>
    /// <param name="stage"></param>
    /// <param name="state"></param>
    /// <param name="deltaTime"></param>
    protected override void PostPipelineStageCallback(
        CinemachineVirtualCameraBase vcam,
        CinemachineCore.Stage stage, ref CameraState state, float deltaTime)
    {
        // We move the camera
        if (stage == CinemachineCore.Stage.Body && m_Shakers.Count > 0)
        {
            // Null when this object has no CinemachineFreeLook; the target shake below then does
            // nothing, as it does for a FreeLook without a LookAt target.
            CinemachineFreeLook vcfl = this.gameObject.GetComponent<CinemachineFreeLook>();

            // Apply the correction in the Body stage; it will affect the camera before the CM physics kicks in
            Vector3 posCorrection = Vector3.zero;

            // Walk the list backwards so we can remove dead shakes
            for (int i = m_Shakers.Count - 1; i >= 0; --i)
            {
                // check if they're alive
                if (!m_Shakers[i].StillAlive())
                {
                    m_Shakers.RemoveAt(i);
                    continue;
                }

                // otherwise, get their offsets
                Vector3 offset = m_Shakers[i].GetShakeOffset();

                // add to our list of corrections
                posCorrection += offset;
            }

            // clamp to max allowed
            if (posCorrection.magnitude > MaximumMagnitude)
            {
                // Scales the sum down to MaximumMagnitude while keeping its direction; a magnitude
                // of 200 with a maximum of 100 gives a factor of 0.5.
                float factor = MaximumMagnitude / posCorrection.magnitude;
                Vector3 scale = new Vector3(factor, factor, factor);

                posCorrection.Scale(scale);
            }

            // Check if we should apply to the camera
            if (posCorrection.magnitude > 0.0001f && MoveCamera)
            {
                state.PositionCorrection += posCorrection;
            }

            // Check if we should apply to the target
            if (vcfl != null && vcfl.LookAt != null && MoveTarget)
            {
                // assume position correction aline with look at for free look target; the last
                // frame's offset is taken back first, so the target ends where it was
                Vector3 targetOffset = posCorrection * TargetScale;
                vcfl.LookAt.transform.position += targetOffset - m_TargetOffset;
                m_TargetOffset = targetOffset;
            }
        }
    }

    /// <summary>
    /// Creates a ShakeImpulse with the inputed parameters that we store locally
    /// </summary>
    /// <param name="duration">How long the Shake will last, in seconds</param>
    /// <param name="magnitude">Maximum amount of distance to travel in a Shake. Each axis is scaled by this value. </param>
    /// <param name="frequency">How fast the Shake vibrates, lower values are smoother, higher values can be jittery</param>
    /// <param name="falloffRate">How rapidly the Shake dissolves, generally 1f or 2f are useful values. Linear interpolation of result of magnitude</param>
    /// <param name="minDist">Minimum distance at which the shake can occur.</param>
    /// <param name="maxDist">Maxmiumum distance at which the Shake has an effect.</param>
    /// <param name="emitterObject">Object that this originates from</param>
    public void ShakeCamera(float duration, float magnitude, float frequency, float falloffRate, float minDist, float maxDist, GameObject emitterObject)
    {
        CinemachineFreeLook vcfl = this.gameObject.GetComponent<CinemachineFreeLook>();
        // Each call adds another impulse; overlapping impulses add together and are limited only
        // by MaximumMagnitude.
        ShakeImpulse si = new ShakeImpulse(duration, magnitude, frequency, falloffRate, minDist, maxDist, emitterObject, vcfl);

        m_Shakers.Add(si);
    }

    /// <summary>
    /// One shake: Perlin noise per axis, reduced by time since start and by distance between the
    /// emitter and the camera's LookAt.
    /// </summary>
    private class ShakeImpulse
    {
        GameObject m_EmitterObject;

        CinemachineFreeLook m_CameraTarget;
        float m_TimeToEnd;
        float m_Magnitude;
        float m_Frequency;
        float m_ShakeDuration;
        float m_FalloffRate;
        float m_MinimumDistanceFalloff;
        float m_MaximumDistanceFalloff;

        float m_StartTime;
        float m_RandTimeOffset;



        /// <summary>
        /// Constructor for the Shake Impulse. Creates the impulse with the given values.
        /// </summary>
        /// <param name="duration">How long the Shake will last, in seconds</param>
        /// <param name="magnitude">Maximum amount of distance to travel in a Shake. Each axis is scaled by this value. </param>
        /// <param name="frequency">How fast the Shake vibrates, lower values are smoother, higher values can be jittery</param>
        /// <param name="falloffRate">How rapidly the Shake dissolves, generally 1f or 2f are useful values. Linear interpolation of result of magnitude</param>
        /// <param name="minDist">Minimum distance at which the shake can occur.</param>
        /// <param name="maxDist">Maxmiumum distance at which the Shake has an effect.</param>
        /// <param name="emitterObject">Object that this originates from</param>
        public ShakeImpulse(float duration, float magnitude, float frequency, float falloffRate, float minDist, float maxDist, GameObject emitterObject, CinemachineFreeLook cameraTarget)
        {
            float time = Time.time;

            m_StartTime = time;

            //Abs values all
            m_TimeToEnd = time + Mathf.Abs(duration);
            m_Magnitude = Mathf.Abs(magnitude);
            m_Frequency = Mathf.Abs(frequency);
            m_ShakeDuration = Mathf.Abs(duration);
            m_FalloffRate = Mathf.Abs(falloffRate);
            m_MinimumDistanceFalloff = Mathf.Abs(minDist);
            m_MaximumDistanceFalloff = Mathf.Abs(maxDist);

            // get a random offset so the perlin noise samples different values
            m_RandTimeOffset = Random.Range(0f, 100f);

            m_EmitterObject = emitterObject;
            m_CameraTarget = cameraTarget;
        }

        /// <summary>
        /// Returns whether the impulse has ended based on the time to end set
        /// This also checks to ensure the emitter is not deleted during the course of the shake
        /// </summary>
        /// <returns></returns>
        public bool StillAlive()
        {
            bool alive = true;

            // do we run out of time
            if (Time.time > m_TimeToEnd)
            {
                // An impulse also ends when its emitter is destroyed, because GetShakeOffset reads
                // the emitter's position.
                alive = false;
            }

            // did the source get deleted
            if (m_EmitterObject == null)
            {
                alive = false;
            }

            return alive;
        }

        /// <summary>
        /// Returns the desired shake offset based on all falloff parameters (time, distance, etc). 
        /// Normally when you create a new shake impulse you should loop through all active shakes and sum
        /// the offsets, as many ShakeImpulses may be active.
        /// </summary>
        /// <returns>Combined offset in x, y and z direction</returns>
        public Vector3 GetShakeOffset()
        {
            Vector3 offset = new Vector3(m_Magnitude, m_Magnitude, m_Magnitude);
            float time = Time.time;
            Vector3 emitterLoc = m_EmitterObject.transform.position;
            // The distance is measured from the FreeLook's LookAt target, not from the camera;
            // without one it is 0, so only time reduces the shake.
            Vector3 cameraLoc = (m_CameraTarget != null && m_CameraTarget.m_LookAt != null) ? m_CameraTarget.m_LookAt.position : emitterLoc;
            float distance = (emitterLoc - cameraLoc).magnitude;
                
            // doesn't affect this frame
            if (m_TimeToEnd < time)
            {
                return Vector3.zero;
            }

            // if we're within the cube in which the falloff occurs:
            if (m_MaximumDistanceFalloff > 0.0001f && distance > m_MinimumDistanceFalloff)
            {
                // if we're actually within the falloff zone
                if (distance < m_MaximumDistanceFalloff)
                {
                    // interpolate for the falloff zone
                    float distFactor = 1f - ((distance - m_MinimumDistanceFalloff) / (m_MaximumDistanceFalloff - m_MinimumDistanceFalloff));

                    // reduce magnitude as we get farther from the emitter
                    offset *= distFactor;
                }
                // different function for this, but we don't need it atm, so we just set to zero
                else
                {
                    // At or beyond the max distance the impulse adds nothing.
                    return Vector3.zero;
                }
            }

            

            // apply perlin noise per axis and reset to signed bias (remove the 0.5f)
            float noiseX = time * m_Frequency + m_RandTimeOffset;

            // PerlinNoise returns about 0..1, which is remapped to -1..1. Each axis reads a
            // different row so the axes move independently.
            offset.x *= (Mathf.PerlinNoise(noiseX, 0f) - 0.5f) * 2f;
            offset.y *= (Mathf.PerlinNoise(noiseX, .33f) - 0.5f) * 2f;
            offset.z *= (Mathf.PerlinNoise(noiseX, .66f) - 0.5f) * 2f;

            // falloff based on time
            // falloff is constant across the duration of the shake

            float offFactor = (time - m_StartTime);
            // Elapsed time as a fraction of the duration, capped at 1.
            offFactor /= m_ShakeDuration;
            offFactor = (offFactor > 1f) ? 1f : offFactor;           // clamp to 1f

            // apply the falloff, based on constant falloff rate
            offFactor = Mathf.Pow(1f - offFactor, m_FalloffRate);

            offset *= offFactor;

            return offset;
        }
    }
}
