/*
 * Randomizes a Light on this object once, at start. Each enabled setting picks a uniform value
 * between its min and max: intensity, spot angle and a per-axis rotation offset; the color is
 * sampled at a random point on a gradient. Disabled settings keep the object's own values. The
 * three serializable classes only pair an on/off flag with a range so that both show in the
 * Inspector. Intensity, spot angle and color need a Light component on the same object.
 */
using UnityEngine;

// These classes allows the min and max values to be surfaced to the inspector,
// while allowing for expansion - currently bool toggle, and min & max values.
[System.Serializable]
    public class EnableMinMaxFloatAttribute
    {
        [Tooltip("Enable this range")]
        public bool enabled;
        public float min;
        public float max;

        public EnableMinMaxFloatAttribute(bool enabled, float min, float max)
        {
            this.enabled = enabled;
            this.min = min;
            this.max = max;
        }
    }

    [System.Serializable]
    public class EnableMinMaxVector3Attribute
    {
        [Tooltip("Enable this range")]
        public bool enabled;
        public Vector3 min;
        public Vector3 max;

        public EnableMinMaxVector3Attribute(bool enabled, Vector3 min, Vector3 max)
        {
            this.enabled = enabled;
            this.min = min;
            this.max = max;
        }
    }

    [System.Serializable]
    public class EnableColorRangeAttribute
    {
        [Tooltip("Enable this range")]
        public bool enabled;
        public Gradient colorRange;

        public EnableColorRangeAttribute(bool enabled, Gradient colorRange)
        {
            this.enabled = enabled;
            this.colorRange = colorRange;
        }
    }



// This class controls the randomization of lamps - doesn't really randomize position in a significant way, just alters transofrm slightly
public class LooseLampRandomizer : MonoBehaviour
{
    [Tooltip("Specify the minimum and maximum values to alter current rotation")]
    public EnableMinMaxVector3Attribute Rotation = new EnableMinMaxVector3Attribute(false, new Vector3(-5, 0, 0), new Vector3(5, 0, 0));
    [Tooltip("Specify the minimum and maximum values for light intensity")]
    public EnableMinMaxFloatAttribute Intensity = new EnableMinMaxFloatAttribute(false, 0.5f, 2f);
    [Tooltip("Specify the minimum and maximum values for Spot Angle")]
    public EnableMinMaxFloatAttribute SpotAngle = new EnableMinMaxFloatAttribute(false, 5, 30);
    [Tooltip("Specify the color range to randomly pick from")]
    public EnableColorRangeAttribute ColorRange;

    void Start()
    {
        // first get the components we need
        Light light = gameObject.GetComponent<Light>();

        // randomize intensity
        if (Intensity.enabled)
        {
            // The float overload of Random.Range includes both ends, so with the defaults the
            // intensity can be exactly 0.5 or 2.
            light.intensity = Random.Range(Intensity.min, Intensity.max);
        }

        if (SpotAngle.enabled)
        {
            // The spot angle only changes how spot-type lights look.
            light.spotAngle = Random.Range(SpotAngle.min, SpotAngle.max);
        }

        if (Rotation.enabled)
        {
            Vector3 rotAdd = new Vector3(
                Random.Range(Rotation.min.x, Rotation.max.x), 
                Random.Range(Rotation.min.y, Rotation.max.y), 
                Random.Range(Rotation.min.z, Rotation.max.z));
            // The offset is added to the placed rotation rather than replacing it; for example, a
            // lamp at (10,0,0) with a draw of (3,0,0) ends at (13,0,0).
            gameObject.transform.eulerAngles += rotAdd;

        }

        if (ColorRange.enabled)
        {
            // A draw over 0 to 1 covers the whole gradient, so any color from its first key to its
            // last can come out.
            float t = Random.Range(0f, 1f);
            light.color = ColorRange.colorRange.Evaluate(t);
        }
    }
    
    
}
