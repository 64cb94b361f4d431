using UnityEngine;

public class FX_SCRIPT_SpawnFX : MonoBehaviour
{
    public string spawnKey = "j";
    public Transform fxPrefab;
    private Transform spawnTransform;
    public bool useLocalRotation;

	// Use this for initialization
	void Start ()
    {
        // spawnTransform is the Transform whose rotation a clone takes: the prefab's, or this
        // object's when useLocalRotation.
        spawnTransform = fxPrefab;
	}
	
	// Update is called once per frame
	void Update ()
    {
        spawnTransform = useLocalRotation ? transform : fxPrefab;

        // spawnKey uses Unity's Input key names, for example "j".
        if (Input.GetKeyDown(spawnKey))
        {
            Instantiate(fxPrefab, transform.position, spawnTransform.rotation);
        }
	}
}
