// Stand-in for the Unity engine's Animator (UnityEngine): the parameters its controller holds (given
// by the host with AddParameter, as the editor's AnimatorController does), their values and the
// state played on each layer. A Set of a parameter it lacks is ignored and a Get of one returns 0,
// as in Unity. No clip is animated; the host calls the state behaviours as the Animator would.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType
    {
        Float = 1,
        Int = 3
    }

    public class AnimatorControllerParameter
    {
        public string name;
        public AnimatorControllerParameterType type;

        public int nameHash => Animator.StringToHash(name);
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    public class Animator : Behaviour
    {
        private readonly List<AnimatorControllerParameter> mParameters = new List<AnimatorControllerParameter>();
        private readonly Dictionary<int, float> mValues = new Dictionary<int, float>();
        private readonly Dictionary<int, AnimatorStateInfo> mLayers = new Dictionary<int, AnimatorStateInfo>();

        public static int StringToHash(string name) => name.GetHashCode();

        public AnimatorControllerParameter[] parameters => mParameters.ToArray();

        public void AddParameter(string name, AnimatorControllerParameterType type)
        {
            mParameters.Add(new AnimatorControllerParameter { name = name, type = type });
            mValues[StringToHash(name)] = 0f;
        }

        private void Set(int id, float value)
        {
            if (mValues.ContainsKey(id))
            {
                mValues[id] = value;
            }
        }

        public void SetInteger(int id, int value) => Set(id, value);
        public int GetInteger(int id) => (int)mValues.GetValueOrDefault(id);
        public void SetFloat(int id, float value) => Set(id, value);
        public float GetFloat(int id) => mValues.GetValueOrDefault(id);

        /// <summary>
        /// Plays the layer's state (the stand-in has one a layer) at a normalized time.
        /// </summary>
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            mLayers[layer] = new AnimatorStateInfo { normalizedTime = normalizedTime };
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => mLayers.GetValueOrDefault(layerIndex);
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }
}
