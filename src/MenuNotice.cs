/*
 * Builds and runs a notice menu. Show fades and scales the panel in. Refresh then makes one list
 * entry for each NoticeData from NoticeDatas, rebuilds the game-status rows and the complaint
 * contact text, and selects the entry of type chooseShow. OnContentSelect hides every detail panel
 * and shows the one that matches the notice type, filling in image and text through
 * ImageTextSetter. Both lists own their cloned GameObjects and destroy them before each rebuild.
 * Hide fades the panel out, and HideEnd deactivates it when the tween calls back.
 */
using UnityEngine;
using System.Collections.Generic;


public class MenuNotice : MenuAbs {
	/// <summary>
	/// 常量
	/// </summary>
	public const int MTag = 1122;

	/// <summary>
	/// 页面中一部分 GUI
	/// </summary>
	public MenuLoadingCirlce loadingCircle;
	/// <summary>
	/// Template entry: each notice gets a clone under the template's parent, and the grid lays the
	/// clones out.
	/// </summary>
	public NoticeUIItem noticeUISample;
	
	public UIGrid grid;
	
	/// <summary>
	/// Template row for the status list; each clone needs a child named "label" that carries a
	/// UILabel.
	/// </summary>
	public GameObject gameStatusSample;
	public UIGrid gameStatusGrid;
	
	public GameObject Content_TextImage;
	public GameObject Content_TextImage_ImgOnly;
	public GameObject Content_TextImage_ImgText;
	public GameObject Content_TextImage_TextOnly;
	public GameObject Content_CowardTalk;
	public GameObject Content_GameStatus;
	public GameObject Content_Complain;
	public GameObject Content_Help;
	public UILabel Content_Compain_Tels;
	public UIPanel panel;
	public TweenUIPanels panelTweener;
	public TweenScale scaleTweener;
	
	/// <summary>
	/// 实例化 NoticeItem
	/// </summary>
	public List<NoticeUIItem> items = new List<NoticeUIItem>();
	
	// 游戏状态显示的对象列表
	public List<GameObject> gameStatusList = new List<GameObject>();
	
	/// <summary>
	/// Static, so the value is shared by every instance and kept across shows; LoadNotice selects
	/// the first entry of this type.
	/// </summary>
	public static NoticeType chooseShow;//默认选中的公告类型

	private float lastCheckTime;

	/// <summary>
	/// 获取 TAG
	/// </summary>
	/// <value>The T.</value>
	public override int TAG {
		get{
			return MTag;
		}
	}

	private void Awake(){
	}

