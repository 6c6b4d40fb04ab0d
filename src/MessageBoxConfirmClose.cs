/*
 * Confirm panel with a settable button caption: the two-argument SetText uses OK as the caption,
 * OKClick forwards to MessageBox.OKClick, and CloseClick forwards to its CancelClick, each
 * followed by the click sound.
 */
using UnityEngine;

public class MessageBoxConfirmClose : MonoBehaviour 
{

    public UILabel titleLabel;
    public UILabel contentLabel;
    public UILabel buttonLabel;

    public void SetText(string title, string content)
    {
        SetText(title, content, "OK");
    }

    public void SetText(string title, string content, string buttonText)
    {
        this.titleLabel.text = title;
        this.contentLabel.text = content;
        this.buttonLabel.text = buttonText;
    }

    public void OKClick()
    {
        MessageBox.INSTANCE.OKClick();
        AudioManager.INSTANCE.Play("UI/button1");
    }

    public void CloseClick()
    {
        MessageBox.INSTANCE.CancelClick();
        AudioManager.INSTANCE.Play("UI/button1");
    }

}
