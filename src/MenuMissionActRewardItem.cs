using UnityEngine;

/// <summary>
/// One reward slot: its label shows the reward's icon character and amount.
/// </summary>
public class MenuMissionActRewardItem : MonoBehaviour
{
    public UILabel label;

    /// <summary>
    /// An empty type hides the slot.
    /// </summary>
    public void SetReward(string type, string info)
    {
        if (string.IsNullOrEmpty(type))
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        label.text = CommonTools.GetFontChar(type) + info;
    }
}
