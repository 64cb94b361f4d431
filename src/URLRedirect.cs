using UnityEngine;
using Steamworks;

public class URLRedirect : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    //Launch URL via Valve's Steamworks integration
    public static void URLRedirection(string URL)
    {
        // Needs Steam to be running and Steamworks initialized for the overlay to open the page.
        SteamFriends.ActivateGameOverlayToWebPage(URL, EActivateGameOverlayToWebPageMode.k_EActivateGameOverlayToWebPageMode_Default);
    }

}
