/*
 * One row in the mail list. ShowAll keeps the mail and fills in the sender, title and send time,
 * and a click hands that mail to the Mail page's OnMailClick.
 */
using UnityEngine;
using Com.Belveza.Sgyy.JsonEntity;

public class MailGameObject : ManagerFinder
{
	public PlayerMail playerMail;
	public UILabel mailTitle;
	public UILabel time;
	public UILabel sender;

	public void OnMailClick ()
	{
		gameManager.uiController.secondLayerObject.GetComponent<Mail> ().OnMailClick (playerMail);
	}
	
	public void ShowAll (PlayerMail playerMail)
	{
		this.playerMail = playerMail;
		sender.text = playerMail.sender;
		mailTitle.text = playerMail.mailTitle;
		time.text = playerMail.sendTime;
	}
}
