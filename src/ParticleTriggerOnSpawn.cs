using System.Collections.Generic;
using UnityEngine;


// Requirements
[RequireComponent(typeof(ParticleSystem))]
/// <summary>
/// Particle Trigger On Spawn allows you to attatch a game object "follower" to each individual particle and have it persist over its lifetime,
///     and potentially past its lifetime if you specify an audio end event in the prefab and audio activates and deactivates other objects
/// 
///     NOTES:
/// Automatically assigns a GUID to each particle for it to `follow` through the particle lifetime.
/// </summary>
public class ParticleTriggerOnSpawn : MonoBehaviour
{
    [Tooltip("Which Custom Data particle group to store the unique id for the particle")]
    public ParticleSystemCustomData targetGUIDCustomGroup = ParticleSystemCustomData.Custom2;
    [Tooltip("Which Custom Data field to store the unique id for the particle (0-3)")]
    public int targetGUIDCustomGroupIndex = 3;
    [Tooltip("Which particle system to use.  No value will use the particle system on this game object")]
    public ParticleSystem partSystem;
    [Tooltip("Element that has the custom triggers you want to follow each particle. It will be instantiated with each particle.")]
    public GameObject prefabWithAudioEvent;
    [Tooltip("Maximum particles to allocate for.  Keep at 0 to use the particle system's maximum number of particles")]
    public int maxParticles;

    // private lists
    private ParticleSystem.Particle[] activeParticles = null;
    private List<Vector4> partCustData = new List<Vector4>(); // target custom data
    private List<GameObject> particleFollowers = new List<GameObject>();
    private List<int> particleIDs = new List<int>(); // temp to test formation of buddies
    /// <summary>
    /// New IDs start at 1002 because of the pre-increment; 0 in the custom data means the particle
    /// has no ID yet.
    /// </summary>
    private int uniqueID = 1001;

    // called start
    void Start()
    {
        if(partSystem == null)
        {
            partSystem = GetComponent<ParticleSystem>();
        }

        // set up the particle list to the number of particles associated with this one
        if (maxParticles == 0)
        {
            // With maxParticles at 0 the buffer is sized from the system's particle limit.
            maxParticles = partSystem.main.maxParticles;
        }

        if (activeParticles == null || activeParticles.Length < maxParticles)
        {
            activeParticles = new ParticleSystem.Particle[maxParticles];
        }
        

    }

    void Update()
    {
        // get the simulation space for the system
        ParticleSystemSimulationSpace simulationSpace = partSystem.main.simulationSpace;

        // reinit maximum particles in case it's messed up
        if (partSystem.particleCount > maxParticles)
        {
            // Grows the buffer with 20 spare slots; for example, 150 particles gives 170.
            maxParticles = partSystem.particleCount + 20;
            activeParticles = new ParticleSystem.Particle[maxParticles];
        }

        // get particle information first
        partSystem.GetParticles(activeParticles);
    
        // get custom info
        partSystem.GetCustomParticleData(partCustData, targetGUIDCustomGroup);

        // if we've got more particles or particles where we don't have audio source objects, figure that out here
        // gets rid of missing ids first
        for (int i = particleIDs.Count - 1; i >= 0; i--)
        {
            // check against all particles - iterate containers backwards so we don't mess anything up when removing

            bool foundIndex = false;
            foreach (Vector4 particleInfo in partCustData)
            {
                // IDs are stored as floats and cast back, which keeps whole numbers exact up to
                // 16777216.
                if ((int)particleInfo[targetGUIDCustomGroupIndex] == particleIDs[i])
                {
                    foundIndex = true;
                    break;
                }
            }

            // found nothing - remove, and delete object
            if (!foundIndex)
            {
                particleIDs.RemoveAt(i);
                // The follower is destroyed as soon as its particle disappears.
                Destroy(particleFollowers[i]);
                particleFollowers.RemoveAt(i);
            }
        }

        // update the game objects' positions based on our inputs
        for (int i = 0; i < partCustData.Count; i++)
        {
            // check to see if we have an id
            int uniqueIndexVal = (int)partCustData[i][targetGUIDCustomGroupIndex];

            // get the current particle
            ParticleSystem.Particle currentParticle = activeParticles[i];

            // position to set it to - account for simulation space
            Vector3 pPos = currentParticle.position;
            
            // needs an offset
            switch(simulationSpace)
            {
                case ParticleSystemSimulationSpace.Local:
                    // Only the system's position is added; its rotation and scale are not applied.
                    pPos += gameObject.transform.position;
                    break;
                case ParticleSystemSimulationSpace.Custom:
                    pPos += partSystem.main.customSimulationSpace.position;
                    break;
                default:
                    // do nothing
                    break;
            }

            // check for id, assign a unique one if false
            if (uniqueIndexVal == 0)
            {
                // add to uniqueID and assign to custom data value of the unique index
                // assign to local unique value
                uniqueIndexVal = ++uniqueID;

                // set particle data for the custom group to retain
                Vector4 newCustData = new Vector4(0f, 0f, 0f, 0f);
                // Writes only the ID field; the other three fields of this custom data stream are
                // set to 0.
                newCustData[targetGUIDCustomGroupIndex] = uniqueIndexVal;
                partCustData[i] = newCustData;
            }

            // find whether or not we've run across this before - need to create new or just change coords and rotation
            int index = particleIDs.IndexOf(uniqueIndexVal);
            if(index == -1)
            {
                // figure out rotations
                Quaternion rot = Quaternion.identity;
                rot.eulerAngles = currentParticle.rotation3D;

                // instantiate a new object localized to this particle system at this position/rotation
                GameObject newEmitterTarget = Instantiate(prefabWithAudioEvent, pPos, rot, gameObject.transform);
                newEmitterTarget.SetActive(true);

                // update object to set, plus add to lists
                particleFollowers.Add(newEmitterTarget);
                particleIDs.Add(uniqueIndexVal);
            }else
            {
                // figure out angles
                Quaternion rot = Quaternion.identity;
                rot.eulerAngles = currentParticle.rotation3D;

                particleFollowers[index].transform.position = pPos;
                particleFollowers[index].transform.rotation = rot;

            }
        }

        // set custom particle data to factor in hte GUID (may or may not need this)
        partSystem.SetCustomParticleData(partCustData, targetGUIDCustomGroup);
    }

}
