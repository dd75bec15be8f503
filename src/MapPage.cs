/*
 * Shows a scaled map image with a hero marker and an optional task marker, and turns taps on it
 * into auto-walk orders. showMap must run first. It stores the tag, task flag and order item read
 * by onTaskClick and OnMapClick, and it sizes mapClickBox, which OnMapClick uses to turn a tap
 * back into grid points. The mark, return-home and fly-to buttons all pass through ProhibitionFly
 * first, and the last two hand off to the MapUseBackCity or MapUseTeleport confirm popups.
 */
using System;
using UnityEngine;
using Nortadex.Map;
using Nortadex.Util;
using Nortadex.Task;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;

public class MapPage : HintBase
{
	public UILabel lbName;
	public GameObject heroPosObj;
	public GameObject taskPosObj;
	public UILabel lbNoneTint;
	public UISprite mapTypeSprite;
	public UILabel mapTypeLabel;
	public GameObject mapParent;
	public BoxCollider2D mapClickBox;
	
	/// <summary>
	/// Loaded map object that showMap sizes and onClose destroys; it is null when the load fails.
	/// </summary>
	private GameObject resObj;
	//任务中，是否显示光标
	private bool isShowTask;
	private Point taskPos;
	private string mapTag;
	private OrderItem orderItem;
	
	private float scaleRate = 1;
	
	// Use this for initialization
	void Start ()
	{
		base.Start ();
	}	
	
	/// <summary>
	/// Returns the larger ratio so both sides fit. A 1440x820 image gives rates 2 and 1, so 2 is
	/// picked and the image is shown as 720x410 with its aspect kept.
	/// </summary>
	private float getScaleRate(int width,int height){
		float rateWidth = width / 720.0f;
		float rateHeight = height / (820.0f );
		
		if(rateWidth>rateHeight){
			return rateWidth;
		}else{
			return rateHeight;
		}
	} 	

	
	public void showMap (string mapTag, Point heroPos, bool isShowTask, Point taskPos, OrderItem orderItem)
	{		
		// Sizes and names come from the area entry, so mapTag "010203" becomes "010200". mapTag
		// needs at least four characters.
		string tag = mapTag.Substring (0, 4) + "00";
		int width = gameManager.mapSizeDic [tag].width;
		int height = gameManager.mapSizeDic [tag].height;
		
		this.taskPos = taskPos;
		this.mapTag = mapTag;
		this.orderItem = orderItem;
		this.isShowTask = isShowTask;
		

		resObj = ResourceLoader.Load (ConstantController.MAP, "map_" + mapTag.Substring (0, 2), true) as GameObject;
		
 		if (resObj != null) {
			MyUtil.initOneObject(resObj,mapParent);
			
			UISprite s = resObj.GetComponent<UISprite>();
			s.spriteName = tag;
			s.MakePixelPerfect();
			scaleRate = getScaleRate(s.width,s.height);
			s.width =   (int)(s.width/scaleRate);
			s.height =  (int)(s.height/scaleRate);
			
			// The click box takes the scaled size, because OnMapClick derives the box's on-screen
			// origin from this size.
			mapClickBox.size = new Vector2(s.width,s.height);
			mapClickBox.center = Vector2.zero;
			mapClickBox.gameObject.transform.localPosition = Vector3.zero;
			
		} else {
			lbNoneTint.gameObject.SetActive (true);
			heroPosObj.SetActive (false);						
		}
		
		
		heroPosObj.transform.localPosition = getPositionByPoint (heroPos, width, height);
		if (isShowTask) {
			taskPosObj.SetActive (true);
			taskPosObj.transform.localPosition = getPositionByPoint (taskPos, width, height);
		} 
		
		// Substring(2,4) is the last four characters of the six-character tag, so "010000" counts
		// as a region map and "010200" as a city map.
		if(tag.Substring(2,4).Equals("0000")){
			mapTypeSprite.spriteName = "m3_4quyuditu";
			mapTypeLabel.text = "区域地图";
			
		}else{
			mapTypeSprite.spriteName = "m3_4chengshiditu";
			mapTypeLabel.text = "城市地图";
		}
		lbName.text = gameManager.mapSizeDic [tag].name+"地图";
		
	}
	
	public void showTaskPos ()
	{

	}
	
	//转为坐标
	public Vector3 getPositionByPoint (Point point, int width, int height)
	{
	
		// Integer pixels per grid cell across a 720-wide view. With width 60, zoom is 12, so
		// point.x 0 lands at -354, the centre of the leftmost cell. y falls as point.y grows
		// because grid rows count downward.
		int zoom = 720 / width;
		return new Vector3 (point.x * zoom - 360 + zoom / 2, -point.y * zoom + zoom * height / 2 - zoom / 2, 0);	
	}
	
