/*
 * Two-button confirm panel: SetText fills its labels, and OK and Cancel forward to the shared
 * MessageBox's OKClick or CancelClick, then play the click sound.
 */
using UnityEngine;

public class MessageBoxConfirm : MonoBehaviour 
{
    public UILabel titleLabel;
    public UILabel contentLabel;

    public void SetText(string title, string content)
    {
        this.titleLabel.text = title;
        this.contentLabel.text = content;
    }

    public void OKClick()
    {
        MessageBox.INSTANCE.OKClick();
        AudioManager.INSTANCE.Play("UI/button1");
    }

    public void CancelClick()
    {
        MessageBox.INSTANCE.CancelClick();
        AudioManager.INSTANCE.Play("UI/button1");
    }

}
