/*
 * One row of the server list. Assigning serverData refreshes its name label and status sprite
 * right away, and a click passes the server to LoginPage.selectServer unless the server is under
 * maintenance. LoginPage also uses one instance to show the selected server.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Http;
using Nortadex.Www.System;
using Com.Belveza.Sgyy.Init;

public class ServerWidget : MonoBehaviour
{
	public UILabel labelName;
	public UISprite spriteState;

	public LoginPage loginPage;

	private ServerListData.ServerData m_serverData;

	public ServerListData.ServerData serverData
	{
		get
		{
			return m_serverData;
		}
		// The setter reads fields of value right away, so value must not be null.
		set
		{
			m_serverData = value;
			labelName.text = m_serverData.serName;
			if (m_serverData.serStatus == 0)
			{
				labelName.text = m_serverData.serName + "(维护中)";
			}
			if (spriteState != null) 
			{
				// spriteState is optional; any status other than 1 or 2 clears the sprite.
				switch (m_serverData.serStatus) { 
					case 0: spriteState.spriteName = "";  labelName.text = m_serverData.serName + "(维护中)"; break;
					case 1: spriteState.spriteName = "m1_1_1_2re";  break;
					case 2: spriteState.spriteName = "m1_1_1_2jian";  break;
					default: spriteState.spriteName = ""; break;
				}
			}
		}
	}


	void OnClick()
	{
		// Rows under maintenance ignore clicks.
		if (m_serverData.serStatus == 0)
			return;
		loginPage.selectServer(m_serverData);
	}
}