	public void onClose ()
	{
		GameObject.Destroy(resObj);
		resObj = null;
		Resources.UnloadAsset(resObj);
		Resources.UnloadUnusedAssets();
		gameManager.uiController.closeSecondLayer ();
	}
	
	//寻路移动
	public void onTaskClick(){
		if(isShowTask){
			WalkTargetPlace.INSTANCE.mark(orderItem);
			gameManager.uiController.closeSecondLayer ();
			gameManager.uiController.StartCoroutine(gameManager.uiController.waitForCloseCollide(0.5f));
			
		}
	}
	
		#region 神行符标记
	public void OnClickMarkTeleport(){  
		string error = "当前地图不允许标记";
		
		if(ProhibitionFly(error)){
			return;	
		}
	MarkTeleportPostData postData = new MarkTeleportPostData ();
	postData.playerId = gameManager.dataManager.player.playerId + string.Empty;
	// Encodes the hero's spot as "tag:x,y", the form that OnClickFlyTo and MapUseTeleport parse
	// from player.markPosition.
	postData.markPosition = gameManager.grand.currMapWrapper.mapData.tag + ":" + gameManager.hero.currPos.x + "," + gameManager.hero.currPos.y;
	StartCoroutine (HttpHelper.markTeleport (this, postData, markTeleportFromWWW));		
	}
	private void markTeleportFromWWW(MarkTeleportReturnData returnData){
		UpdatePlayer updatePlayer = new UpdatePlayer();
		updatePlayer.UpdateData (returnData.data);
		GameObject prompt = gameManager.uiController.showPopup ("Prefabs/page/prompt");
		PromptShow pShow = prompt.GetComponentInChildren<PromptShow> ();
		string str = "已将当前位置设为标记点\n使用神行符可快速飞往";
		
		pShow.ShowAll(str, true);		
	}
	#endregion
	
	#region 回城符
	public void OnClickBackCtiy(){  
		string error = "目前地图不允许使用回城符";
		
		if(ProhibitionFly(error)){
			return ;	
		}

		//没有则提示
		if (!gameManager.dataManager.playerProps.ContainsKey ("dj_hcf")) {
			string str = "背包里没有回城符，请到商店购买";
			GameObject canvas = gameManager.uiController.showPopup ("Prefabs/page/prompt");
			PromptShow pShow = canvas.GetComponent<PromptShow> ();
			pShow.ShowAll (str, true);		
			return;
		}
		
		// birthPosition must be non-empty and its part before ':' a known map tag. The popup shows
		// that map's name wrapped in NGUI colour markup.
		if (!string.IsNullOrEmpty (dataManager.player.birthPosition) && gameManager.mapSizeDic.ContainsKey (dataManager.player.birthPosition.Split(':') [0])) {
			string str = UsePropType.BACKCITY + "[ff4400]" + gameManager.mapSizeDic [dataManager.player.birthPosition.Split(':') [0]].name + "[-] ";
			GameObject canvas = gameManager.uiController.showPopup ("Prefabs/page/ConfirmRecruit");
			canvas.AddComponent ("MapUseBackCity");		
			canvas.GetComponent<MapUseBackCity> ().ShowAll (str);		
		} else {
			string str = "回城" + WarningInterface.MAP_NULL;
			GameObject canvas = gameManager.uiController.showPopup ("Prefabs/page/prompt");
			PromptShow pShow = canvas.GetComponent<PromptShow> ();
			pShow.ShowAll (str, true);	
		}
	}
	#endregion 回城符
	#region 瞬移符
	public void OnClickFlyTo(){ 
		string error = "目前地图不允许使用神行符";
		if (ProhibitionFly(error)) {
			return ;
		}
		
		string markFlyPos = dataManager.player.markPosition;
		if(string.IsNullOrEmpty(markFlyPos)){
			string str ="目前没有标记,不能飞往";
			GameObject canvas = gameManager.uiController.showPopup ("Prefabs/page/prompt");
			PromptShow pShow = canvas.GetComponent<PromptShow> ();
			pShow.ShowAll (str, true);	
			return ;
		}
		
		// A missing key or a count of zero or less both show the shop prompt. The key check runs
		// first, so the indexer is never reached with a missing key.
		if (!gameManager.dataManager.playerProps.ContainsKey ("dj_sxf") || gameManager.dataManager.playerProps["dj_sxf"].num <= 0) {
			string str = "背包里没有神行符，请到商店购买";
			GameObject canvas = gameManager.uiController.showPopup ("Prefabs/page/prompt");
			PromptShow pShow = canvas.GetComponent<PromptShow> ();
			pShow.ShowAll (str, true);	
			return;
		}
		
		 // Reduced to its area tag, so "010203:5,7" becomes "010200" for the name lookup.
		 // MapUseTeleport rereads the full mark itself.
		 markFlyPos = markFlyPos.Substring(0,4)+"00";
		if(gameManager.mapSizeDic.ContainsKey(markFlyPos)){
			
			markFlyPos = UsePropType.TELEPROT + "[ff4400]" + gameManager.mapSizeDic[markFlyPos].name + "[-] ";
		}else{
			Debug.Log(markFlyPos+"跳了出去了标记点出错");
			string str = "标记点出错,请从新标记";
			GameObject canvas = gameManager.uiController.showPopup ("Prefabs/page/prompt");
			PromptShow pShow = canvas.GetComponent<PromptShow> ();
			pShow.ShowAll (str, true);	
			return ;
		}
		
		GameObject stcanvas = gameManager.uiController.showPopup ("Prefabs/page/ConfirmRecruit");
		stcanvas.AddComponent ("MapUseTeleport");		
		stcanvas.GetComponent<MapUseTeleport> ().ShowAll (markFlyPos);	
		
	}
	#endregion
 