	/// <summary>
	/// 刷新数据, 供外部页面调用
	/// </summary>
	public void Refresh(){//页面刷新方法
		//移除页面上对应的 NoticeUIItem
		int count = items.Count;
		for(int i=count-1;i>=0;i--){
			// Destroy takes effect at the end of the frame, so the list itself is emptied with
			// Clear right after.
			Destroy(items[i].gameObject);
		}
		items.Clear();
		// Entries are rebuilt first, then the status rows and the complaint text; the loading
		// circle stays visible until NoticeController.isWebTextLoaded is true.
		LoadNotice();
		UpdateGameStatusText();
		Content_Compain_Tels.text = GetComplainString();
		if( NoticeController.isWebTextLoaded == true )
		{
			loadingCircle.gameObject.SetActive(false);
		}
		else
		{
			loadingCircle.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// 重置数据, 供外部页面调用
	/// </summary>
	public void Reset(){
	}
	
	/// <summary>
	/// 加载数据
	/// </summary>
	private void LoadNotice(){
		List<NoticeData> list = NoticeDatas.GetDatas();//从 NoticeDatas.GetDatas() 获取公告数据
		//移除页面上对应的 NoticeUIItem
		int count = items.Count;//刷新页面 首先要把之前的数据移除 即这一条执行的操作
		for(int i=count-1;i>=0;i--){
			Destroy(items[i].gameObject);
		}
		items.Clear();
		
		// One entry per NoticeData, in list order; an empty list leaves the grid empty and
		// ChooseItem selects nothing.
		count = list.Count;//按数据重新创建公告条目
		for(int i=0;i<count;i++){
			NewItemObject(list[i]);
		}
		
		// Flags the grid to lay out the new children on its next update, not at once.
		grid.repositionNow = true;
		
		ChooseItem(chooseShow);
	}
	
	/// <summary>
	/// Only the first entry of the matching type is chosen; if no entry matches, OnChoose is not
	/// called and the detail panels stay as they were.
	/// </summary>
	public void ChooseItem(NoticeType type){
		int length = items.Count;
		for(int i=0;i<length;i++){
			if(items[i].GetNoticeType()==type){
				items[i].OnChoose();
				break;
			}
		}
	}
	
	/// <summary>
	/// 创建一个 NoticeUIItem 对象
	/// </summary>
	/// <returns>The item object.</returns>
	/// <param name="data">Data.</param>
	private NoticeUIItem NewItemObject(NoticeData data){
		// The clone copies the template's parent, local position and scale, and SetActive(true)
		// shows it whatever the template's own active state.
		NoticeUIItem ui = Instantiate(noticeUISample) as NoticeUIItem;
		ui.transform.parent = noticeUISample.transform.parent;
		ui.transform.localPosition = noticeUISample.transform.localPosition;
		ui.transform.localScale = noticeUISample.transform.localScale;
		ui.SetData(data);
		ui.gameObject.SetActive(true);
		items.Add(ui);
		return ui;
	}
	
	/// <summary>
	/// 更新游戏状态显示文字
	/// </summary>
	private void UpdateGameStatusText(){
		// Rows are rebuilt from scratch. Game name and version always appear. A contact row is
		// added only when its field is non-null and not blank after trimming, and the group and
		// WeChat rows also need ChinaConfigure.HaveQQ or HaveWeiXin. Example: QQ set, Tel all
		// spaces and Mail null give three rows: name, version and QQ.
		int length = gameStatusList.Count;
		for(int i=length-1;i>=0;i--){
			Destroy(gameStatusList[i]);
			gameStatusList.RemoveAt(i);
		}
		gameStatusList.Clear();
		
		UILabel gameNameLabel = NewStatusObject();
		gameNameLabel.text = "游戏名称:" + ChinaConfigure.GameName;
		UILabel versionLabel = NewStatusObject();
		versionLabel.text = "版本号:" + ChinaConfigure.VersionName;
		if(NoticeDatas.contactData != null){
			if(NoticeDatas.contactData.QQ!=null && !NoticeDatas.contactData.QQ.Trim().Equals(string.Empty)){
				UILabel label1 = NewStatusObject();
				label1.text = "客服QQ:" + NoticeDatas.contactData.QQ;
			}
			if(NoticeDatas.contactData.Tel!=null && !NoticeDatas.contactData.Tel.Trim().Equals(string.Empty)){
				UILabel label2 = NewStatusObject();
				label2.text = "电话:" + NoticeDatas.contactData.Tel;
			}
			if(NoticeDatas.contactData.Mail!=null && !NoticeDatas.contactData.Mail.Trim().Equals(string.Empty)){
				UILabel label3 = NewStatusObject();
				label3.text = "邮箱:" + NoticeDatas.contactData.Mail;
			}
			if(ChinaConfigure.HaveQQ){
				if(NoticeDatas.contactData.QQs!=null && !NoticeDatas.contactData.QQs.Trim().Equals(string.Empty)){
					UILabel label4 = NewStatusObject();
					label4.text = "官方Q群:" + NoticeDatas.contactData.QQs;
				}
			}
			if(ChinaConfigure.HaveWeiXin){
				if(NoticeDatas.contactData.WeiXinPublic!=null && !NoticeDatas.contactData.WeiXinPublic.Trim().Equals(string.Empty)){
					UILabel label5 = NewStatusObject();
					label5.text = "微信公众号:" + NoticeDatas.contactData.WeiXinPublic;
				}
			}
		}
		
		// Set once all rows exist, so the grid places them together.
		gameStatusGrid.repositionNow = true;
	}
	
	/// <summary>
	/// Unlike the status rows, every field is written even when empty, and both the group line and
	/// the WeChat line depend only on ChinaConfigure.HaveQQ.
	/// </summary>
	public string GetComplainString(){
		string text = string.Empty;
		// contactData is never null here: the cache gives an empty one, and an empty reply keeps it.
		text += "客服QQ: " + NoticeDatas.contactData.QQ + "(优先处理)\n";
		text += "客服电话: " + NoticeDatas.contactData.Tel + "\n";
		text += "客服邮箱: " + NoticeDatas.contactData.Mail + "\n";
		if(ChinaConfigure.HaveQQ){
			text += "官方Q群: " + NoticeDatas.contactData.QQs + "\n";
			text += "微信公众号: " + NoticeDatas.contactData.WeiXinPublic + "\n";
		}
		return text;
	}
	
	private UILabel NewStatusObject(){
		GameObject obj = Instantiate(gameStatusSample) as GameObject;
		obj.transform.parent = gameStatusSample.transform.parent;
		obj.transform.localScale = gameStatusSample.transform.localScale;
		obj.transform.localPosition = gameStatusSample.transform.localPosition;
		obj.SetActive(true);
		UILabel label = obj.transform.Find("label").GetComponent<UILabel>();
		gameStatusList.Add(obj);
		return label;
	}
	
	/// <summary>
	/// Hides only the top-level detail panels; HideAllImageTextContent resets the three image/text
	/// variants.
	/// </summary>
	private void HideAllContent(){
		Content_TextImage.SetActive(false);
		Content_CowardTalk.SetActive(false);
		Content_GameStatus.SetActive(false);
		Content_Complain.SetActive(false);
		Content_Help.SetActive(false);
	}
	
	private void HideAllImageTextContent(){
		Content_TextImage_ImgText.SetActive(false);
		Content_TextImage_ImgOnly.SetActive(false);
		Content_TextImage_TextOnly.SetActive(false);
	}
	
	/// <summary>
	/// Clears every entry's highlight and every detail panel first, so only the panel for data's
	/// type stays active. The four image/text types share Content_TextImage and pick a variant by
	/// which fields are non-blank: both picks ImgText, image alone picks ImgOnly, text alone picks
	/// TextOnly, and neither leaves the container shown with no variant.
	/// </summary>
	public void OnContentSelect(NoticeData data){
		foreach(NoticeUIItem item in items){
			item.HideSelect();
		}
		
		HideAllContent();//首先要隐藏所有的公告细节
		HideAllImageTextContent();
		switch(data.GetNoticeType()){
		case NoticeType.BASE: //刷新基础公告图文
		case NoticeType.FESTIVAL://节日公告图文
		case NoticeType.RECHARGE://充值公告图文
		case NoticeType.CONSUME://消费公告图文
			Content_TextImage.SetActive(true);
			bool haveText = !data.noticeContent.Trim().Equals(string.Empty);
			bool haveImg = !data.noticeImage.Trim().Equals(string.Empty);
			if(haveImg && haveText){
				Content_TextImage_ImgText.SetActive(true);
				ImageTextSetter setter = Content_TextImage_ImgText.GetComponent<ImageTextSetter>();
				setter.SetText(data.noticeContent);
				// NoticeDatas.GetTexture looks the texture up by image name; a null result clears
				// the widget's texture rather than keeping the old one.
				setter.SetTexture(NoticeDatas.GetTexture(data.noticeImage));
			}else if(haveImg){
				Content_TextImage_ImgOnly.SetActive(true);
				ImageTextSetter setter = Content_TextImage_ImgOnly.GetComponent<ImageTextSetter>();
				setter.SetTexture(NoticeDatas.GetTexture(data.noticeImage));
			}else if(haveText){
				Content_TextImage_TextOnly.SetActive(true);
				ImageTextSetter setter = Content_TextImage_TextOnly.GetComponent<ImageTextSetter>();
				setter.SetText(data.noticeContent);
			}
			break;
		case NoticeType.COMPLAIN://投诉建议
			Content_Complain.SetActive(true);
			break;
		case NoticeType.COWARD_TALK://新手帮助
			Content_CowardTalk.SetActive(true);
			break;
		case NoticeType.GAME_STATUS://游戏状态
			Content_GameStatus.SetActive(true);
			break;
		case NoticeType.HELP://常见问题
			Content_Help.SetActive(true);
			break;
		}
	}
	
	/// <summary>
	/// 当页面显示时
	/// </summary>
	public override void Show(){
		base.Show();
		
		Reset();
		
		Menu.SetTouchable(false);//当页面显示时 触摸被关闭
		
		gameObject.SetActive(true);
		//页面显示时
		panelTweener.from = 0f;
		panelTweener.to = 1f;
		panelTweener.ResetStart();
		panelTweener.ResetFactor();
		panelTweener.duration = 0.2f;
		panelTweener.callWhenFinished = "ShowEnd";
		panelTweener.eventReceiver = gameObject;
		panelTweener.Play(true);
		
		scaleTweener.ResetStart();
		scaleTweener.ResetFactor();
		scaleTweener.dampShakTimes = 1.5f;
		scaleTweener.Play(true);
		
		// Runs after the tweens start, so the content is rebuilt while the panel fades in.
		Refresh();
	}
	
	/// <summary>
	/// 当页面隐藏时
	/// </summary>
	public override void Hide(){
		// The fade starts from the current alpha, so hiding during a fade-in goes on smoothly
		// instead of jumping to full opacity; HideEnd runs after 0.15 s.
		panelTweener.from = panel.alpha;
		panelTweener.to = 0;
		panelTweener.ResetStart();
		panelTweener.ResetFactor();
		panelTweener.duration = 0.15f;
		panelTweener.callWhenFinished = "HideEnd";
		panelTweener.eventReceiver = gameObject;
		panelTweener.Play(true);
		
		// Called at once, not when the fade ends, so the menu tag is reverted while the panel is
		// still fading.
		Menu.INSTANCE.ReverseTag();
	}
	
	/// <summary>
	/// 按下关闭时
	/// </summary>
	public void CloseClick(){
		Hide();
		AudioManager.INSTANCE.Play("UI/button2");
	}

	/// <summary>
	/// 回退点击
	/// </summary>
	public override void BackClick(){
		CloseClick();
	}
	
	/// <summary>
	/// show 结束时回调
	/// </summary>
	public void ShowEnd(){
		// The inherited showEndDelegate runs only when the fade-in tween finishes.
		if(showEndDelegate!=null){
			showEndDelegate(this);
		}
	}
	
	/// <summary>
	/// hide 结束回调
	/// </summary>
	public void HideEnd(){
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {

		// Escape needs touch enabled, no tutorial running and this menu being current; an open
		// MessageBox gets the back press first.
		if(Input.GetKeyDown(KeyCode.Escape) && Menu.isTouchable && !Constants.isTutorial && Menu.INSTANCE.currentMenuTag==MTag){
			if(MessageBox.INSTANCE.rootObj.activeSelf){
				MessageBox.INSTANCE.BackClick();
			}else{
				BackClick();
			}
		}
		
		// Clears the new-notice flag on every frame the page is active, since Update runs only on
		// active objects.
		if(NoticeDatas.HaveNewNotice){
			NoticeDatas.HaveNewNotice = false;
		}
	}
}
