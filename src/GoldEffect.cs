using UnityEngine;

/// <summary>
/// Coins that fly from the spending screen to the topbar: n copies of a sample sprite, each moved by a
/// CTweenTransform and removed by DestroySelf when it lands.
/// </summary>
public class GoldEffect : MonoBehaviour
{
	public GameObject cashSample;
	public GameObject jewelSample;
	public GameObject silverSample;
	public Transform target;

	public void Show(int n)
	{
		Fly(cashSample, n);
	}

	public void ShowJewel(int n)
	{
		Fly(jewelSample, n);
	}

	public void ShowSilver(int n)
	{
		Fly(silverSample, n);
	}

	void Fly(GameObject sample, int n)
	{
		for (int i = 0; i < n; i++)
		{
			GameObject coin = Instantiate(sample) as GameObject;
			coin.transform.parent = sample.transform.parent;
			coin.SetActive(true);
			CTweenTransform tweener = coin.AddComponent<CTweenTransform>();
			tweener.fromT = sample.transform;
			tweener.toT = target;
			tweener.duration = 0.5f;
			// Staggered so the coins leave one after another.
			tweener.delay = i * 0.03f;
			tweener.Play(true);
			coin.AddComponent<DestroySelf>().destroyTime = tweener.duration + tweener.delay;
		}
	}
}
