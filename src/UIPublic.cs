using UnityEngine;

/// <summary>
/// 酒馆: the tavern screen. E_UIPublic opens it; renwuComeIn is 1 when the quest list opened it,
/// and closing goes back there (E_OpenRenWu) instead of to the town.
/// </summary>
public class UIPublic : View
{
	public int renwuComeIn;

	public override string Name
	{
		get { return Consts.V_UIPublic; }
	}

	public void Awake()
	{
		MVC.RegisterView(this);
	}

	private void OnDestroy()
	{
		MVC.UnRegisterView(this);
	}

	public void OnClickClose()
	{
		gameObject.SetActive(false);
		SendEvent(renwuComeIn == 1 ? "E_OpenRenWu" : "E_OpenLeader");
		renwuComeIn = 0;
	}

	public override void RegisterEvents()
	{
		AttentionEvents.Add(Consts.E_UIPublic);
	}

	public override void UnRegisterEvents()
	{
		AttentionEvents.Remove(Consts.E_UIPublic);
	}

	public override void HandleEvent(string eventName, object data)
	{
		if (eventName == Consts.E_UIPublic)
		{
			gameObject.SetActive(true);
		}
	}
}
