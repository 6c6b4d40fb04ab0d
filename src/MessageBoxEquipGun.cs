/*
 * Lets the player pick the equip slot for a gun. SetText starts loading preview images of the guns
 * in Profile's two slots, and each load runs from LoadEnd through StartInstantiateTexture to
 * InstantiateEnd, which shows the texture. Gun1Click or Gun2Click writes weaponName into the
 * chosen slot and then calls MessageBox.OKClick, whose equip handling calls HideWeapons to tear
 * down the previews.
 */
using UnityEngine;

public class MessageBoxEquipGun : MonoBehaviour 
{
    /// <summary>
    /// Set by MessageBox before SetText, from the upgrade screen or the arsenal screen depending on
    /// the tag.
    /// </summary>
    public string weaponName = string.Empty;

    public UILabel titleLabel;
    public UILabel contentLabel;
    public GameObject addSpriteObj1;
    public GameObject addSpriteObj2;
    public UITexture gun1Texture;
    public UITexture gun2Texture;

    /// <summary>
    /// Loaders kept from the last SetText so HideWeapons can dispose of their previews.
    /// </summary>
    private MenuWeaponLoader loader1;
    private MenuWeaponLoader loader2;

    public void SetText(string title, string content)
    {
        this.titleLabel.text = title;
        this.contentLabel.text = content;

        gun1Texture.gameObject.SetActive(false);
        gun2Texture.gameObject.SetActive(false);

        bool has1 = false;
        bool has2 = false;

        // An empty slot name, or a loader that still needs a download, leaves has1 false, and the
        // add sprite shows in place of the gun.
        if (Profile.Gun1Name.Length > 0)
        {
            loader1 = MenuWeaponLoader.GetLoader(Profile.Gun1Name);
            if (!loader1.shouldDownload)
            {
                has1 = true;
                loader1.loadFailedDelegate = LoadFailed1;
                loader1.loadEndDelegate = LoadEnd1;
                loader1.instantiateEndDelegate = InstantiateEnd1;
                loader1.Load();
            }
        }

        if (Profile.Gun2Name.Length > 0)
        {
            loader2 = MenuWeaponLoader.GetLoader(Profile.Gun2Name);
            if (!loader2.shouldDownload)
            {
                has2 = true;
                loader2.loadFailedDelegate = LoadFailed2;
                loader2.loadEndDelegate = LoadEnd2;
                loader2.instantiateEndDelegate = InstantiateEnd2;
                loader2.Load();
            }
        }

        if (has1)
        {
            addSpriteObj1.SetActive(false);
        }
        else
        {
            addSpriteObj1.SetActive(true);
        }

        if (has2)
        {
            addSpriteObj2.SetActive(false);
        }
        else
        {
            addSpriteObj2.SetActive(true);
        }
    }

    public void HideWeapons()
    {
        if(loader1 != null)
        {
            // A loader whose weapon still sits in an equip slot only has its instance destroyed;
            // any other is destroyed with ReleaseAndDestroyWeapon and its texture is hidden.
            if (loader1.weaponName.Equals(Profile.Gun1Name) || loader1.weaponName.Equals(Profile.Gun2Name) || loader1.Equals(weaponName))
            {
                loader1.DestroyWeapon();
            }
            else
            {
                gun1Texture.gameObject.SetActive(false);
                loader1.ReleaseAndDestroyWeapon();
            }
        }
        if(loader2 != null)
        {
            if (loader2.weaponName.Equals(Profile.Gun1Name) || loader2.weaponName.Equals(Profile.Gun2Name) || loader2.Equals(weaponName))
            {
                loader2.DestroyWeapon();
            }
            else
            {
                gun2Texture.gameObject.SetActive(false);
                loader2.ReleaseAndDestroyWeapon();
            }
        }
    }
    public void Gun1Click()
    {
        // Swaps slots so the chosen gun does not end up in both: with slot 1 A, slot 2 B and
        // weaponName B, the result is slot 1 B and slot 2 A.
        if (Profile.Gun2Name.Equals(weaponName))
        {
            Profile.Gun2Name = Profile.Gun1Name;
        }

        Profile.Gun1Name = weaponName;
        Profile.UpdateEqiupment();
        // Profile is saved before OKClick, so MessageBox's equip handling already sees the new
        // slots.
        MessageBox.INSTANCE.OKClick();
        AudioManager.INSTANCE.Play("UI/button2");
        AudioManager.INSTANCE.Play("UI/equip");
    }

    public void Gun2Click()
    {
        if (Profile.Gun1Name.Equals(weaponName))
        {
            Profile.Gun1Name = Profile.Gun2Name;
        }

        Profile.Gun2Name = weaponName;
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

    /// <summary>
    /// On a failed load the error is logged and the loader released; the gun texture stays hidden,
    /// and so does the add sprite, because has1 was already set.
    /// </summary>
    private void LoadFailed1(MenuWeaponLoader loader)
    {
        Debug.Log(loader.failedError);
        loader.ReleaseAndDestroyWeapon();
    }

    private void LoadEnd1(MenuWeaponLoader loader)
    {
        loader.StartInstantiateTexture();
    }

    private void InstantiateEnd1(MenuWeaponLoader loader)
    {
        gun1Texture.gameObject.SetActive(true);
        gun1Texture.mainTexture = loader.uit;
        gun1Texture.MakePixelPerfect();
    }

    private void LoadFailed2(MenuWeaponLoader loader)
    {
        Debug.Log(loader.failedError);
        loader.ReleaseAndDestroyWeapon();
    }

    private void LoadEnd2(MenuWeaponLoader loader)
    {
        loader.StartInstantiateTexture();
    }

    private void InstantiateEnd2(MenuWeaponLoader loader)
    {
        gun2Texture.gameObject.SetActive(true);
        gun2Texture.mainTexture = loader.uit;
        gun2Texture.MakePixelPerfect();
    }
}
