/*
 * One reward tier row in the recharge or consume panel. SetData fills in the target amount, the
 * reward text and the progress bar, and shows a claim button or a claimed marker; the
 * inspector-set type picks both the label format and which menu Reward calls. ConvertReward turns
 * the reward string into font characters followed by counts.
 */
using UnityEngine;

public class ProgressRewardItem : MonoBehaviour
{
    public const string NeedString = "充值满{0}元送";
    public const string NeedString1 = "花费{0}个宝石送";
    public UILabel amountLabel;
    public UILabel rewardLabel;
    public UILabel percentLabel;
    public UISprite percentProgress;
    public GameObject rewardButton;
    public GameObject rewardedObj;
    public string RewardString;
    public int index;
    public NoticeType type;

    void Start()
    {
    }

    public void SetData(int findex, float currentAmount, float Amount, string rewardStr, bool isRewarded)
    {
        index = findex;
        RewardString = rewardStr;
        // RECHARGE and CONSUME use their own format string; any other type leaves amountLabel
        // unchanged.
        if(type == NoticeType.RECHARGE)
        {
            amountLabel.text = string.Format(NeedString, Amount);
        }
        else if (type == NoticeType.CONSUME)
        {
            amountLabel.text = string.Format(NeedString1, Amount);
        }
        rewardLabel.text = ConvertReward(RewardString);
        // Progress is current divided by target, clamped to 0..1 and truncated. Example: 30 of 50
        // gives 60%, and 80 of 50 is clamped to 100%.
        percentLabel.text = (int)(Mathf.Clamp01(currentAmount / Amount) * 100) + "%";
        percentProgress.fillAmount = Mathf.Clamp01(currentAmount / Amount);
        // Both are hidden first, so below the target neither the claim button nor the claimed
        // marker shows.
        rewardButton.SetActive(false);
        rewardedObj.SetActive(false);
        if (currentAmount >= Amount)
        {
            rewardButton.SetActive(!isRewarded);
            rewardedObj.SetActive(isRewarded);
        }
        Vector3 v = amountLabel.transform.localPosition;
        float ydata = rewardLabel.transform.localPosition.y;
        // Places the reward label 10 units to the right of the amount label's scaled text width,
        // keeping the reward label's own height.
        v.x += amountLabel.relativeSize.x * amountLabel.transform.localScale.x + 10f;
        v.y = ydata;
        rewardLabel.transform.localPosition = v;
    }

    private void Reward()
    {
        // Every type other than RECHARGE goes to the consume menu.
        if (type == NoticeType.RECHARGE)
        {
            Menu.INSTANCE.mMenuRecharge.Reward(index);
        }
        else
        {
            Menu.INSTANCE.mMenuConsume.Reward(index);
        }
    }

    public string ConvertReward(string s)
    {
        // Entries are split on ';' and fields on ','. The first field picks a font character; an
        // entry whose character is '0' is skipped. Each kept entry adds the character, a space,
        // the second field and two spaces, so "a,5;b,3" becomes "X 5  Y 3  " when a and b map to X
        // and Y.
        string[] split = s.Split(';');
        string result = string.Empty;
        for (int i = 0, imax = split.Length; i < imax; i++)
        {
            string[] split1 = split[i].Split(',');
            char c = CommonTools.GetFontChar(split1[0]);
            if (c != '0')
            {
                result += c + " " + split1[1];
                result += "  ";
            }
        }
        return result;
    }

    void Update()
    {

    }
}
