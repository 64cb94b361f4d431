using System;
using UnityEngine;

namespace Game.Application
{
    /// <summary>
    /// The app's main component: raises InitCompleted once its init is done, in Start, after every
    /// Awake has run.
    /// </summary>
    public class MainComponent : MonoBehaviour
    {
        public event Action InitCompleted;

        void Start()
        {
            InitCompleted?.Invoke();
        }
    }
}
