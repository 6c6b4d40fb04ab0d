/*
 * Lets the player redeem a gift code. A native input box collects the code, a coroutine fetches
 * the gift through AdsTransport, and the result is shown as a reward message. The input box is
 * given this object's name, so its answers arrive at InputBoxSubmit and InputBoxCancel.
 */
using UnityEngine;
using System.Collections;
using Lantevan.Transport;
using Lantevan;

public class GiftController : MonoBehaviour
{
		public static GiftController INSTANCE = null;

		private Gift gift;
	
		private AndroidJavaClass _inputbox;

		/// <summary>
		/// Created on first use and reused afterwards.
		/// </summary>
		private AndroidJavaClass inputbox
		{
			get{
				if(_inputbox == null)
				{
					_inputbox = new AndroidJavaClass("com.lantevan.zf3d.Widget.InputBox");
				}
				return _inputbox;
			}
		}
	
		/// <summary>
		/// Each new instance replaces INSTANCE, and earlier ones are not destroyed here.
		/// </summary>
		private void Awake ()
		{
				INSTANCE = this;
				DontDestroyOnLoad (this.gameObject);
		}

		public void Show ()
		{		
				AndroidUtil.RunOnUiThread (ShowInputBox);
		}

		private void ShowInputBox ()
		{
				inputbox.CallStatic ("Show", AndroidUtil.acitivity, "礼品码", "请输入你的礼品码:", this.gameObject.name);
		}
	
		private void RequestGift (string code)
		{
				// The request carries a fixed identifier string, the profile user id and the code
				// as typed.
				StartCoroutine (RoutineLoad (GiftRemote.Create ("com.lantevan.zf4", Profile.userID, code)));
		}

		private System.Collections.IEnumerator RoutineLoad (GiftRemote remote)
		{
				// A loader is shown for the duration of the request and is removed before any
				// message appears.
				Menu.INSTANCE.mLoadController.AddLoader ();
		
				yield return AdsTransport.StartGetGift (remote);
		
				// The result is read from a static slot and then cleared, so a later request
				// cannot see this gift.
				gift = AdsTransport.gift;	
				AdsTransport.gift = null;

				Menu.INSTANCE.mLoadController.RemoveLoader ();
		
				// Timeout and network errors show a toast and still fall through to UseGift, which
				// ignores a null gift.
				if (AdsTransport.giftTimeOut) {
						Toast.Show ("网络超时，请检查网络", 5);
				} else if (AdsTransport.networkError) {						
						Toast.Show ("网络异常，请检查网络", 5);
				} else if (gift == null) {		
						Toast.Show ("礼品卡ID错误，请核对", 5);
						yield break;
				}
		
				UseGift ();
		}
	
		/// <summary>
		/// Turns the gift into a reward string of the form name,count for the reward message box;
		/// for example, type GOLD with count 50 gives gold,50. A null gift, a count of zero or
		/// below, or a type not listed shows nothing.
		/// </summary>
		private void UseGift ()
		{
				if (gift == null || gift.count <= 0)
						return;
		
				if (gift.type == GiftType.CASH)
						MessageBox.INSTANCE.ShowWithMsg (MessageBox.TAG_REWARD, 0, 0, 0, "cash," + gift.count);
				else if (gift.type == GiftType.GOLD)
						MessageBox.INSTANCE.ShowWithMsg (MessageBox.TAG_REWARD, 0, 0, 0, "gold," + gift.count);
				else if (gift.type == GiftType.SILVER)
						MessageBox.INSTANCE.ShowWithMsg (MessageBox.TAG_REWARD, 0, 0, 0, "silver," + gift.count);
				else if (gift.type == GiftType.ENERGY_S)
						MessageBox.INSTANCE.ShowWithMsg (MessageBox.TAG_REWARD, 0, 0, 0, "energypackS," + gift.count);
				else if (gift.type == GiftType.ENERGY_B)
						MessageBox.INSTANCE.ShowWithMsg (MessageBox.TAG_REWARD, 0, 0, 0, "energypackB," + gift.count);		
				else if (gift.type == GiftType.BOX_COPPER)
						MessageBox.INSTANCE.ShowWithMsg (MessageBox.TAG_REWARD, 0, 0, 0, "boxcopper," + gift.count);		
				else if (gift.type == GiftType.BOX_SILVER)
						MessageBox.INSTANCE.ShowWithMsg (MessageBox.TAG_REWARD, 0, 0, 0, "boxsilver," + gift.count);		
				else if (gift.type == GiftType.BOX_GOLD)
						MessageBox.INSTANCE.ShowWithMsg (MessageBox.TAG_REWARD, 0, 0, 0, "boxgold," + gift.count);
				else if (gift.type == GiftType.GRENADE)
						MessageBox.INSTANCE.ShowWithMsg (MessageBox.TAG_REWARD, 0, 0, 0, "grenade," + gift.count);	
				else if (gift.type == GiftType.BLOOD_BAG)
						MessageBox.INSTANCE.ShowWithMsg (MessageBox.TAG_REWARD, 0, 0, 0, "bloodbox," + gift.count);	
				else if (gift.type == GiftType.AMMO_BAG)						
						MessageBox.INSTANCE.ShowWithMsg (MessageBox.TAG_REWARD, 0, 0, 0, "ammobox," + gift.count);	
				else if (gift.type == GiftType.INJECT)						
						MessageBox.INSTANCE.ShowWithMsg (MessageBox.TAG_REWARD, 0, 0, 0, "inject," + gift.count);		
				else if (gift.type == GiftType.BULLET)					
						MessageBox.INSTANCE.ShowWithMsg (MessageBox.TAG_REWARD, 0, 0, 0, "bullet," + gift.count);
				else if (gift.type == GiftType.SOCKS)						
						MessageBox.INSTANCE.ShowWithMsg (MessageBox.TAG_REWARD, 0, 0, 0, "socks," + gift.count);
				else if (gift.type == GiftType.YBZS)						
						MessageBox.INSTANCE.ShowWithMsg (MessageBox.TAG_REWARD, 0, 0, 0, "yuebing," + gift.count);
				else if (gift.type == GiftType.HB)						
						MessageBox.INSTANCE.ShowWithMsg (MessageBox.TAG_REWARD, 0, 0, 0, "hongbao," + gift.count);
				else if (gift.type == GiftType.ZZ)						
						MessageBox.INSTANCE.ShowWithMsg (MessageBox.TAG_REWARD, 0, 0, 0, "zongzi," + gift.count);
		}
		
		public void InputBoxSubmit (string code)
		{
				RequestGift (code);
		}

		/// <summary>
		/// Cancelling the box does nothing.
		/// </summary>
		public void InputBoxCancel (string code)
		{
		}
}
