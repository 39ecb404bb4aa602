/*
 * Provides one reusable modal popup. ShowPopup stores the Yes and No callbacks, sets the title and
 * message, and picks one of several size layouts by using popupSize as an index into parallel
 * arrays. It then hides the buttons the popup type does not use and restarts the tween. Each
 * button click first hides the popup and then calls its callback, if there is one. The dimming
 * sprite is hidden while the popup animates in and switched back on by TweenFinished.
 */
using UnityEngine;

public class PopUpMenuScript : Menu
{
    public delegate void PopupDelegate();

    public PopupDelegate YesBtnDelegate, NoBtnDelegate;
    UITweener _popupTweener;

    /// <summary>
    /// The tweener is looked up on first use and then cached. Because of this, ShowPopup works even
    /// though InitializeMenu never fetches it.
    /// </summary>
    public UITweener popupTweener
    {
        get
        {
            if (_popupTweener == null)
            {
                _popupTweener = gameObject.GetComponent<UITweener>();
            }
            return _popupTweener;
        }
    }


    public Vector2 DefaultPosition;
    public bool isPopupShowing;
    public GameObject[] PopupsParents;
    public GameObject[] yesBtn, noBtn, okBtn;
    public UILabel[] yesBtnLable, noBtnLable, okBtnLable;
    public UILabel popupTitle;
    public UILabel[] popupMsg;
    public UISprite lightsOffSprite;
	
    protected override void InitializeMenu()
    {
		NGUITools.SetActive(gameObject, false);
        lightsOffSprite.gameObject.transform.localScale = new Vector3(1536, 2048, 1);
    }

    void NoBtnClicked()
    {
        DataManager.Instance.Play_ButtonClickSound();
        HideMenu();

        if (NoBtnDelegate != null)
        {
           
			// The callback runs after HideMenu, so it may open another popup.
			NoBtnDelegate();
        }
    }
    void YesBtnClicked()
    {
        DataManager.Instance.Play_ButtonClickSound();
        HideMenu();
        if (YesBtnDelegate != null)
        {
			YesBtnDelegate();
        }
    }
    /// <summary>
    /// The Ok button has no callback and only closes the popup.
    /// </summary>
    void OkBtnClicked()
    {
        DataManager.Instance.Play_ButtonClickSound();
        HideMenu();
    }

    public override void HideMenu()
    {
        isPopupShowing = false;
        NGUITools.SetActive(gameObject, false);
    }
	
    public void ShowPopup(string TitleToShow, string MsgTextToShow, PopupDelegate YesDelegate, PopupDelegate NoDelegate, PopUpType type, PopUpSize popupSize = PopUpSize.Normal, string yesBtnText = "Yes", string noBtntext = "No", string okBtntext = "Ok")
    {
        isPopupShowing = true;
        // Only x and y come from DefaultPosition; the current z is kept.
        gameObject.transform.position = new Vector3(DefaultPosition.x, DefaultPosition.y, gameObject.transform.position.z);
        YesBtnDelegate = YesDelegate;
        NoBtnDelegate = NoDelegate;
        popupTitle.text = TitleToShow;
        // popupSize indexes popupMsg, PopupsParents and each button and label array, so every one
        // of those arrays needs an entry for each size value used.
        popupMsg[(int)popupSize].text = MsgTextToShow;

        // Rewinding before Toggle and Play makes the popup animate in from the start even when it
        // was shown before.
        popupTweener.ResetToBeginning();
        popupTweener.Toggle();
        
        popupTweener.Play(true);
        NGUITools.SetActive(gameObject, true);
        // Every layout is switched off first, so only the chosen size's layout ends up visible.
        for (int i = 0; i < PopupsParents.Length; i++)
        {
            PopupsParents[i].SetActiveRecursively(false);
        }
        PopupsParents[(int)popupSize].SetActiveRecursively(true);
        lightsOffSprite.gameObject.SetActiveRecursively(false);
        // Ok popups hide Yes and No; every other type hides Ok.
        if (type == PopUpType.Ok)
        {

            NGUITools.SetActive(yesBtn[(int)popupSize].gameObject, false);
            NGUITools.SetActive(noBtn[(int)popupSize].gameObject, false);
        }
        else
        { 

            NGUITools.SetActive(okBtn[(int)popupSize].gameObject, false);
        }

        // All three labels are set whatever the type, including the labels of buttons that were
        // just hidden.
        yesBtnLable[(int)popupSize].text = yesBtnText;
        noBtnLable[(int)popupSize].text = noBtntext;
        okBtnLable[(int)popupSize].text = okBtntext;

    }

    void TweenFinished()
    {
        lightsOffSprite.gameObject.SetActiveRecursively(true);
    }
}
