/*
 * Sells extra hero space for diamonds. The price rises by 20 with each purchase, starting at 20,
 * and a purchase counter in PlayerPrefs drives it. Every press of the buy button ends by calling
 * the Close and Refrsh delegates.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHeroAddBackBag : MonoBehaviour
{
	public Text CoinNum;

	public Button Btn;

	public Delegate.FuncClose Close;

	public Delegate.FuncClose Refrsh;

	private int Num;

	private int heroSpace;

	private void Start()
	{
		int @int = PlayerPrefs.GetInt("BuySpeaceNum", 0);
		// The price is worked out once in Start from the purchase count: 3 earlier purchases give
		// 3 * 20 + 20 = 80.
		Num = @int * 20 + 20;
		if (Saver.GetRes("S_Diamond") >= Num)
		{
			// When the player can afford the price, it is wrapped in a white rich-text colour tag;
			// otherwise it is shown plainly.
			CoinNum.text = "<color=#ffffff>" + Num + "</color>";
		}
		else
		{
			CoinNum.text = Num.ToString();
		}
		Btn.GetComponent<Button>().onClick.AddListener(delegate
		{
			AddSpace();
		});
	}

	public void AddSpace()
	{
		int @int = PlayerPrefs.GetInt("BuySpeaceNum", 0);
		// Buying stops at exactly 200 purchases.
		if (@int == 200)
		{
			ToastArgs toastArgs = new ToastArgs();
			toastArgs.text = "购买次数已经达到上限!";
			MVC.SendEvent("EB_NEWTips", toastArgs);
		}
		else if (Saver.GetRes("S_Diamond") < Num)
		{
			ToastArgs toastArgs2 = new ToastArgs();
			toastArgs2.text = "钻石不足";
			MVC.SendEvent("EB_NEWTips", toastArgs2);
		}
		else
		{
			Saver.DeductRes("S_Diamond", Num);
			PlayerPrefs.SetInt("BuySpeaceNum", PlayerPrefs.GetInt("BuySpeaceNum", 0) + 1);
			// Each purchase adds 5 slots on top of the HeroSpace value that VipInfo holds at key
			// VipLv + 1.
			heroSpace = PlayerPrefs.GetInt("BuySpeaceNum", 0) * 5 + Singleton<Game>.Instance.StaticData.VipInfo[PlayerPrefs.GetInt("VipLv", 0) + 1].HeroSpace;
			ToastArgs toastArgs3 = new ToastArgs();
			toastArgs3.text = "购买成功";
			MVC.SendEvent("EB_NEWTips", toastArgs3);
			MVC.SendEvent("EB_ResAndMoneyUpd", null);
		}
		// These run on every path, including the two refusals, so both delegates must be set
		// before the button is used.
		Close();
		Refrsh();
	}
}
