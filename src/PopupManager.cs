using UnityEngine;

public class PopupManager : MonoBehaviour {
    public GameObject loadingPopup;
    public GameObject cancelPopup;
    public GameObject gemBuyPanel;

    public UILocalize cancelLocal;
    public UILabel cancelLabel;

    public void ShowLoadingPopup(bool isShow)
    {
        loadingPopup.SetActive(isShow);
    }

    /// <summary>
    /// The popup's text is the localized line whose key is the type's name, e.g. "Heart_Full".
    /// </summary>
    public void ShowCancelPopup(bool isShow, PopupType type)
    {
        cancelLocal.key = type.ToString();
        cancelLabel.text = Localization.Get(cancelLocal.key);
        cancelPopup.SetActive(isShow);
    }
}
