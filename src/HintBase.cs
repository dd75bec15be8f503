/*
 * Runs one screen's tutorial. It takes a group of control names from the game manager's hint queue
 * and, one name at a time, disables every collider under this object except the named control,
 * overlays a hint prefab on it, and waits for its click before showing the next name. When both
 * the group and the shared queue are empty, the hint controller's eventFinished callback runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class HintBase : ManagerFinder
{
	protected GameObject hintObject = null;
	protected List<Collider> boxStack = new List<Collider>();
	protected List<Collider2D> box2DStack = new List<Collider2D>();
	/// <summary>
	/// The group being shown. It is the same list object as the queue entry it came from, so
	/// removing names also changes that entry.
	/// </summary>
	LinkedList<string> hintQueue;
	/// <summary>
	/// Whether the group has already been removed from the shared queue.
	/// </summary>
	bool m_removeFirst = true;

	// Use this for initialization
	public virtual void Start()
	{
		// Start removes the group from the shared queue straight away.
		if (gameManager.hintQueue != null && gameManager.hintQueue.Count > 0)
		{
			hintQueue = gameManager.hintQueue.First.Value;
			gameManager.hintQueue.RemoveFirst();
			m_removeFirst = true;
			showHintIfNeed();
		}
	}

	//用于按钮开启，不需判断.
	public void startShowHint() {
		// Leaves the group in the shared queue; _showHintIfNeed removes it once its names run out.
		if (gameManager.hintQueue != null && gameManager.hintQueue.Count > 0) {
			hintQueue = gameManager.hintQueue.First.Value;
			m_removeFirst = false;
			_showHintIfNeed();
		}
	}

	private void _showHintIfNeed()
	{
		if (hintQueue != null && hintQueue.Count > 0) {
			string hintName = hintQueue.First.Value;
			hintQueue.RemoveFirst();
			showHintByName (hintName);
		} else {
			//第二次进来，上次state阶段没有引导节点完成，标记一下第一个列表要清空
			if (!m_removeFirst && hintQueue != null && gameManager.hintQueue != null && gameManager.hintQueue.Count > 0) {
				// The group ran out of names without having been removed, so it is dropped from
				// the shared queue now.
				gameManager.hintQueue.RemoveFirst ();
				m_removeFirst = true;
			}
			//点击指引完成
			if (gameManager.hintQueue == null || gameManager.hintQueue.Count == 0) {
				// eventFinished fires only when both the shared queue and the current group are
				// empty.
				if (hintQueue == null || hintQueue.Count == 0) {
					if (gameManager.hintController.eventFinished != null) {
						gameManager.hintController.eventFinished ();
					}
				}
			}
		}
	}

	public void showHintIfNeed()
	{
		// Showing is deferred with a short Invoke rather than run immediately.
		Invoke("_showHintIfNeed", 0.002f);
	}

	void OnDisable()
	{
		// Being disabled with both queues empty also fires eventFinished.
		if (gameManager.hintQueue != null && gameManager.hintQueue.Count == 0)
		{
			if (hintQueue == null || hintQueue.Count == 0)
			{
				if (gameManager.hintController.eventFinished != null)
				{
					gameManager.hintController.eventFinished();
				}
			}
		}
	}

	protected virtual void _disableAll()
	{
		// Colliders disabled earlier are restored first, so the saved lists are rebuilt from the
		// full set and none stays disabled for good.
		_enableAll();

		try
		{
			Collider[] boxs = gameObject.GetComponentsInChildren<Collider>();
			boxStack.Clear();
			foreach (var item in boxs)
			{
				if (item.enabled)
				{
					boxStack.Add(item);
					item.enabled = false;
				}
			}
		}
		catch (System.Exception e)
		{
			Debug.LogException(e);
		}

		try
		{
			Collider2D[] box2Ds = gameObject.GetComponentsInChildren<Collider2D>();
			box2DStack.Clear();
			foreach (var item in box2Ds)
			{
				if (item.enabled)
				{
					box2DStack.Add(item);
					item.enabled = false;
				}
			}
		}
		catch (System.Exception e)
		{
			Debug.LogException(e);
		}
	}

	protected virtual void _enableAll()
	{
		foreach (Collider item in boxStack)
		{
			try
			{
				// Each re-enable is guarded on its own, so one failing collider doesn't stop the
				// rest.
				item.enabled = true;
			}
			catch (System.Exception)
			{
			}
		}
		boxStack.Clear();

		foreach (Collider2D item in box2DStack)
		{
			try
			{
				item.enabled = true;
			}
			catch (System.Exception)
			{
			}
		}
		box2DStack.Clear();
	}

	public void destroyHintObject()
	{
		Destroy(hintObject);
		hintObject = null;
	}

	public void OnHintClick()
	{
		destroyHintObject();
		_enableAll();
		showHintIfNeed();
	}

	//根据见着器的名称找到对应的按钮进行添加新手引导.
	public void showHintByName(string name)
	{
		Debug.Log("showHintByName : " + name);
		// Only Collider2D children are searched. If none has the name, no hint appears and no next
		// name is requested. The matched control needs a UIButton.
		Collider2D[] box2Ds = gameObject.GetComponentsInChildren<Collider2D>();
		foreach (Collider2D box2D in box2Ds)
		{
			if (box2D.gameObject.name.Equals(name))
			{
				_disableAll();
				hintObject = Instantiate(Resources.Load("Prefabs/hint")) as GameObject;
				MyUtil.initOneObject(hintObject, box2D.gameObject);
				hintObject.transform.localPosition = new Vector3(0, 0, 0);
				EventDelegate ep = new EventDelegate(OnHintClick);
				ep.oneShot = true;
				// OnHintClick is inserted first in the button's onClick list, so the other
				// colliders are back on before the button's own handlers run. The delegate runs
				// once and is then removed.
				box2D.gameObject.GetComponent<UIButton>().onClick.Insert(0, ep);
				// _disableAll turned this collider off too, so it is turned back on, leaving it as
				// the only clickable one.
				box2D.gameObject.GetComponent<Collider2D>().enabled = true;
				hintObject.GetComponent<HintWidget>().reset(gameManager, box2D.gameObject);
				break;
			}
		}
	}
}
