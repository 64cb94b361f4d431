using UnityEngine;
 
public class UIElementToFront : MonoBehaviour
{
    public RectTransform rectTransformToFront;
    public RectTransform rectTransformToBack;

    // Update is called once per frame
    void Update()
    {
        // Order matters: the back element goes first, then the front one goes last, each frame.
        rectTransformToBack.SetAsFirstSibling();
        rectTransformToFront.SetAsLastSibling();
    }
}
