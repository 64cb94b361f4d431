// Stand-in for the Unity engine's particle system (UnityEngine): Emit adds particles, each frame
// moves and ages them and removes the dead ones, with their Custom1 and Custom2 data kept beside
// them; the renderer keeps its vertex streams. Nothing is drawn. Only the members that the scripts,
// the example and the tests use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ParticleSystemCustomData
    {
        Custom1 = 0,
        Custom2 = 1
    }

    public enum ParticleSystemSimulationSpace
    {
        Local = 0,
        World = 1,
        Custom = 2
    }

    public enum ParticleSystemVertexStream
    {
        Position,
        Normal,
        Tangent,
        Color,
        UV,
        UV2,
        AnimBlend,
        Custom1XYZ,
        Custom1XYZW,
        Custom2X,
        Custom2XYZW
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Unity's Particle also carries values such as colour, size and start lifetime; only these
        /// four exist here.
        /// </summary>
        public struct Particle
        {
            public Vector3 position;
            public Vector3 velocity;
            public Vector3 rotation3D;
            public float remainingLifetime;
        }

        public class MainModule
        {
            public int maxParticles = 1000;
            public ParticleSystemSimulationSpace simulationSpace = ParticleSystemSimulationSpace.Local;
            public Transform customSimulationSpace;
            /// <summary>
            /// Start lifetime and speed are plain floats here, where Unity's main module exposes
            /// them as MinMaxCurve values that can be constants, curves or random ranges.
            /// </summary>
            public float startLifetime = 5f;
            public float startSpeed = 5f;
        }

        private readonly List<Particle> mParticles = new List<Particle>();
        private readonly List<Vector4>[] mCustomData = { new List<Vector4>(), new List<Vector4>() };

        public MainModule main { get; } = new MainModule();

        public int particleCount => mParticles.Count;

        /// <summary>
        /// Adds up to count particles, at the system's position in world space and at the origin of
        /// the simulation space otherwise, moving along that space's +Z at startSpeed.
        /// </summary>
        public void Emit(int count)
        {
            for (int i = 0; i < count && mParticles.Count < main.maxParticles; i++)
            {
                Vector3 origin = main.simulationSpace == ParticleSystemSimulationSpace.World ? transform.position : Vector3.zero;
                mParticles.Add(new Particle { position = origin, velocity = Vector3.forward * main.startSpeed, remainingLifetime = main.startLifetime });
                mCustomData[0].Add(new Vector4());
                mCustomData[1].Add(new Vector4());
            }
        }

        public int GetParticles(Particle[] particles)
        {
            int count = Math.Min(particles.Length, mParticles.Count);
            mParticles.CopyTo(0, particles, 0, count);
            return count;
        }

        public int GetCustomParticleData(List<Vector4> customData, ParticleSystemCustomData streamIndex)
        {
            customData.Clear();
            customData.AddRange(mCustomData[(int)streamIndex]);
            return customData.Count;
        }

        public void SetCustomParticleData(List<Vector4> customData, ParticleSystemCustomData streamIndex)
        {
            List<Vector4> data = mCustomData[(int)streamIndex];
            for (int i = 0; i < data.Count && i < customData.Count; i++)
            {
                data[i] = customData[i];
            }
        }

        internal void Step(float deltaTime)
        {
            for (int i = mParticles.Count - 1; i >= 0; i--)
            {
                Particle particle = mParticles[i];
                particle.remainingLifetime -= deltaTime;
                if (particle.remainingLifetime <= 0f)
                {
                    mParticles.RemoveAt(i);
                    mCustomData[0].RemoveAt(i);
                    mCustomData[1].RemoveAt(i);
                    continue;
                }
                particle.position += particle.velocity * deltaTime;
                mParticles[i] = particle;
            }
        }
    }

    public class ParticleSystemRenderer : Renderer
    {
        private List<ParticleSystemVertexStream> mStreams = new List<ParticleSystemVertexStream>
        {
            ParticleSystemVertexStream.Position,
            ParticleSystemVertexStream.Normal,
            ParticleSystemVertexStream.Color,
            ParticleSystemVertexStream.UV
        };

        public void SetActiveVertexStreams(List<ParticleSystemVertexStream> streams) => mStreams = new List<ParticleSystemVertexStream>(streams);

        public void GetActiveVertexStreams(List<ParticleSystemVertexStream> streams)
        {
            streams.Clear();
            streams.AddRange(mStreams);
        }
    }
}
