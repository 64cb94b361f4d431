/*
 * Once, at start, copies the first WindZone found into this object's material as "_WindDirection"
 * and "_MainWindSpeed"; later changes to the wind are not picked up.
 */
using UnityEngine;

public class FX_SCRIPT_SetMatWindValues : MonoBehaviour
{
    public GameObject G;
    public WindZone WindZoneObject;
    public Vector4 WindDirection;
    public Material Mat;
    public float MainWindSpeed;

    // Start is called before the first frame update
    void Start()
    {
        G = gameObject;
        Mat = G.GetComponent<Renderer>().material;

        WindZoneObject = (WindZone)UnityEngine.Object.FindObjectOfType(typeof(WindZone));
        // The Vector3 widens to a Vector4 with w set to 0.
        WindDirection = WindZoneObject.transform.forward;
        Mat.SetVector("_WindDirection", WindDirection);

        MainWindSpeed = WindZoneObject.windMain;
        Mat.SetFloat("_MainWindSpeed", MainWindSpeed);
    }

}
