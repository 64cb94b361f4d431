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

}
