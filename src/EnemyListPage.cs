/*
 * Shows three lists of enemy players, one per tab, and a panel listing one enemy's mines. The
 * static creat fetches one tab's list from the server, opening the page if no third-layer page is
 * up, and passes it to SetList, which stores it in datas and calls showTab to bind it to
 * EnemyInfoWidget rows cloned from enemyPre. Asking for an enemy's mines stores that enemy in the
 * static m_enemyData when the reply comes. The replies creat gets for tabs 0 and 1 reopen that
 * panel after refreshing the list and then clear the field, as do both close handlers.
 */
using System;
using System.Collections.Generic;
using Nortadex.Www.System;
using LitJson;
using UnityEngine;

public class EnemyListPage : HintBase
{
	/// <summary>
	/// Static, so it outlives a page instance; creat reads it to reopen the mines panel after a
	/// list reload.
	/// </summary>
	public static EnemyData m_enemyData;
	public EnemyInfoWidget enemyPre;
	public GameObject mineralsObject;
	public MineralWidget mineralPre;
	public UILabel labelRobeCost;
	public UILabel labelMTitle;
	/// <summary>
	/// One slot per tab, 0 to 2, in the order setList takes its arrays.
	/// </summary>
	private EnemyData[][] datas;
	public UIToggle[] toggles;
	/// <summary>
	/// Row widgets shared by all tabs; index 0 is enemyPre itself, added on the first showTab.
	/// </summary>
	private List<EnemyInfoWidget> wdigetList = new List<EnemyInfoWidget>();
	private List<MineralWidget> mineralList = new List<MineralWidget>();

	/// <summary>
	/// The first call builds one widget per mine from mineralPre; later calls rebind or hide
	/// the widgets already built and add more when needed.
	/// </summary>
	private void showEnemyMines(EnemyMineralsData data, string name)
	{
		this.mineralsObject.SetActive(true);
		this.labelRobeCost.text = string.Empty + data.taskPoint;
		this.labelMTitle.text = name + "的矿";
		// Widgets already exist; more mines than widgets add new clones of mineralPre.
		if (this.mineralList.Count > 0)
		{
			// Widgets hidden here are shown again by the rebind branch.
			if (data.mining == null || data.mining.Length == 0)
			{
				for (int i = 0; i < this.mineralList.Count; i++)
				{
					this.mineralList[i].gameObject.SetActive(false);
				}
			}
			else
			{
				for (int i = 0; i < data.mining.Length; i++)
				{
					if (i >= this.mineralList.Count)
					{
						// Only indices 1 and 2 are given an explicit local position.
						GameObject go = (GameObject)UnityEngine.Object.Instantiate(this.mineralPre.gameObject);
						MyUtil.initOneObject(go, this.mineralPre.gameObject.transform.parent.gameObject);
						if (i == 1)
						{
							go.transform.localPosition = new Vector3(-125f, -139f, 0f);
						}
						else if (i == 2)
						{
							go.transform.localPosition = new Vector3(125f, -139f, 0f);
						}
						go.name = "mineral_" + (i + 1);
						this.mineralList.Add(go.GetComponent<MineralWidget>());
					}
					this.mineralList[i].gameObject.SetActive(true);
					this.mineralList[i].mineralData = data.mining[i];
				}
				// Hides widgets left over from a larger mine set, e.g. 3 widgets and 2 mines hides
				// index 2.
				for (int j = data.mining.Length; j < this.mineralList.Count; j++)
				{
					this.mineralList[j].gameObject.SetActive(false);
				}
			}
		}
		else if (data.mining == null)
		{
			// With no widgets yet and null mining, only the template is hidden and nothing is
			// added, so the next call still takes the first-build path.
			this.mineralPre.gameObject.SetActive(false);
		}
		else
		{
			for (int i = 0; i < data.mining.Length; i++)
			{
				if (i == 0)
				{
					// The template itself becomes widget 0, so the list and mineralPre share that
					// object.
					this.mineralPre.gameObject.SetActive(true);
					this.mineralPre.mineralData = data.mining[i];
					this.mineralPre.gameObject.name = "mineral_" + (i + 1);
					this.mineralList.Add(this.mineralPre);
				}
				else
				{
					GameObject go = (GameObject)UnityEngine.Object.Instantiate(this.mineralPre.gameObject);
					MyUtil.initOneObject(go, this.mineralPre.gameObject.transform.parent.gameObject);
					if (i == 1)
					{
						go.transform.localPosition = new Vector3(-125f, -139f, 0f);
					}
					else if (i == 2)
					{
						go.transform.localPosition = new Vector3(125f, -139f, 0f);
					}
					MineralWidget mw = go.GetComponent<MineralWidget>();
					mw.mineralData = data.mining[i];
					this.mineralList.Add(mw);
					mw.gameObject.name = "mineral_" + (i + 1);
				}
			}
		}
	}

