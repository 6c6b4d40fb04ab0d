/*
 * Fades a full-screen overlay in and, once the fade ends, loads the "_gameLoader" scene and stops
 * background audio; Hide has no effect.
 */
using UnityEngine;

public class MenuOverlay : MenuAbs
{
    public TweenUIPanel panelTweener;
    public override void Show()
    {
        base.Show();
        gameObject.SetActive(true);
        
        panelTweener.from = 0;
        panelTweener.to = 1f;
        panelTweener.ResetFactor();
        panelTweener.ResetStart();
        panelTweener.eventReceiver = gameObject;
        // ShowEnd runs only after the fade-in, so the scene change happens once the overlay fully
        // covers the screen.
        panelTweener.callWhenFinished = "ShowEnd";
        panelTweener.Play(true);
    }
    public override void Hide()
    {
    }
    public void ShowEnd()
    {
        Application.LoadLevel("_gameLoader");
        AudioManager.INSTANCE.StopBG();
    }
}
