/*
 * Slides this panel horizontally with DOTween: Start snaps its anchored x one panel width to the
 * right at once, Show tweens it to 0, and Hide tweens it back over 0.3 seconds, after an optional
 * delay.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(RectTransform))]
public class SettingsUIManager : MonoBehaviour
{
    #region Singleton
    public static SettingsUIManager Instance
    {
        get
        {
            // The first access searches the scene and caches the result; if nothing is found, it
            // logs an error and returns null.
            if(instance == null) { instance = FindObjectOfType<SettingsUIManager>(); }
            if (instance == null) { Debug.LogError("SettingsUIManager not found"); }
            return instance;
        }
    }

    private static SettingsUIManager instance;
    #endregion

    private RectTransform rectTransform;

    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        rectTransform.DOAnchorPosX(rectTransform.rect.width, 0);
    }

    public void Show(float delay = 0)
    {
        rectTransform.DOAnchorPosX(0, 0.3f).SetDelay(delay);
    }

    public void Hide(float delay = 0)
    {
        rectTransform.DOAnchorPosX(rectTransform.rect.width, 0.3f).SetDelay(delay);
    }
}
