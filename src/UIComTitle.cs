/*
 * A view that listens for the EB_SetTitle event and writes its string payload into the title text;
 * a null payload leaves the text unchanged, and the view unregisters itself from MVC when
 * destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIComTitle : View
{
	public Text title;
	public override string Name
	{
		get
		{
			return "V_UIComTitle";
		}
	}

	public override void RegisterEvents()
	{
		AttentionEvents.Add("EB_SetTitle");
	}

	public override void UnRegisterEvents()
	{
		AttentionEvents.Remove("EB_SetTitle");
	}

	public override void HandleEvent(string eventName, object data)
	{
		switch (eventName)
		{
			case "EB_SetTitle":
				{
					if (data != null)
					{
						title.text = (string)data;
					}
					break;
				}
		}
	}

	private void OnDestroy()
	{
		MVC.UnRegisterView(this);
	}

	void Update()
	{
	}
}
