/*
 * Login screen that registers itself as the static instance and tints its two buttons. Awake
 * caches each button's background sprite and label. LockButtons tints all four grey from ColorSet,
 * and UnlockButtons sets them back to white. The code shown changes only colours.
 */
using UnityEngine;

public class UIScreenLogin : UIScreen
{
    public static UIScreenLogin Instance;

    private void Awake()
    {
        // The instance that runs Awake last replaces any earlier one.
        Instance = this;
        __btnFacebookSprite = transform.Find("Button - Facebook/Background").GetComponent<UISprite>();
        __btnPlaySprite = transform.Find("Button - Offline/Background").GetComponent<UISprite>();
        __btnFacebookLabel = transform.Find("Button - Facebook/Label").GetComponent<UILabel>();
        __btnPlayLabel = transform.Find("Button - Offline/Label").GetComponent<UILabel>();
    }

    protected UISprite __btnFacebookSprite;
    protected UISprite __btnPlaySprite;

    protected UILabel __btnFacebookLabel;
    protected UILabel __btnPlayLabel;

    public void LockButtons()
    {
        __btnFacebookSprite.color = ColorSet.Instance.YRGrey;
        __btnPlaySprite.color = ColorSet.Instance.YRGrey;

        __btnFacebookLabel.color = ColorSet.Instance.YRGrey;
        __btnPlayLabel.color = ColorSet.Instance.YRGrey;
    }
    public void UnlockButtons()
    {
        __btnFacebookSprite.color = Color.white;
        __btnPlaySprite.color = Color.white;

        __btnFacebookLabel.color = Color.white;
        __btnPlayLabel.color = Color.white;
    }
}
