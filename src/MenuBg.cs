/*
 * Fades a panel's alpha in on Show, after activating the object, and out on Hide, starting each
 * tween from the panel's current alpha.
 */
using UnityEngine;

public class MenuBg : MenuAbs {
    public UIPanel panel;
    public TweenUIPanel panelTweener;
    public CameraShakeEffect shakeEffect;
    public override void Show()
    {
        base.Show();
        gameObject.SetActive(true);
        // Starting from the current alpha, not a fixed value, means a fade reversed partway
        // through continues without a jump.
        panelTweener.from = panel.alpha;
        panelTweener.to = 1.0f;
        panelTweener.ResetFactor();
        panelTweener.ResetStart();
        panelTweener.Play(true);
    }
    public override void Hide()
    {
        panelTweener.from = panel.alpha;
        panelTweener.to = 0.0f;
        panelTweener.ResetFactor();
        panelTweener.ResetStart();
        panelTweener.Play(true);
    }
}
