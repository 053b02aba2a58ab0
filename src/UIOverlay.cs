/*
 * Singleton exposing inspector references to four overlay screens.
 */
using UnityEngine;

public class UIOverlay : Singleton<UIOverlay>
{
    public UIScreenLoadingIcon m_LoadingIcon;
    public UIScreenInputLock m_InputLock;
    public UIScreenLogin m_LoginScreen;
    public UIScreenPopup m_Popup;
}
