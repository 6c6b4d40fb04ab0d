/*
 * Base for menus: Show logs and stores the menu's TAG in the shared static CurrentTag, while Hide
 * and BackClick do nothing here.
 */
using System;
using UnityEngine;

public class MenuAbs : MonoBehaviour {
    public Action<MenuAbs> showEndDelegate;
    public Action<MenuAbs> hideEndDelegate;


    public static int CurrentTag;
    public virtual void Show()
    {
        Debug.Log("show Dialog " + TAG);
        CurrentTag = TAG;
    }

    public virtual void Hide()
    {
    }

    public virtual void BackClick()
    {
    }

    public virtual int TAG
    {
        get {
            // Subclasses override this to identify themselves; the base value is -1.
            return -1;
        }
    }
}
