/*
 * Adds up the path length this object moves frame by frame and writes the running total into its
 * own material's "_AddToUVs" float for the shader to read.
 */
using UnityEngine;

public class FX_SCRIPT_AddDistanceTraveledToUVs : MonoBehaviour
{
    public GameObject g;
    public Vector3 lastPos;
    public Vector3 currentPos;
    public Vector3 distanceVec;
    public float distanceTraveled;
    public Material mat;

    private Transform mTransform;

    void Start()
    {
        mTransform = transform;
        mat = GetComponent<Renderer>().material;
        // Seeding currentPos here makes the first Update add zero distance.
        currentPos = mTransform.position;
    }

    void Update()
    {
        lastPos = currentPos;
        currentPos = mTransform.position;

        distanceVec = currentPos - lastPos;
        distanceTraveled += distanceVec.magnitude;

        if (mat != null) { mat.SetFloat("_AddToUVs", distanceTraveled); }
    }
}