	//是否禁止飞行
	 private  bool ProhibitionFly(string s)
	{
		// Only a value of "1" blocks the action with a prompt. Null or any other value lets it
		// proceed silently.
		if(gameManager.grand.currMapWrapper.mapData.forbidFly!=null){
			if(gameManager.grand.currMapWrapper.mapData.forbidFly=="1" || gameManager.grand.currMapWrapper.mapData.forbidFly.Equals("1")){		
				GameObject canvas = gameManager.uiController.showPopup ("Prefabs/page/prompt");
				PromptShow pShow = canvas.GetComponent<PromptShow> ();
				pShow.ShowAll (s, true);		
				
				return true;
			}
		}
		return false;
	}
	
	//点击地图画面触发角色移动
	public  void OnMapClick(){
		if(isShowTask){
			return ;
		}
		// Maps the touch, in pixels from the bottom-left, onto a 720x1280 reference screen. A tap
		// at (540, 960) on a 1080x1920 screen becomes (360, 640).
		Vector3 localPos= new Vector2(UICamera.lastTouchPosition.x*720f/Screen.width, UICamera.lastTouchPosition.y*1280f/Screen.height);
		Debug.Log("pos "+localPos.x +" , "+localPos.y +" , "+ localPos.z);
		// The map box sits centred horizontally and 135 units above vertical centre, so these two
		// values give its bottom-left corner in reference units.
		float originx =(720f - mapClickBox.size.x)/2f;
		float originy =(1280f - mapClickBox.size.y)/2f + 135f;
		
		Debug.Log("o pos "+originx +" , "+originy );
		//把点击屏幕部分转化为scale=1地图上的绝对坐标
		float absx=localPos.x -originx;
		float absy=localPos.y - originy;
		
		
		//mapClickBox的宽高是实际地图的scale之后的宽高
		//根据比将absx和absy缩放到原始地图中
		Point destinationPoint=new Point();
		
		
		// Normalises the current map tag to its area tag ending in "00", matching the mapSizeDic
		// keys used by showMap.
		string key= gameManager.grand.currMapWrapper.mapData.tag;
		if(!key.EndsWith("00")){
			key=key.Substring(0,key.Length-2)+"00";
		}
		
			// Scales box offsets to grid cells. In a 720x410 box for a 60x34 grid, absx 360 gives
			// x = 30. y is flipped because rows count from the top, so absy 0 gives y = 33.
			destinationPoint.x=(int)(absx*gameManager.mapSizeDic[key].width/mapClickBox.size.x);
			destinationPoint.y=gameManager.mapSizeDic[key].height- (int)(absy*gameManager.mapSizeDic[key].height/mapClickBox.size.y)-1;
			
			Path path=gameManager.hero.getAutoWalkPath(destinationPoint);
			// A null or empty path means the point cannot be reached; the prompt shows and the
			// page stays open.
			if(path==null ||path.isNull()){
					GameObject prompt = gameManager.uiController.showPopup ("Prefabs/page/prompt");
					PromptShow pShow = prompt.GetComponent<PromptShow> ();
					pShow.ShowAll("点击区域不可抵达", true);		
					return ;
			}
				
			
			// The tapped cell on the area map becomes a walk target, marked the same way as in
			// onTaskClick.
			OrderItem aim = new OrderItem();
			aim.mapCityPos=new MapPos();
			
			aim.mapCityPos.tag=key;
			aim.mapCityPos.point=destinationPoint;
			WalkTargetPlace.INSTANCE.mark(aim);
			gameManager.uiController.closeSecondLayer ();
			gameManager.uiController.StartCoroutine(gameManager.uiController.waitForCloseCollide(0.5f));
		

	}
}
