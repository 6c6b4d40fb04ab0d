/*
 * Lets the player pick the slot for an item. SetText checks Profile's two item slots, empties and
 * saves any slot whose item count has dropped to zero, and then shows either the item's sprite or
 * the add sprite. Item1Click or Item2Click puts itemName into that slot, saves, and closes through
 * MessageBox.OKClick.
 */
using UnityEngine;

public class MessageBoxEquipItem : MonoBehaviour 
{
    public string itemName = string.Empty;

    public UILabel titleLabel;
    public UILabel contentLabel;
    public GameObject addSpriteObj1;
    public GameObject addSpriteObj2;
    public UISprite item1Sprite;
    public UISprite item2Sprite;

    public void SetText(string title, string content)
    {
        this.titleLabel.text = title;
        this.contentLabel.text = content;

        bool has1 = false;
        // A slot whose item is used up is emptied and saved here, so it shows as empty instead of
        // pointing at a zero stock.
        if (!Profile.Item1Name.Equals(string.Empty))
        {
            ProfileItemData itemData = ProfileItemConfigs.GetItemData(Profile.Item1Name);
            if (itemData.count <= 0)
            {
                // 没有此道具
                Profile.Item1Name = string.Empty;
                Profile.UpdateEqiupment();
            }
            else
            {
                has1 = true;
            }
        }

        bool has2 = false;
        if (!Profile.Item2Name.Equals(string.Empty))
        {
            ProfileItemData itemData = ProfileItemConfigs.GetItemData(Profile.Item2Name);
            if (itemData.count <= 0)
            {
                // 没有此道具
                Profile.Item2Name = string.Empty;
                Profile.UpdateEqiupment();
            }
            else
            {
                has2 = true;
            }
        }

        if (has1)
        {
            addSpriteObj1.SetActive(false);
            item1Sprite.gameObject.SetActive(true);
            // Sprite names are the item name with a gamemenu_ prefix, so the atlas needs a sprite
            // named that way for each equippable item.
            item1Sprite.spriteName = "gamemenu_" + Profile.Item1Name;
            item1Sprite.MakePixelPerfect();
        }
        else
        {
            addSpriteObj1.SetActive(true);
            item1Sprite.gameObject.SetActive(false);
        }

        if (has2)
        {
            addSpriteObj2.SetActive(false);
            item2Sprite.gameObject.SetActive(true);
            item2Sprite.spriteName = "gamemenu_" + Profile.Item2Name;
            item2Sprite.MakePixelPerfect();
        }
        else
        {
            addSpriteObj2.SetActive(true);
            item2Sprite.gameObject.SetActive(false);
        }
    }

    public void Item1Click()
    {
        // The other slot is left untouched, so the same item can sit in both slots.
        Profile.Item1Name = itemName;
        Profile.UpdateEqiupment();
        MessageBox.INSTANCE.OKClick();
        AudioManager.INSTANCE.Play("UI/button2");
        AudioManager.INSTANCE.Play("UI/equip");
    }

    public void Item2Click()
    {
        Profile.Item2Name = itemName;
        Profile.UpdateEqiupment();
        MessageBox.INSTANCE.OKClick();
        AudioManager.INSTANCE.Play("UI/button2");
        AudioManager.INSTANCE.Play("UI/equip");
    }

    public void CancelClick()
    {
        MessageBox.INSTANCE.CancelClick();
        AudioManager.INSTANCE.Play("UI/button1");
    }

}
