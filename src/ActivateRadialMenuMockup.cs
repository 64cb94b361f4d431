/*
 * Shows a menu object at the cursor while the right mouse button is held and the left is pressed,
 * and hides it once either button is released; Start hides it first so the menu begins off.
 */
using UnityEngine;

public class ActivateRadialMenuMockup : MonoBehaviour
{
    public GameObject radialMenuParent;

    private Vector3 mouseClickPosition;
    // Start is called before the first frame update
    void Start()
    {
        radialMenuParent.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // The right button must already be down, so a left click on its own never opens the menu.
        if (Input.GetMouseButton(1) && Input.GetMouseButtonDown(0))
        {
            delayActivate();
        }

        if (radialMenuParent.activeInHierarchy)
        {
            if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
            {
                delayDeActivate();
            }
        }
    }

    void delayActivate()
    {
        mouseClickPosition = Input.mousePosition;
        radialMenuParent.transform.position = mouseClickPosition;
        radialMenuParent.SetActive(true);
    }

    void delayDeActivate()
    {
        radialMenuParent.SetActive(false);
    }
}
