using UnityEngine;

public class FX_SCRIPT_SetMatAngleValues : MonoBehaviour
{
    public float RechargeDeltaTime = 10f;
    
    private GameObject G;
    private Material Mat;
    private float Angle;
    private float deltaAngle;

    void Start()
    {
        Angle = 70;
        G = gameObject;
        Mat = G.GetComponent<Renderer>().material;
        // Step per physics tick; with fixedDeltaTime 0.02 and RechargeDeltaTime 10 it is 150 *
        // 0.02 / 30 = 0.1 degrees.
        deltaAngle = 150 * Time.fixedDeltaTime / (RechargeDeltaTime*3);
    }

    void FixedUpdate()
    {
        // Angle only advances while it is between 70 and 360, so it stops once it passes 360 and
        // stays stopped after being set to 0.
        if (Mat != null && Angle >= 70 && Angle <= 360)
        {
            Mat.SetFloat("_Angle", Angle);
            // temp fix for missing 120
            if (Angle < 120 && (Angle + deltaAngle) >= 120 ) { Angle = 190; }
            // temp fix for missing 240
            else if (Angle < 240 && (Angle + deltaAngle) >= 240 ) { Angle = 310; }
            Angle += deltaAngle;
        }
    }

    void OnEnable()
    {
        Angle = 70;
        // OnEnable runs before Start, and on every later enable; both compute the step from
        // RechargeDeltaTime, so the speed stays the same.
        deltaAngle = 150 * Time.fixedDeltaTime / (RechargeDeltaTime*3);

    }

    void OnDisable()
    {
        // 0 is outside the 70..360 window, so FixedUpdate leaves the material alone until the next
        // OnEnable resets Angle to 70.
        Angle = 0;
        if (Mat != null) { Mat.SetFloat("_Angle", Angle); }
    }

    void OnDestroy()
    {
        G = null;
        Mat = null;
    }

}
