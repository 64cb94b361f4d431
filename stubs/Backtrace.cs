// Stand-in for the Backtrace crash-report package (Backtrace.Unity); its server is not rebuilt and no
// report is sent. Initialize makes a game object of the given name with a client that holds the
// configuration and the attributes. Only the members that the scripts and the tests use.
using System.Collections.Generic;
using Backtrace.Unity.Model;
using UnityEngine;

namespace Backtrace.Unity.Model
{
    public class BacktraceConfiguration : ScriptableObject
    {
    }
}

namespace Backtrace.Unity
{
    public class BacktraceClient : MonoBehaviour
    {
        public BacktraceConfiguration Configuration;
        private Dictionary<string, string> mAttributes = new Dictionary<string, string>();

        /// <summary>
        /// The attribute attached to every report under that name.
        /// </summary>
        public string this[string name] => mAttributes[name];

        public static BacktraceClient Initialize(BacktraceConfiguration configuration, Dictionary<string, string> attributes = null, string gameObjectName = "BacktraceClient")
        {
            BacktraceClient client = new GameObject(gameObjectName).AddComponent<BacktraceClient>();
            client.Configuration = configuration;
            client.mAttributes = new Dictionary<string, string>(attributes ?? new Dictionary<string, string>());
            return client;
        }
    }
}
