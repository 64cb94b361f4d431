/*
 * On enable, gathers the materials of every renderer on this object and its children. FixedUpdate
 * then alternates between two phases: it scans for materials using the dissolve shader, then ramps
 * their "_Dissove_Value" from 0 toward 0.8 over DissoveTime seconds. After the ramp it resets and
 * scans again, so the ramp repeats for as long as the object stays enabled, and the scan runs
 * every tick while no match is found.
 */
using System.Collections.Generic;
using UnityEngine;

public class FX_SCRIPT_SetMatDissoveValue : MonoBehaviour
{
    public float DissoveTime = 2F;

    private float max = 0.8F;
    private Dictionary<Renderer, Material[]> mMaterials;
    private Renderer[] mRenderers;
    private List<Material> mDissoveMaterials;

    private float mDeltaValue;
    private float mTotalTime;
    private bool mCanDissove;

    void OnEnable()
    {
        // This is the step per fixed tick; for example, 0.8 * 0.02 / 2 = 0.008 gives 100 ticks, or
        // 2 seconds.
        mDeltaValue = max* Time.fixedDeltaTime / DissoveTime;

        mMaterials = new Dictionary<Renderer, Material[]>();
        mDissoveMaterials = new List<Material>();
        mRenderers = gameObject.GetComponentsInChildren<Renderer>();

        foreach (Renderer renderer in mRenderers)
        {
            if(renderer.materials != null)
            {
                mMaterials.Add(renderer, renderer.materials);
            }
        }
    }

    void FixedUpdate()
    {
        if (!mCanDissove)
        { 
            mDissoveMaterials.Clear();
            foreach (Renderer renderer in mMaterials.Keys)
            {
                foreach(Material mat in mMaterials[renderer])
                {
                    // The match is on the exact shader name, and materials with any other shader
                    // are left untouched.
                    if (mat.shader.name == "Carbon/UnitShader_2.0_Dissove")
                    {
                        mDissoveMaterials.Add(mat);
                        mCanDissove = true;
                    }
                }
            }
        }else
        {
            if (mTotalTime < max)
            {
                foreach(Material mat in mDissoveMaterials)
                {
                    mat.SetFloat("_Dissove_Value", mTotalTime);
                }
                mTotalTime += mDeltaValue;
            }else
            {
                // The value 0.8 itself is never written; resetting here sends the next tick back
                // to scanning, which restarts the ramp from 0.
                mTotalTime = 0;
                mCanDissove = false;
            }
        }
    }

    void OnDisable()
    {
        mRenderers = null;
        mMaterials = null;
        mDissoveMaterials = null;
        mTotalTime = 0;
        mCanDissove = false;
    }
}
