// Stand-in for the Unity engine's Transform and RectTransform (UnityEngine): world position and
// rotation (a parent does not carry its children along), scale, hierarchy and sibling order, and the
// UI rectangle. Only the members that the scripts, the example and the tests use.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localScale = Vector3.one;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position { get; set; }

        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value, Vector3.up);
        }

        public Transform parent { get; private set; }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public void LookAt(Transform target, Vector3 worldUp)
        {
            rotation = Quaternion.LookRotation(target.position - position, worldUp);
        }

        public int GetSiblingIndex() => parent == null ? Engine.sObjects.FindAll(g => g.transform.parent == null).IndexOf(gameObject) : parent.children.IndexOf(this);

        public void SetAsFirstSibling() => MoveInSiblings(true);

        public void SetAsLastSibling() => MoveInSiblings(false);

        private void MoveInSiblings(bool first)
        {
            if (parent == null)
            {
                Engine.sObjects.Remove(gameObject);
                Engine.sObjects.Insert(first ? 0 : Engine.sObjects.Count, gameObject);
                return;
            }
            parent.children.Remove(this);
            parent.children.Insert(first ? 0 : parent.children.Count, this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;

        public Rect rect => new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y);
    }
}
