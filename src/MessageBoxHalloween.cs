/*
 * Promotes a single gun: canShow allows the panel at most once every 300 seconds of real time and
 * only while that gun is not owned, and OK closes the dialog and opens the arsenal on that gun.
 */
using UnityEngine;

public class MessageBoxHalloween : MonoBehaviour
{
    const float showInterval = 300f;
    /// <summary>
    /// Starting at -300 lets the first check pass at once; each read of canShow that returns true
    /// also restarts the 300-second wait.
    /// </summary>
    static float lastShowTime = -300f;
    public static bool canShow
    {
        get
        {
            if (Time.realtimeSinceStartup - lastShowTime >= showInterval && !ProfileGunData.GetGunData("Ghost").isOwned)
            {
                lastShowTime = Time.realtimeSinceStartup;
                return true;
            }
            return false;
        }
    }

    public void CloseClick()
    {
        MessageBox.INSTANCE.CancelClick();
        AudioManager.INSTANCE.Play("UI/button1");
    }

    public void OKClick()
    {
        MessageBox.INSTANCE.OKClick();
        AudioManager.INSTANCE.Play("UI/button1");

        Menu.INSTANCE.mArsenalWeapon.SetWeaponArray(ProfileGunConfigs.ARifleArray);
        Menu.INSTANCE.mBottomBar.bWeaponTypeBar.SetCheck(1);
        Menu.INSTANCE.mArsenalWeapon.Show("Ghost");
        Menu.INSTANCE.mBottomBar.bArsenalWeapon.SetWeapons(ProfileGunConfigs.ARifleArray, 2);
        Menu.INSTANCE.mBottomBar.Show();
        Menu.INSTANCE.mBottomBar.bWeaponTypeBar.Show();
        Menu.INSTANCE.mMission.Hide();
        Menu.INSTANCE.mBg.Show();
        Menu.INSTANCE.mBottomBar.bArsenalWeapon.Show();

    }
}
