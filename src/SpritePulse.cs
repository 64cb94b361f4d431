/*
 * Pulses the object's x and y scale back and forth between minScale and maxScale, keeping z at 1.
 */
using UnityEngine;
 
public class SpritePulse : MonoBehaviour
{
    public float speed = 1.0f;
    public float minScale = 1.0f;
    public float maxScale = 2.0f;

    private void Update()
    {
        transform.localScale = new Vector3(PingPong(Time.time * speed, minScale, maxScale), PingPong(Time.time * speed, minScale, maxScale), 1);
    }

    private float PingPong(float t, float minLength, float maxLength)
    {
        // With speed 1 and range 1..2, time 1.5 gives 0.5 + 1 = 1.5.
        return Mathf.PingPong(t, maxLength - minLength) + minLength;
    }
}
