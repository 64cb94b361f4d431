// Stand-in for the Cinemachine camera package: virtual cameras with a priority, the FreeLook camera
// with its LookAt target, extensions, and the brain that picks the highest-priority live virtual
// camera, runs each of its extensions for every pipeline stage and moves its own camera to the raw
// position plus the correction. A virtual camera's raw position is where its transform stands.
// Only the members that the scripts, the example and the tests use.
using System;
using System.Linq;
using UnityEngine;

namespace Cinemachine
{
    public sealed class SaveDuringPlayAttribute : Attribute
    {
    }

    public static class CinemachineCore
    {
        public enum Stage
        {
            Body,
            Aim,
            Noise,
            Finalize
        }
    }

    public struct CameraState
    {
        public Vector3 RawPosition;
        public Vector3 PositionCorrection;
    }

    public interface ICinemachineCamera
    {
    }

    public class CinemachineVirtualCameraBase : MonoBehaviour, ICinemachineCamera
    {
        public int m_Priority = 10;
    }

    public class CinemachineFreeLook : CinemachineVirtualCameraBase
    {
        public Transform m_LookAt;

        public Transform LookAt
        {
            get => m_LookAt;
            set => m_LookAt = value;
        }
    }

    public abstract class CinemachineExtension : MonoBehaviour
    {
        protected abstract void PostPipelineStageCallback(CinemachineVirtualCameraBase vcam, CinemachineCore.Stage stage, ref CameraState state, float deltaTime);

        internal void InvokePostPipelineStageCallback(CinemachineVirtualCameraBase vcam, CinemachineCore.Stage stage, ref CameraState state, float deltaTime)
        {
            PostPipelineStageCallback(vcam, stage, ref state, deltaTime);
        }
    }

    public class CinemachineBrain : MonoBehaviour
    {
        public ICinemachineCamera ActiveVirtualCamera => FindObjectsOfType<CinemachineVirtualCameraBase>()
            .Where(v => v.isActiveAndEnabled).OrderByDescending(v => v.m_Priority).FirstOrDefault();

        private void LateUpdate()
        {
            if (!(ActiveVirtualCamera is CinemachineVirtualCameraBase vcam))
            {
                return;
            }
            CameraState state = new CameraState { RawPosition = vcam.transform.position };
            foreach (CinemachineCore.Stage stage in Enum.GetValues(typeof(CinemachineCore.Stage)))
            {
                foreach (CinemachineExtension extension in vcam.GetComponents<CinemachineExtension>().Where(e => e.enabled))
                {
                    extension.InvokePostPipelineStageCallback(vcam, stage, ref state, Time.deltaTime);
                }
            }
            transform.position = state.RawPosition + state.PositionCorrection;
        }
    }
}
