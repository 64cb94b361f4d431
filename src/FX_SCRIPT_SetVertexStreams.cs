using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This script sets the vertex streams on particle system renderer to enable custom shaders
/// https://docs.unity3d.com/ScriptReference/ParticleSystemRenderer-activeVertexStreamsCount.html
/// 
/// When turning vertex streams on, you need to turn them off before turning on more. Ex: Setting vertex streams to do a Spark, then setting another 
/// </summary>
[ExecuteInEditMode]
public class FX_SCRIPT_SetVertexStreams : MonoBehaviour
{

    // Shaders with two UV sets
    [Tooltip("Cust1: x=color, y=soft, z=ang fade")]
    public bool AdditiveFrameBlend;
    [Tooltip("Cust1: x=color, y=soft, z=ang fade, w=flow")]
    public bool AdditiveFlow;

    [Tooltip("Cust1: x=emissive, y=alpha, z=soft\nCust2: x=nrm str, y=nrm light, z=scn light,\n          w=diffuse")]
    public bool AlphaFrameBlend;
    [Tooltip("Cust1: x=emissive, y=alpha, z=soft, w=flow\nCust2: x=nrm str, y=nrm light, z=scn light,\n          w=diffuse")]
    public bool AlphaNormalFlow;
    [Tooltip("Cust1: x=emissive, y=alpha, z=soft, w=flow\nCust2: x=nrm str, y=nrm light, z=scn light,\n          w=diffuse")]
    public bool AlphaNormalLoopFlow;

    [Tooltip("Cust1: x=distortion, y=alpha, z=start fade,\n          w=end fade\nCust2: x=soft")]
    public bool Distortion;

    [Tooltip("Cust1: x=base color, y=base emis, z=detail emis,\n          w=normal strength;\nCust2: Detail Tint Gradient")]
    public bool Geo;

    [Tooltip("Cust1: x=color, y=alpha, z=rim, w=falloff;\nCust2: x=uOffset, y=vOffset, z=twist, w=soft")]
    public bool ExplodeBallAlpha;

    /// <summary>
    /// Cached particle system and its renderer.
    /// </summary>
    private ParticleSystem ps;
    private ParticleSystemRenderer psr;

    public bool deleteOnEnable;

    void OnEnable()
    {
        ps = gameObject.GetComponent<ParticleSystem>();
        psr = gameObject.GetComponent<ParticleSystemRenderer>();

        // Every shader reads Custom1; with several toggles on, the wider stream wins.
        bool custom1XYZW = AdditiveFlow || AlphaNormalFlow || AlphaNormalLoopFlow || Distortion || Geo || ExplodeBallAlpha;
        bool custom1XYZ = AdditiveFrameBlend || AlphaFrameBlend;

        if (custom1XYZW || custom1XYZ)
        {
            // In the order the shaders read them.
            List<ParticleSystemVertexStream> streams = new List<ParticleSystemVertexStream>();
            streams.Add(ParticleSystemVertexStream.Position);
            // Normal and lighting inputs
            if (AlphaFrameBlend || AlphaNormalFlow || AlphaNormalLoopFlow || Geo)
            {
                streams.Add(ParticleSystemVertexStream.Normal);
                streams.Add(ParticleSystemVertexStream.Tangent);
            }
            streams.Add(ParticleSystemVertexStream.Color);
            streams.Add(ParticleSystemVertexStream.UV);
            // Shaders with two UV sets
            if (AdditiveFrameBlend || AdditiveFlow || AlphaFrameBlend || AlphaNormalFlow || AlphaNormalLoopFlow)
            {
                streams.Add(ParticleSystemVertexStream.UV2);
                streams.Add(ParticleSystemVertexStream.AnimBlend);
            }
            streams.Add(custom1XYZW ? ParticleSystemVertexStream.Custom1XYZW : ParticleSystemVertexStream.Custom1XYZ);
            if (AlphaFrameBlend || AlphaNormalFlow || AlphaNormalLoopFlow || Geo || ExplodeBallAlpha)
            {
                streams.Add(ParticleSystemVertexStream.Custom2XYZW);
            }
            else if (Distortion)
            {
                streams.Add(ParticleSystemVertexStream.Custom2X);
            }
            psr.SetActiveVertexStreams(streams);
        }

        if (deleteOnEnable)
        {
            // The streams stay on the renderer.
            Destroy(this);
        }
    }
}
