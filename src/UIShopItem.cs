/*
 * Fills one shop entry from static tables and opens a purchase confirmation when its button is
 * clicked. Init takes a table id and a kind: 2 reads MonthCardInfo and shows a cash price, 3 reads
 * StoreInfo and shows a price plus reward icons or a description, and any other kind leaves the
 * entry untouched. Each bound click goes to BuyOkOrNo, which builds the dialog and hands it
 * Rerefsh so the list can redraw after a purchase.
 */
using UnityEngine;
using static Delegate;
using UnityEngine.UI;

public class UIShopItem : MonoBehaviour {

	public Image ImgTog;
	public Text TxtTitle;
	public Text TxtNum;
	public Text TxtAddNum;
	public Text TxtAddNum1;
	public Image Imgicon;
	public Button Btn;
	public Text Num;
	public Text Finish;
	public Text TxtPres;
	public Text TxtExp;
	public Text TxtTime;
	public Transform IcoinPoint;
	public Transform CoinAndNum;
	public Text CoinNum;
	/// <summary>
	/// Read when the button is clicked, not during Init, so it has to be assigned before the player
	/// clicks.
	/// </summary>
	public FuncClose Rerefsh;
	//初始化
	public void Init(int id,int num){
		//月卡
		if (num==2) {
			Imgicon.enabled=false;
			Num.text=string.Empty;
			Finish.text="￥"+Singleton<Game>.Instance.StaticData.MonthCardInfo[id].rmb;
			TxtTime.text=string.Empty;
			TxtNum.text=Singleton<Game>.Instance.StaticData.MonthCardInfo[id].diamNum+"钻石";
			Btn.GetComponent<Button>().onClick.AddListener(delegate {
				BuyOkOrNo(2,id);
			});
			// A stored count of 0 under howNum_Buy plus the id marks a card that was never bought.
			// The first-purchase bonus line is shown only in that case, and only when FirstPresent
			// is positive.
			if (PlayerPrefs.GetInt("howNum_Buy"+id,0)==0) {
				if (Singleton<Game>.Instance.StaticData.MonthCardInfo[id].FirstPresent>0) {
					TxtAddNum1.text="+"+Singleton<Game>.Instance.StaticData.MonthCardInfo[id].FirstPresent+"钻石";
					TxtAddNum.text="+"+Singleton<Game>.Instance.StaticData.MonthCardInfo[id].vipExp+"VIP经验";
					TxtTitle.text="首次充值双倍";
				}else{
					TxtAddNum.text="+"+Singleton<Game>.Instance.StaticData.MonthCardInfo[id].vipExp+"VIP经验";
					TxtTitle.text=Singleton<Game>.Instance.StaticData.MonthCardInfo[id].info;
				}
			}else{
				TxtAddNum.text="+"+Singleton<Game>.Instance.StaticData.MonthCardInfo[id].vipExp+"VIP经验";
				TxtTitle.text=Singleton<Game>.Instance.StaticData.MonthCardInfo[id].info;
			}
			// The card picture loads from Atals_new, while the reward icons further down load from
			// Atlas.
			ImgTog.sprite=Resources.Load("Atals_new/"+Singleton<Game>.Instance.StaticData.MonthCardInfo[id].picture,typeof(Sprite))as Sprite;
			return;
		}

//只购买一次
		if (num==3) {
			Imgicon.enabled=true;
			Num.text=Singleton<Game>.Instance.StaticData.StoreInfo[id].price.ToString();
			Finish.text=string.Empty;
			TxtTime.text=string.Empty;
			TxtNum.text=string.Empty;
			ImgTog.sprite=Resources.Load("Atals_new/"+Singleton<Game>.Instance.StaticData.StoreInfo[id].picture,typeof(Sprite))as Sprite;
			TxtTitle.text=Singleton<Game>.Instance.StaticData.StoreInfo[id].name;
			//奖品信息
			string ProText=Singleton<Game>.Instance.StaticData.StoreInfo[id].Prop;
			// Prop holds entries separated by '_', each in the form type|resource id|count. With
			// more than one entry, one icon is drawn per entry. With a single entry, the text
			// description is shown instead.
			string[] text=ProText.Split('_');
			if (text.Length>1) {
				for (int i = 0; i < text.Length; i++) {
					string[] parts=text[i].Split('|');
					int mainType=int.Parse(parts[0]);
					int icon=int.Parse(parts[1]);
					int num1=int.Parse(parts[2]);
					ResourcesInfo res=Singleton<Game>.Instance.StaticData.ResourcesInfo[icon];
					GameObject coin=PrefabsKey.Load(PrefabsKey.ImgiconAndNum);
					coin.transform.SetParent(IcoinPoint);
					coin.transform.localScale=Vector3.one;
					coin.transform.localPosition=Vector3.zero;
					coin.GetComponent<Image>().sprite=Resources.Load("Atlas/"+res.picture,typeof(Sprite))as Sprite;
					
					int officeLv=PlayerPrefs.GetInt("OfficeLv",1);

					// The count scales with office level by a factor of (1+level)*0.1, truncated
					// to an int. Example: count 500 at the default level 1 gives 500*0.2 = 100; at
					// level 4 it gives 250.
					int real= (int)(num1* ((1 + officeLv) * 0.1f));
					
					coin.GetComponent<UIShopImgIcon>().num.text=Saver.scienceNum(real);
					//show
					if (!coin.activeSelf) {
						coin.SetActive(true);
					}
				}
				Btn.GetComponent<Button>().onClick.AddListener(delegate {
					BuyOkOrNo(1,id);
				});
			}else{
				string[] parts=text[0].Split('|');
				int mainType=int.Parse(parts[0]);
				if (mainType==0) {
					// For a type-0 entry, parts[2] is a key into SQLMap. When that record's
					// nextAnimaPlay is 1, the entry shows as bought and the button becomes
					// non-interactable with no listener. A missing key or any other type binds the
					// purchase normally.
					if (Singleton<Game>.Instance.Create.SQLMap.ContainsKey(parts[2])) {//探索
						if (Singleton<Game>.Instance.Create.SQLMap[parts[2]].nextAnimaPlay == 1) {
							Btn.interactable=false;
							Finish.text="已购买";
							Num.gameObject.SetActive(false);
							Imgicon.gameObject.SetActive(false);
						}else{
							Btn.GetComponent<Button>().onClick.AddListener(delegate {
								BuyOkOrNo(1,id);
							});
						}
					}else{
						Btn.GetComponent<Button>().onClick.AddListener(delegate {
							BuyOkOrNo(1,id);
						});
					}
				}else{
					Btn.GetComponent<Button>().onClick.AddListener(delegate {
						BuyOkOrNo(1,id);
					});		
				}
				TxtPres.text=Singleton<Game>.Instance.StaticData.StoreInfo[id].info;
				
			}
		}
	}
	//购买确定窗口
	void BuyOkOrNo(int type,int id){
		Singleton<Game>.Instance.Sound.PlayMusic (SoundKey.sfx_button_down);
		GameObject alertDlg=PrefabsKey.Load(PrefabsKey.UIAlertDialog);
		GameObject dlgContent=PrefabsKey.Load(PrefabsKey.UIBuyOKorNo);
		var item=dlgContent.GetComponent<UIShopAlert>();
		item.InitData(type,id);
		item.close=alertDlg.GetComponent<UIAlertDialog>().Close;
		item.Rrfresh=Rerefsh;
		alertDlg.GetComponent<UIAlertDialog>().ShowWindow(590f,250f, "购买提示", dlgContent, 0);
		if(!alertDlg.activeSelf){
			alertDlg.SetActive(true);
		}
		if(!dlgContent.activeSelf){
			dlgContent.SetActive(true);
		}
	}
}
