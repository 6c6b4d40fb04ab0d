/*
 * Loads the game's online notice and config data when the first instance wakes, and keeps that
 * instance across scenes. Awake loads cached data, estimates the launch time from the local clock
 * and requests server time and channel config. Whether the time request succeeds or fails, it
 * starts the contact, notice, month-card and discount loads. A shared counter tracks the contact,
 * notice and discount text requests and triggers a notice menu refresh when it returns to zero.
 * After notices arrive, every notice image is fetched, and a second counter marks the notices
 * loaded once each image request has finished or failed.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class NoticeController : MonoBehaviour
{
    public static NoticeController INSTANCE = null;
    private static int _semophore;
    /// <summary>
    /// Number of text requests still in flight. The getter sets isChanged, and ++ and -- read
    /// through it first, so isChanged is already true when the setter checks it.
    /// </summary>
    public static int semophore
    {
        get
        {
            isChanged = true;
            return _semophore;
        }
        set
        {
            _semophore = value;
            // At zero, web text counts as loaded and the notice menu is refreshed only if it
            // exists and is active.
            if (_semophore == 0 && isChanged)
            {
                isWebTextLoaded = true;
                if (Menu.INSTANCE != null && Menu.INSTANCE.mMenuNotice != null && Menu.INSTANCE.mMenuNotice.gameObject.activeSelf)
                    Menu.INSTANCE.mMenuNotice.Refresh();
            }
        }
    }
    public const int TimeZone = 8;
    public static bool isWebTextLoaded;
    public static bool isChanged;
    private int imageSemophore;
    public bool isDataFromCache;

    /// <summary>
    /// Only the first instance runs the loads and survives scene changes; later copies destroy
    /// themselves.
    /// </summary>
    private void Awake()
    {
        if (INSTANCE == null)
        {
            INSTANCE = this;
            PackageDatas.LoadDatas();
            ContactData.LoadContactData();
            Profile.LoadNoticeData();
            ProvinceDatas.Load();
            // Launch time from the local clock, with the time since startup cut to whole seconds:
            // 12.7 seconds since startup subtracts 12. TimeRequestEnd replaces this with server
            // time when it can.
            NoticeDatas.ApplicationLaunchTime = DateTime.Now - TimeSpan.FromSeconds((long)Time.realtimeSinceStartup);
            ChinaConfigure.CheckLoad();
            GetTime();
            LoadFourNetData();
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
    }
    private void TimeCheck()
    {
    }

    public void GetTime()
    {
        // isOnload stops a second time request, and the loads it starts, while a load cycle is
        // running; the notice failure path and image completion clear it.
        if (!NoticeDatas.isOnload)
        {
            NoticeDatas.isOnload = true;
            GameObject textRequest = WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "q?k=time", TimeRequestEnd,TimeRequestFailed);
            // Request objects survive scene loads so their callbacks still run; each callback
            // destroys its request object.
            DontDestroyOnLoad(textRequest);
        }
    }

    private void TimeRequestEnd(WebTextRequest request)
    {
        // Server time in milliseconds minus the milliseconds since startup gives the launch time.
        // Example: 1000000000 - 2500 = 999997500. A reply that is not a number keeps the local one.
        long serverTime;
        if (long.TryParse(request.text, out serverTime))
            NoticeDatas.ApplicationLaunchTime = NoticeDatas.GetApplicationDate(serverTime - (long)(Time.realtimeSinceStartup * 1000));
        LoadContactData();
        LoadNotices();
        MonthCardController.INSTANCE.LoadData();
        LoadDiscount();
        if (request != null && request.gameObject != null)
            Destroy(request.gameObject);
    }

    private void TimeRequestFailed(WebTextRequest request)
    {
        LoadContactData();
        LoadNotices();
        MonthCardController.INSTANCE.LoadData();
        LoadDiscount();
        if (request != null && request.gameObject != null)
            Destroy(request.gameObject);
    }
    public void LoadFourNetData()
    {
        GameObject textRequest = WebTextRequest.Request(WebURLUtil.COMMON_SERVER + "q?k=lvldbmsg&para=channel_config", LoadFourNetEnd, LoadFourNetFailed);
        DontDestroyOnLoad(textRequest);
    }
    private void LoadFourNetEnd(WebTextRequest request)
    {
        string str = request.text.Trim();
        if (ProvinceDatas.MapJson(ref ProvinceDatas.list, str))
            ProvinceDatas.Save();
        if (request != null && request.gameObject != null)
            Destroy(request.gameObject);
    }

    private void LoadFourNetFailed(WebTextRequest request)
    {
        if (request != null && request.gameObject != null)
            Destroy(request.gameObject);
    }

    public void LoadContactData()
    {
        semophore++;
        GameObject textRequest = WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "q?k=lvldbmsg&para=help_str", LoadContactEnd, LoadContactFailed);
        DontDestroyOnLoad(textRequest);
    }

    private void LoadContactEnd(WebTextRequest request)
    {
        try
        {
            string str = request.text;
            str = str.Trim();
            // An empty reply maps to null; it is neither kept nor saved, so the cached contact data
            // stays.
            NoticeDatas.contactData = JsonMapper.ToObject<ContactData>(str) ?? NoticeDatas.contactData;
            if(!str.Equals(string.Empty))
                ContactData.SaveContactData();
        }
        catch (Exception e)
        {
            Debug.Log(e.StackTrace);
        }
        // Comes after the try/catch, so a reply that throws while being mapped still lowers the
        // count.
        semophore--;
        if (request != null && request.gameObject != null)
            Destroy(request.gameObject);
    }

    private void LoadContactFailed(WebTextRequest request)
    {
        semophore--;
        if (request != null && request.gameObject != null)
            Destroy(request.gameObject);
    }
    public void LoadNotices()
    {
        semophore++;
        GameObject textRequest = WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "q?k=lvldbmsg&para=activity_str", LoadNoticeEnd, LoadNoticeFailed);
        DontDestroyOnLoad(textRequest);
    }
    public void LoadNoticeEnd(WebTextRequest request)
    {
        isDataFromCache = false;
        NoticeDatas.HaveNewNotice = false;
        // IDs held before the new reply is mapped, used to detect notices that were not there
        // before.
        List<int> tmp = new List<int>();
        foreach (NoticeData data in NoticeDatas.dataList)
            tmp.Add(data.id);

        string j = request.text.Trim();
        NoticeDatas.MapJson(j);
        // Any mapped ID missing from the old set flags a new notice. Example: old {1, 2}, new {2,
        // 3} gives true because of 3.
        foreach (NoticeData data in NoticeDatas.dataList)
        {
            if (!tmp.Contains(data.id))
            {
                NoticeDatas.HaveNewNotice = true;
                break;
            }
        }
        NoticeProgressDatas.INSTANCE.OnWebNoticeGot();
        ProcessAfterNoticeLoaded();
        // The raw reply is stored in the profile only after it has been mapped and its images
        // requested.
        Profile.SetNoticeData(j);
        semophore--;
        if (request != null && request.gameObject != null)
            Destroy(request.gameObject);
    }

    private void LoadNoticeFailed(WebTextRequest request)
    {
        NoticeDatas.isOnload = false;
        NoticeProgressDatas.INSTANCE.OnWebNoticeGot();
        // On failure the notice data loaded from the profile in Awake stays in use; isOnload is
        // cleared so a later GetTime can try again.
        isDataFromCache = true;
        ProcessAfterNoticeLoaded();
        semophore--;
        if (request != null && request.gameObject != null)
            Destroy(request.gameObject);
    }

    private void LoadDiscount()
    {
        semophore++;
        GameObject textRequest = WebTextRequest.Request(WebURLUtil.MAIN_SERVER + "q?k=lvldbmsg&para=shop_discount", LoadDiscountEnd, LoadDiscountFailed);
        DontDestroyOnLoad(textRequest);
    }
    private void LoadDiscountEnd(WebTextRequest request)
    {
        // The count drops before the reply is mapped into the shop's discount data.
        semophore--;
        MenuShop.discountData = DiscountData.MapJson(request.text);
        if (request != null && request.gameObject != null)
            Destroy(request.gameObject);
    }
    private void LoadDiscountFailed(WebTextRequest request)
    {
        semophore--;
        if (request != null && request.gameObject != null)
            Destroy(request.gameObject);
    }
    private void ProcessAfterNoticeLoaded()
    {
        imageSemophore = 0;
        // All images are counted before any request starts, so the counter holds the full total
        // and a finishing request cannot bring it to zero early. Notices that share an image are
        // counted and requested once each.
        foreach (NoticeData data in NoticeDatas.dataList)
        {
            if (data.noticeImage != null && !data.noticeImage.Trim().Equals(string.Empty))
            {
                imageSemophore++;
            }
        }
        if (imageSemophore > 0)
        {
            foreach (NoticeData data in NoticeDatas.dataList)
            {
                if (data.noticeImage != null && !data.noticeImage.Trim().Equals(string.Empty))
                {
                    GameObject imgRequest = WebImgRequest.Request(data.noticeImage, LoadImageEnd, LoadImageFailed);
                    DontDestroyOnLoad(imgRequest);
                }
            }
        }
        else
        {
            // With no images, notices are marked loaded right away.
            NoticeDatas.isOnload = false;
            NoticeDatas.isLoaded = true;
        }
    }

    private void LoadImageEnd(WebImgRequest request)
    {
        NoticeDatas.SetTexture(request.imgName, request.texture);
        HandleSemophore();
        if (request != null && request.gameObject != null)
            Destroy(request.gameObject);
    }

    private void LoadImageFailed(WebImgRequest request)
    {
        HandleSemophore();
        if (request != null && request.gameObject != null)
            Destroy(request.gameObject);
    }

    /// <summary>
    /// Called once per image request, success or failure. Example: 3 images count 3 to 2 to 1 to 0,
    /// and only the last marks the notices loaded.
    /// </summary>
    private void HandleSemophore()
    {
        imageSemophore--;
        if (imageSemophore <= 0)
        {
            NoticeDatas.isOnload = false;
            NoticeDatas.isLoaded = true;
        }
    }
}
