/*
 * Slides this panel horizontally with DOTween: Start snaps its anchored x to 0 at once, and Show
 * and Hide tween it to 0 or one panel width to the left over 0.3 seconds, after an optional delay;
 * Instance finds the scene's copy on first use.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(RectTransform))]
public class HomeUIManager : MonoBehaviour
{
    #region Singleton
    public static HomeUIManager Instance
    {
        get
        {
            if (instance == null) { instance = FindObjectOfType<HomeUIManager>(); }
            if (instance == null) { Debug.LogError("HomeUIManager not found"); }
            return instance;
        }
    }

    private static HomeUIManager instance;
    #endregion

    private RectTransform rectTransform;

    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        rectTransform.DOAnchorPosX(0, 0);
    }

    public void Show(float delay = 0)
    {
        rectTransform.DOAnchorPosX(0, 0.3f).SetDelay(delay);
    }

    public void Hide(float delay = 0)
    {
        rectTransform.DOAnchorPosX(rectTransform.rect.width * -1, 0.3f).SetDelay(delay);
    }
}
