/*
 * Keeps a loading overlay up while any number of loads are in progress. AddLoader and RemoveLoader
 * count active loads; the first addition fades the overlay in, and when the count reaches zero it
 * waits half a second, fades out and deactivates. Example: two AddLoader calls give a count of 2
 * and one Show; the first RemoveLoader leaves 1 and the panel up, the second brings it to 0 and
 * hides it.
 */
using UnityEngine;

public class MenuLoadingController : MenuAbs
{
    public TweenUIPanel panelTweener;
    int semaphore = 0;
    public int Semaphore { get { return semaphore; } }
    bool isDisplayed;
    public void AddLoader()
    {
        semaphore++;
        // isDisplayed stops later additions from restarting the fade-in while the overlay is
        // already up.
        if (!isDisplayed)
            Show();
    }
    public void RemoveLoader()
    {
        semaphore--;
        if (semaphore <= 0)
        {
            // The count is clamped so extra removals cannot leave it negative and delay a later
            // hide.
            semaphore = 0;
            Hide();
        }
    }
    public override void Show()
    {
        base.Show();
        isDisplayed = true;
        gameObject.SetActive(true);
        panelTweener.from = panelTweener.alpha;
        panelTweener.to = 1f;
        panelTweener.duration = 0.25f;
        panelTweener.delay = 0f;
        panelTweener.ResetFactor();
        panelTweener.ResetStart();
        // Clears the finish callback, so a Show that interrupts a Hide does not run HideEnd and
        // deactivate the overlay.
        panelTweener.callWhenFinished = string.Empty;
        panelTweener.Play(true);

    }
    public override void Hide()
    {
        isDisplayed = false;
        panelTweener.from = panelTweener.alpha;
        panelTweener.to = 0f;
        panelTweener.duration = 0.25f;
        panelTweener.delay = 0.5f;
        panelTweener.ResetFactor();
        panelTweener.ResetStart();
        panelTweener.eventReceiver = gameObject;
        panelTweener.callWhenFinished = "HideEnd";
        panelTweener.Play(true);
    }
    public void HideEnd()
    {
        gameObject.SetActive(false);
    }

}
