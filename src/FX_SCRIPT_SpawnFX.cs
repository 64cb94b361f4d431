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
        // spawnTransform refers to the same Transform as fxPrefab, so the rotation copied below is
        // written onto the prefab.
        spawnTransform = fxPrefab;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (useLocalRotation) { spawnTransform.rotation = transform.rotation; }

        // spawnKey uses Unity's Input key names, for example "j".
        if (Input.GetKeyDown(spawnKey))
        {
            Instantiate(fxPrefab, transform.position, spawnTransform.transform.rotation);
        }
	}
}
