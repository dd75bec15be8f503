/*
 * Handles the easy and hard buttons on a third-layer page by logging the choice, and closes that
 * page.
 */
using UnityEngine;

public class DifficultyChange : ManagerFinder {
	
	void Start () {
	}
	
	void Update () {
	}
	
	public void OnEasyClick()
	{
		Debug.Log("测试：简单");

	}
	
	public void OnDifficultClick()
	{
		Debug.Log("测试：困难");
	}
	
	#region	button
	
	
	// 关闭
	public void OnClose()
	{
		gameManager.uiController.closeThirdLayer();
	}
	
	#endregion	
}