	/// <summary>
	/// Reuses rows by index and clones more as needed. A null list starts a fetch through creat and
	/// hides every row for now; that fetch's reply reaches SetList, which calls this again with
	/// data.
	/// </summary>
	private void showTab(int id)
	{
		EnemyData[] elist = this.datas[id];
		if (elist == null)
		{
			EnemyListPage.creat(this, id);
		}
		if (this.wdigetList.Count == 0)
		{
			this.wdigetList.Add(this.enemyPre);
		}
		int length = (elist == null) ? 0 : elist.Length;
		for (int i = 0; i < length; i++)
		{
			if (i < this.wdigetList.Count)
			{
				this.wdigetList[i].gameObject.SetActive(true);
				this.wdigetList[i].robType = id;
				// showEnemy is true only on tab 0.
				this.wdigetList[i].showEnemy = (id == 0);
				this.wdigetList[i].data = elist[i];
				this.wdigetList[i].gameObject.name = "w_" + (i + 1);
			}
			else
			{
				GameObject go = (GameObject)UnityEngine.Object.Instantiate(this.enemyPre.gameObject);
				MyUtil.initOneObject(go, this.enemyPre.gameObject.transform.parent.gameObject);
				// New rows stack 155 units down per index from enemyPre, e.g. row 2 sits 310 below
				// it.
				go.transform.localPosition = new Vector3(this.enemyPre.transform.localPosition.x, this.enemyPre.transform.localPosition.y - (float)i * 155f, 0f);
				EnemyInfoWidget eiw = go.GetComponent<EnemyInfoWidget>();
				eiw.showEnemy = (id == 0);
				eiw.robType = id;
				eiw.data = elist[i];
				eiw.gameObject.name = "w_" + (i + 1);
				this.wdigetList.Add(eiw);
			}
		}
		// Rows past the list's length are hidden, not destroyed, so later tabs can reuse them.
		for (int j = length; j < this.wdigetList.Count; j++)
		{
			this.wdigetList[j].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Acts only when the toggle turns on; the number after '_' in its name is 1-based, so a name
	/// ending "_2" shows tab index 1.
	/// </summary>
	public void onToggle_Tab(GameObject obj)
	{
		UIToggle uit = obj.GetComponent<UIToggle>();
		if (uit.value)
		{
			string[] strs = obj.name.Split(new char[]
			{
				'_'
			});
			int id = int.Parse(strs[1]);
			this.showTab(id - 1);
		}
	}

	public void onClick_Close()
	{
		ManagerFinder.instance.uiController.closeThirdLayer();
		// Cleared so a later list reply does not reopen the mines panel.
		EnemyListPage.m_enemyData = null;
	}

	public void onClick_CloseMines()
	{
		this.mineralsObject.SetActive(false);
		EnemyListPage.m_enemyData = null;
	}

	/// <summary>
	/// Replaces all three lists but only turns on the chosen tab's toggle; unlike SetList it does
	/// not call showTab itself.
	/// </summary>
	public void setList(EnemyData[] enemylist, EnemyData[] roblist, EnemyData[] myroblist, int tab = 0)
	{
		this.datas = new EnemyData[][]
		{
			enemylist,
			roblist,
			myroblist
		};
		this.toggles[tab].value = true;
	}

	/// <summary>
	/// Creates the three-slot array on first use, fills one tab's slot, shows it and turns on its
	/// toggle.
	/// </summary>
	public void SetList(EnemyData[] elist, int tab)
	{
		if (this.datas == null)
		{
			this.datas = new EnemyData[3][];
		}
		this.datas[tab] = elist;
		this.showTab(tab);
		this.toggles[tab].Set(true);
	}

	/// <summary>
	/// Sends this player's id and the enemy's; m_enemyData is set only when the reply arrives, just
	/// before the panel is shown.
	/// </summary>
	public void showEnemyMines(EnemyData enemy)
	{
		Dictionary<string, string> postbody = new Dictionary<string, string>();
		postbody.Add("playerId", ManagerFinder.instance.dataManager.player.playerId + string.Empty);
		postbody.Add("opptPlayerId", enemy.attPlayerId + string.Empty);
        HttpHelper.commonRequest<EnemyMineralsReturnData>(this, "PlayerMiningController/getEnemyMines", JsonMapper.ToJson(postbody), delegate(EnemyMineralsReturnData returndata)
		{
			EnemyListPage.m_enemyData = enemy;
			this.showEnemyMines(returndata.data, enemy.attPlayerName);
		});
	}

	/// <summary>
	/// Static so it can run with no page open, with mono owning the request. The page is taken from
	/// the third layer at call time or, if none is up, opened from the prefab path when the reply
	/// comes.
	/// </summary>
	public static void creat(MonoBehaviour mono, int tab = 0)
	{
        Nortadex.Www.System.CommonPlayerPostData postbody = new Nortadex.Www.System.CommonPlayerPostData();
		postbody.playerId = ManagerFinder.instance.dataManager.player.playerId.ToString();
		GameObject go = null;
	
		if (ManagerFinder.instance.uiController.thirdLayerObject != null)
		{
			go = ManagerFinder.instance.uiController.thirdLayerObject;
		}
		// Each tab has its own list endpoint; a tab outside 0 to 2 sends no request.
		if (tab == 0)
		{
            HttpHelper.commonRequest<EnemyListReturnData>(mono, "PlayerMiningController/robListByHatred", postbody, delegate(EnemyListReturnData returndata)
			{
				if (go == null)
				{
					go = ManagerFinder.instance.uiController.showThirdLayerPage("minerals/enemyTabel_2_4");
				}
				EnemyData[] elist = returndata.data.robList;
				go.GetComponent<EnemyListPage>().SetList(elist, tab);
				// A remembered enemy's mines are requested again and the field is cleared at once;
				// the mines reply sets it anew when it arrives.
				if (EnemyListPage.m_enemyData != null)
				{
					go.GetComponent<EnemyListPage>().showEnemyMines(EnemyListPage.m_enemyData);
					EnemyListPage.m_enemyData = null;
				}
			});
		}
		else if (tab == 1)
		{
            HttpHelper.commonRequest<EnemyListReturnData>(mono, "PlayerMiningController/robListByTime", postbody, delegate(EnemyListReturnData returndata1)
			{
				if (go == null)
				{
					go = ManagerFinder.instance.uiController.showThirdLayerPage("minerals/enemyTabel_2_4");
				}
				EnemyData[] elist = returndata1.data.robList;
				go.GetComponent<EnemyListPage>().SetList(elist, tab);
				if (EnemyListPage.m_enemyData != null)
				{
					go.GetComponent<EnemyListPage>().showEnemyMines(EnemyListPage.m_enemyData);
					EnemyListPage.m_enemyData = null;
				}
			});
		}
		else if (tab == 2)
		{
            // Unlike tabs 0 and 1, this reply does not reopen a remembered mines panel.
            HttpHelper.commonRequest<EnemyListReturnData>(mono, "PlayerMiningController/robListByPlayer", postbody, delegate(EnemyListReturnData returndata2)
			{
				if (go == null)
				{
					go = ManagerFinder.instance.uiController.showThirdLayerPage("minerals/enemyTabel_2_4");
				}
				EnemyData[] elist = returndata2.data.robList;
				go.GetComponent<EnemyListPage>().SetList(elist, tab);
			});
		}
	}     
}
