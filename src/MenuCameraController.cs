/*
 * Switches between the scene camera and gun cameras by toggling their GameObjects, and each frame
 * keeps the first gun camera's particle object and the scene object active only while their
 * cameras are.
 */
using UnityEngine;

public class MenuCameraController : MonoBehaviour {
    public GameObject sceneCamera;
    public GameObject gunCamera1;
    public GameObject gunCamera2;
    public GameObject gunCamera3;
    public GameObject gunCamera4;
    public GameObject gunCamera5;

    public CameraShakeEffect cam2Shake;

    public TweenPosition cam1Tweener;
    public GameObject cam1Particle;

    public GameObject sceneObj;

    void Update()
    {
        // Because this mirroring runs in Update, callers only toggle cameras, and the dependent
        // objects follow within a frame.
        cam1Particle.SetActive(gunCamera1.activeSelf);

        sceneObj.SetActive(sceneCamera.activeSelf);
    }

    public void ShowCameraGun1()
    {
        sceneCamera.SetActive(false);
        gunCamera1.SetActive(true);
        gunCamera2.SetActive(false);
        gunCamera3.SetActive(false);
        cam1Tweener.ResetFactor();
        cam1Tweener.ResetStart();
        // Rewinds the tween to its start and leaves it disabled, so this call does not play it.
        cam1Tweener.enabled = false;
    }

    public void ShowCameraGun2()
    {
        sceneCamera.SetActive(false);
        gunCamera1.SetActive(false);
        gunCamera2.SetActive(true);
        gunCamera3.SetActive(false);
    }

    public void ShowCameraGun3()
    {
        // Unlike the other switches, this toggles gun camera 3 alone and leaves the other cameras
        // unchanged.
        gunCamera3.SetActive(true);
    }

    public void HideCameraGun3()
    {
        gunCamera3.SetActive(false);
    }

    public void ShowCameraScene()
    {
        sceneCamera.SetActive(true);
        gunCamera1.SetActive(false);
        gunCamera2.SetActive(false);
        gunCamera3.SetActive(false);
    }
    public void HideAllCamera()
    {
        sceneCamera.SetActive(false);
        gunCamera1.SetActive(false);
        gunCamera2.SetActive(false);
        gunCamera3.SetActive(false);
    }
}
