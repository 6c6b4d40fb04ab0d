/*
 * One entry in the notice list: SetData stores the notice and shows its title, choosing the entry
 * plays a click, passes the notice to the notice menu and shows its highlight, and HideSelect
 * clears it.
 */
using UnityEngine;

public class NoticeUIItem : MonoBehaviour
{
    public NoticeData data;
    public UISprite select;
    public UILabel title;
    private bool isContactAdded;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void SetData(NoticeData fdata)
    {
        data = fdata;
        title.text = data.noticeTitle;
    }

    public NoticeType GetNoticeType()
    {
        if (data != null)
        {
            // The stored integer type is cast to NoticeType; with no data bound, NULL is returned.
            return (NoticeType)data.type;
        }
        return NoticeType.NULL;
    }
    public void HideSelect()
    {
        select.gameObject.SetActive(false);
    }

    public void OnChoose()
    {
        AudioManager.INSTANCE.Play("UI/button2");
        Menu.INSTANCE.mMenuNotice.OnContentSelect(data);
        select.gameObject.SetActive(true);
    }
}
