/*
 * Builds and maintains the tiled field map for the current player. On Start it spawns the leader
 * hero and then builds the map. Building loads the event JSON, then the layout JSON that the event
 * names, and creates bg1, bg2, fg1 and fg2 sprites into per-cell lists, along with the barrier
 * grid and NPCs. Only a window of cells around the hero is switched on; startX..endX and
 * startY..endY record that window. updateMapWhenHeroMove slides the window one column or row per
 * step, and updateMapObjectState then shows or hides the layered objects by pixel overlap.
 * getBarrierArray merges the static barriers with the cells taken by visible NPCs.
 */
using System;
using System.Collections.Generic;
using LitJson;
using Nortadex.Hero;
using Nortadex.Map;
using Nortadex.Util;
using UnityEngine;
using Nortadex.Page;

public class Grand : ManagerFinder {				
	/// <summary>
	/// Indexed [row, column]. Element 0 is the bg1 tile, which the window code switches on and off.
	/// Elements 1 and up are bg2, fg1 and fg2 objects in creation order, which updateMapObjectState
	/// toggles.
	/// </summary>
	public List<GameObject>[,] grandObjects;
	/// <summary>
	/// Static barrier values for each row, read as barriers[row][column] and copied from the flat
	/// map.barrier list.
	/// </summary>
	public List<List<int>> barriers;
	public GameObject mapJumpEffect;
	public MapWrapper currMapWrapper;
	private GameObject backgroundParent;
    private GameObject background2Parent;
	public GameObject foregroundParent;
	public GameObject buildingParent;
	public GameObject heroParent;
	/// <summary>
	/// Controllers for every NPC of the current map, including hidden ones. destroyPrevNpc destroys
	/// their objects and clears the list.
	/// </summary>
	public List<NpcController> npcs;

    private CameraController cameraController;
    private UICamera camera;
    public GameObject mapIntoTip;

    /// <summary>
    /// Largest fg1/fg2 sprite width seen while building, in pixels; it is then converted to cells
    /// as pixels / unit width + 1.
    /// </summary>
    private int objectMaxWidth;
    private int objectMaxHeight;
    private int __SIZE;
    /// <summary>
    /// Half-extents of the active cell window. They are reset in initMapWithTag, scaled on zoomed
    /// maps, and incremented by one after the camera reset.
    /// </summary>
    private int __MIN_SIZE_H__;
    private int __MIN_SIZE_V__;
    /// <summary>
    /// Inclusive cell bounds of the active window. updateMapWhenHeroBirth sets them, and
    /// _updateMapWhenHeroMove shifts them one step at a time.
    /// </summary>
    public int startX;
    public int endX;
    public int startY;
    public int endY;

	public void startJumpEffect()
	{
	}
	
	public void closeJumpEffect()
	{
	}

    /// <summary>
    /// The camera components are fetched first because initData reaches initMapWithTag, which uses
    /// both of them.
    /// </summary>
    void Start()
    {
        camera = GetComponentInChildren<UICamera>();
        cameraController = GetComponentInChildren<CameraController>();
        
        initData();
		closeJumpEffect ();
    }

    /// <summary>
    /// Reads the map event JSON from TextData/mapEvent/&lt;fileName&gt;.
    /// </summary>
    MapData getMapData(string fileName)
    {
        string mapString = ResourceLoader.textLoad ("TextData/mapEvent/" + fileName);
        return JsonMapper.ToObject<MapData> (mapString);
    }

    /// <summary>
    /// Two-step load: the event data's mapTag names the layout file under TextData/mapData, so
    /// several event files can share one layout.
    /// </summary>
    MapWrapper getMapWrapper(string fileName)
    {
        MapData mapData = getMapData(fileName);
        string mapBaseDataString = ResourceLoader.textLoad ("TextData/mapData/" + mapData.mapTag);
        MapBaseData mapBaseData = JsonMapper.ToObject<MapBaseData> (mapBaseDataString);
        return new MapWrapper { mapBaseData = mapBaseData, mapData = mapData};
    }

    /// <summary>
    /// Replaces the hero object with one for player.leaderHero. The animation prefix is
    /// standPrefix, or upPrefix when standPrefix is null or empty. The starting frame is that
    /// prefix plus "_01". The heroInfoDict lookup throws if leaderHero has no entry.
    /// cameraController.hero is cleared before the old hero is destroyed and is set again at the
    /// end.
    /// </summary>
    public void changeHero()
    {
        //为了重新设置相机
        if (gameManager.hero != null)
        {
            cameraController.hero = null;
            Destroy(gameManager.hero.gameObject);
        }

        GameObject hero = Instantiate(Resources.Load("Prefabs/npc")) as GameObject;
        MyUtil.initOneObject(hero, heroParent);
        HeroInfo heroInfo = gameManager.heroInfoDict[gameManager.dataManager.player.leaderHero];
        hero.name = gameManager.dataManager.player.leaderHero;
        HeroController heroController = hero.AddComponent<HeroController>();
        heroController.heroInfo = heroInfo;

        // The sprite resource is named by leaderHero itself, whereas NPCs use
        // heroInfo.standardImage.
        GameObject heroSprite = ResourceLoader.Load(ConstantController.HERO, gameManager.dataManager.player.leaderHero, true) as GameObject;
        MyUtil.initOneObject(heroSprite, hero);
        heroSprite.AddComponent("UISpriteAnimation");
        heroSprite.GetComponent<UISpriteAnimation>().framesPerSecond = 6;

        EpigoneController npcController = hero.GetComponent<HeroController>();
        npcController.spriteAnimation = hero.GetComponentInChildren<UISpriteAnimation>();
        if (heroInfo.standPrefix == null || heroInfo.standPrefix.Equals(string.Empty))
        {
            npcController.spriteAnimation.namePrefix = heroInfo.upPrefix;
            hero.GetComponentInChildren<UISprite>().spriteName = heroInfo.upPrefix + "_01";
        }
        else
        {
            npcController.spriteAnimation.namePrefix = heroInfo.standPrefix;
            hero.GetComponentInChildren<UISprite>().spriteName = heroInfo.standPrefix + "_01";
        }

        // gameManager.hero must be set here, because initMapWithTag ends by placing and
        // configuring it.
        gameManager.hero = hero.GetComponent<HeroController>();
        gameManager.hero.gameObject.GetComponentInChildren<UISprite>().gameObject.name = gameManager.dataManager.player.leaderHero;
        cameraController.hero = hero;
    }

    /// <summary>
    /// Spawns the hero, clears any previous map, and opens the map named by the saved position. It
    /// falls back to the birth position when recordPosition is null.
    /// </summary>
    void initData()
    {
        changeHero();

        //独立设置计时器
		float watchStart = Time.realtimeSinceStartup;
        Debug.LogWarning("-----Grand initData----start--- ");
        destroyPrevMap();
        if (gameManager.dataManager.player.recordPosition != null)
        {
			
            // The position text is split on ':'. Segment 0 is the map tag, and segment 1 goes to
            // the Point string constructor; any further segments are ignored.
            string[] ss = gameManager.dataManager.player.recordPosition.Split(':');
            initMapWithTag(ss[0], new Point(ss[1]), RoleDir.DOWN);
        }
        else
        {
			
            Debug.Log("传过来的坐标！！！！" + gameManager.dataManager.player.birthPosition);
            string[] ss = gameManager.dataManager.player.birthPosition.Split(':');
            initMapWithTag(ss[0], new Point(ss[1]), RoleDir.DOWN);
        }
		
        Debug.LogWarning("-----Grand initData------- " +(Time.realtimeSinceStartup - watchStart));
    }

	/// <summary>
	/// Picks the atlas for one tile name. If DataManager has tiled data for the name, its atlas is
	/// loaded on first use from the scene prefab named td.pic and cached on td, so later calls
	/// reuse it. Names without tiled data fall back to the common atlas passed in.
	/// </summary>
	private UIAtlas getAtlas(UIAtlas commonalts, string bgtiled){
		TiledData td = mmvc.manager.DataManager.instance.getTiledData(bgtiled);
		if(td != null){
			if(td.atlas == null){
				GameObject go = ResourceLoader.Load(ConstantController.SCENE, td.pic, false) as GameObject;
				td.atlas = go.GetComponent<UISprite>().atlas;
				return td.atlas;
			}else{
				return td.atlas;
			}
		}else{
			return commonalts;
		}
	}
    //初始化当前地图
    public void initMapWithTag(string tag, Point heroBirthPoint, RoleDir dir)
    {
		gameObject.SetActive(true);
        // Reset because the fg passes below only ever raise these values.
        objectMaxWidth = 0;
        objectMaxHeight = 0;
        currMapWrapper = getMapWrapper(tag);

		// Base window sizes are reset on every call because the zoom branch below scales them in
		// place.
		__SIZE = 12;
		__MIN_SIZE_H__ = 5;
		__MIN_SIZE_V__ = 6;
		// Tags ending in "00", which includes "0000", show the entry banner with the map name,
		// fading its alpha from 0 to 1 over one second.
		if(tag.EndsWith("0000") || tag.EndsWith("00")){
			mapIntoTip.SetActive(true);
			mapIntoTip.GetComponentInChildren<UILabel>().text = "进入" + currMapWrapper.mapData.mapName + " 地图" ;
			TweenAlpha ta = TweenAlpha.Begin(mapIntoTip, 1f, 1);
			ta.from = 0;
			ta.SetOnFinished(delegate {
				TweenAlpha tar = TweenAlpha.Begin(mapIntoTip, 1f, 0);
				ta.from = 1;
				ta.SetOnFinished(delegate {
					mapIntoTip.SetActive(false);
				});
			});
		}else{
			mapIntoTip.SetActive(false);
		}
        
        //根据地图调整镜头
		Debug.Log("map tag is " + tag + " " + currMapWrapper.mapBaseData.mapType);
		// Tags ending in "0000" zoom out to an orthographic size of 1.2 and widen the window to
		// match. 12 becomes (int)14.4 = 14, H becomes (int)6.0 + 1 = 7, and V becomes (int)7.2 + 1
		// = 8. Other maps keep 12, 5 and 6 at size 1.
		if(tag.EndsWith("0000")){
			float size = 1.2f;
			camera.camera.orthographicSize = size;

			__SIZE = (int)(__SIZE * size);
            __MIN_SIZE_H__ = (int)(__MIN_SIZE_H__ * size) + 1;
            __MIN_SIZE_V__ = (int)(__MIN_SIZE_V__ * size) + 1;
		}else{
			camera.camera.orthographicSize = 1;
		}
        // The camera receives the sizes before the increment below. The active window is therefore
        // one cell wider on each side than the camera's value: 13 x 15 cells on normal maps and 17
        // x 19 on zoomed ones.
        cameraController.resetCamera(__MIN_SIZE_H__, __MIN_SIZE_V__);
		
        __MIN_SIZE_H__ ++;
		__MIN_SIZE_V__ ++;
		
        int mapWidth = currMapWrapper.mapBaseData.map.width;
        int mapHeight = currMapWrapper.mapBaseData.map.height;
        // Maps taller than twice the vertical half-size (14 rows normally, 18 when zoomed) get a
        // different camera offset.
        if (mapHeight > 2 * __MIN_SIZE_V__)
        {
            camera.camera.transform.localPosition = new Vector3(0, -55, 0);
        }else{
            camera.camera.transform.localPosition = new Vector3(0, 10, 0);
        }

        //启动背景音乐
        musicManager.enterMap((MapMusicType)currMapWrapper.mapData.mapMusicType);
        backgroundParent = Instantiate(Resources.Load("Prefabs/backgroundParent")) as GameObject;
        MyUtil.initOneObject(backgroundParent, gameObject);
        // A second panel with depth 1, so bg2 sprites draw over bg1.
        background2Parent = Instantiate(backgroundParent) as GameObject;
        MyUtil.initOneObject(background2Parent, gameObject);
        background2Parent.GetComponent<UIPanel>().depth = 1;
        //创建新地图相关信息
        int index = 0;
        // getPrefabName returns the same name for every map. That prefab is the template for bg2,
        // fg1 and fg2 sprites, and its atlas is the fallback atlas.
        string preFabName = currMapWrapper.mapBaseData.getPrefabName();
        GameObject ggc = ResourceLoader.Load(ConstantController.SCENE, preFabName, false) as GameObject;
        UIAtlas baseatlas = ggc.GetComponent<UISprite>().atlas;
        GameObject grandRoot = (GameObject)Resources.Load("Prefabs/grandRoot");

        // Indexed [row, column]. A cell stays null when its bg1 entry is blank; the bg2 and fg1
        // passes then throw on such a cell.
        grandObjects = new List<GameObject>[mapHeight, mapWidth];
        //bg1 bg2都是背景图，不需要depth进行排序
        for (int i = 0; i < mapHeight; i++)
        {
            for (int j = 0; j < mapWidth; j++)
            {
				
                // Each layer list is flat and row-major, so index equals i * mapWidth + j; with
                // width 20, cell (row 2, column 3) is entry 43. Entries that are null, empty or a
                // single space are blank and create nothing, but index still advances.
                string name = currMapWrapper.mapBaseData.map.bg1[index];
                if (string.IsNullOrEmpty(name) || name.Equals(" "))
                {
                    index++;
                    continue;
                }
                
                GameObject item = Instantiate(grandRoot) as GameObject;
                MyUtil.initOneObject(item, backgroundParent);
                // Rows count downward from the top. y = (mapHeight - i) * unitHeight, so with 10
                // rows and unit height 32, row 0 sits at y = 320 and row 9 at y = 32.
                item.transform.localPosition = new Vector3(j * currMapWrapper.mapBaseData.description.mapUnitWidth, (mapHeight - i) * currMapWrapper.mapBaseData.description.mapUnitHeight, 0);
                item.GetComponent<OnGrandClick>().currPos = new Point(j, i);
                UISprite itemSpite = item.GetComponent<UISprite>();
                itemSpite.atlas = getAtlas(baseatlas, name);
                itemSpite.spriteName = name;
				// bg1 tiles are forced to 74 x 74 whatever the unit size; the other layers use
				// MakePixelPerfect.
				itemSpite.width = 74;
				itemSpite.height = 74;
                // Everything starts inactive. Window activation and updateMapObjectState switch
                // objects on later.
                item.SetActive(false);
                grandObjects[i, j] = new List<GameObject>();
                grandObjects[i, j].Add(item);
                index++;
            }
        }
        index = 0;
        for (int i = 0; i < mapHeight; i++)
        {
            for (int j = 0; j < mapWidth; j++)
            {
                string name = currMapWrapper.mapBaseData.map.bg2[index];
                if (string.IsNullOrEmpty(name) || name.Equals(" "))
                {
                    index++;
                    continue;
                }
                GameObject item = Instantiate(ggc) as GameObject;
                UISprite itemSpite = item.GetComponent<UISprite>();
                itemSpite.depth = 1;
                itemSpite.atlas = getAtlas(baseatlas, name);
                itemSpite.spriteName = name;
                itemSpite.MakePixelPerfect();
                item.transform.parent = background2Parent.transform;
                item.transform.localScale = Vector3.one;
                item.transform.localEulerAngles = Vector3.zero;
                item.transform.localPosition = new Vector3(j * currMapWrapper.mapBaseData.description.mapUnitWidth, (mapHeight - i) * currMapWrapper.mapBaseData.description.mapUnitHeight, 0);
                item.SetActive(false);
                grandObjects[i, j].Add(item);
                index++;
            }
        }

        // Building sprites go under foregroundParent in their own container, which destroyPrevMap
        // removes.
        buildingParent = Instantiate(Resources.Load("Prefabs/buildingParent")) as GameObject;
        MyUtil.initOneObject(buildingParent, foregroundParent);
        index = 0;
       
        for (int i = 0; i < mapHeight; i++)
        {
            for (int j = 0; j < mapWidth; j++)
            {
                string name = currMapWrapper.mapBaseData.map.fg1[index];
                if (string.IsNullOrEmpty(name) || name.Equals(" "))
                {
                    index++;
                    continue;
                }
                GameObject item = Instantiate(ggc) as GameObject;
                UISprite itemSpite = item.GetComponent<UISprite>();
                // Depth grows by 3 per row, so lower rows draw over upper ones. fg2 depth 3 * (d +
                // 1) + 1 slots between rows. For example, d = 3 gives 13, which is above row 4's
                // fg1 (12) and below row 5's (15).
                itemSpite.depth = i * 3;
                itemSpite.atlas = getAtlas(baseatlas, name);
                itemSpite.spriteName = name;
                itemSpite.MakePixelPerfect();
                if (itemSpite.width > objectMaxWidth)
                {
                    objectMaxWidth = itemSpite.width;
                }
                if (itemSpite.height > objectMaxHeight)
                {
                    objectMaxHeight = itemSpite.height;
                }
                item.transform.parent = buildingParent.transform;
                item.transform.localScale = Vector3.one;
                item.transform.localEulerAngles = Vector3.zero;
                item.transform.localPosition = new Vector3(j * currMapWrapper.mapBaseData.description.mapUnitWidth, (mapHeight - i) * currMapWrapper.mapBaseData.description.mapUnitHeight, 0);
                item.SetActive(false);
                grandObjects[i, j].Add(item);
                index++;
            }
        }

        // fg2 is a sparse list with explicit cells. Each image joins the object list at [y, x],
        // which needs that cell's bg1 entry to be non-blank.
        foreach (DepthImage depthImage in currMapWrapper.mapBaseData.map.fg2)
        {
            GameObject item = Instantiate(ggc) as GameObject;
            UISprite itemSpite = item.GetComponent<UISprite>();
            itemSpite.depth = 3 * (depthImage.depth + 1) + 1;
            itemSpite.spriteName = depthImage.name;
            itemSpite.atlas = getAtlas(baseatlas, depthImage.name);
            itemSpite.MakePixelPerfect();
            if (itemSpite.width > objectMaxWidth)
            {
                objectMaxWidth = itemSpite.width;
            }
            if (itemSpite.height > objectMaxHeight)
            {
                objectMaxHeight = itemSpite.height;
            }
            item.transform.parent = buildingParent.transform;
            item.transform.localScale = Vector3.one;
            item.transform.localEulerAngles = Vector3.zero;
            item.transform.localPosition = new Vector3(depthImage.x * currMapWrapper.mapBaseData.description.mapUnitWidth, (mapHeight - depthImage.y) * currMapWrapper.mapBaseData.description.mapUnitHeight, 0);
            item.SetActive(false);
            grandObjects[depthImage.y, depthImage.x].Add(item);
        }
        // Converts pixels to whole cells, rounding up past any remainder. With a unit width of 64,
        // 150 px becomes 150 / 64 + 1 = 3.
        if (objectMaxWidth > 0)
        {
            objectMaxWidth = objectMaxWidth / currMapWrapper.mapBaseData.description.mapUnitWidth + 1;
        }
        if (objectMaxHeight > 0)
        {
            objectMaxHeight = objectMaxHeight / currMapWrapper.mapBaseData.description.mapUnitHeight + 1;
        }
        index = 0;
        // Rebuilt on every map load, row by row, using the same row-major index as the sprite
        // layers.
        barriers = new List<List<int>>();
        for (int i = 0; i < mapHeight; i ++)
        {
            List<int> item = new List<int>();
            for (int j = 0; j < mapWidth; j ++)
            {
                item.Add(currMapWrapper.mapBaseData.map.barrier[index]);
                index++;
            }
            barriers.Add(item);
        }

        npcs = new List<NpcController>();
        foreach (Npc iNpc in currMapWrapper.mapData.npcs)
        {
			GameObject herogameObject = Instantiate(Resources.Load("Prefabs/npc")) as GameObject;
            herogameObject.name = iNpc.heroTag;
			
            MyUtil.initOneObject(herogameObject, heroParent);
            // Throws if heroCode has no HeroInfo entry. The animation falls back to downPrefix
            // here, whereas the leader hero falls back to upPrefix.
            HeroInfo heroInfo = gameManager.heroInfoDict[iNpc.heroCode];
			NpcController npc = herogameObject.AddComponent<NpcController>();
            npc.heroInfo = heroInfo;

            GameObject spritePart = ResourceLoader.Load(ConstantController.HERO, heroInfo.standardImage, true) as GameObject;
            MyUtil.initOneObject(spritePart, herogameObject);
            spritePart.AddComponent<UISpriteAnimation>().framesPerSecond = 6;

			NpcController npcController = npc.GetComponent<NpcController>();
			npcController.spriteAnimation = npc.GetComponentInChildren<UISpriteAnimation>();
			if (heroInfo.standPrefix == null || heroInfo.standPrefix.Equals(string.Empty))
			{
				npcController.spriteAnimation.namePrefix = heroInfo.downPrefix;
				herogameObject.GetComponentInChildren<UISprite>().spriteName = heroInfo.downPrefix + "_01";
			}
			else
			{
				npcController.spriteAnimation.namePrefix = heroInfo.standPrefix;
				herogameObject.GetComponentInChildren<UISprite>().spriteName = heroInfo.standPrefix + "_01";
			}
			// The NPC object is named by heroTag, and its sprite child by heroCode.
			npc.gameObject.GetComponentInChildren<UISprite>().gameObject.name = iNpc.heroCode;

            npcController.npc = iNpc;
            // Only NPCs whose task conditions pass are activated and given birth(). Hidden ones
            // are still added to npcs, and getBarrierArray skips them.
            if (gameManager.taskExecutor.isShouldShowNpc(iNpc.showConditionTask, iNpc.disapperConditionTask))
            {
                herogameObject.SetActive(true);
                npcController.birth();
            }
            else
            {
                herogameObject.SetActive(false);
            }
            npcs.Add(npcController);
        }
        //当然，也需要调整设置主角的位置
        updateMapWhenHeroBirth(heroBirthPoint.x, heroBirthPoint.y);
		gameManager.hero.initRandomMineFight();
        gameManager.hero.setBirthPlace(heroBirthPoint, dir, true);
		gameManager.hero.setDepth();
        gameManager.hero.posCountForRandomFight = 1;
        gameManager.uiController.onPlayerIntoGame();
    }

    /// <summary>
    /// Centres a window of 2 * H + 1 columns and 2 * V + 1 rows on (x, y), clamped to the map
    /// edges. Example with H = 6 and width 30: x = 2 gives -4..8, clamped to 0..12; x = 28 gives
    /// 22..34, clamped to 17..29. On maps narrower than the window, the start can still go
    /// negative, and the loops skip those indices.
    /// </summary>
    public void updateMapWhenHeroBirth(int x, int y)
    {
        int startHor = x - __MIN_SIZE_H__;
        int endHor = x + __MIN_SIZE_H__;
        if (startHor < 0)
        {
            startHor = 0;
            endHor = __MIN_SIZE_H__ * 2;
        }
        if (endHor > currMapWrapper.mapBaseData.map.width - 1)
        {
            endHor = currMapWrapper.mapBaseData.map.width - 1;
            startHor = endHor - __MIN_SIZE_H__ * 2;
        }
        int startVert = y - __MIN_SIZE_V__;
        int endVert = y + __MIN_SIZE_V__;
        if (startVert < 0)
        {
            startVert = 0;
            endVert = __MIN_SIZE_V__ * 2;
        }
        if (endVert > currMapWrapper.mapBaseData.map.height - 1)
        {
            endVert = currMapWrapper.mapBaseData.map.height - 1;
            startVert = endVert - __MIN_SIZE_V__ * 2;
        }
        startX = startHor; endX = endHor; startY = startVert; endY = endVert;
        for (int i = startVert; i <= endVert; i++)
        {
            if (i < 0 || i >= currMapWrapper.mapBaseData.map.height)
            {
                continue;
            }
            for (int j = startHor; j <= endHor; j++)
            {
                if (j < 0 || j >= currMapWrapper.mapBaseData.map.width)
                {
                    continue;
                }
                // Cells whose bg1 entry was blank hold null and are skipped. Only element 0 is
                // switched on here; the layered objects are handled by updateMapObjectState.
                if (grandObjects[i, j] != null)
                {
                    grandObjects[i, j][0].SetActive(true);
                }
            }
        }
        updateMapObjectState(x, y);
    }

    /// <summary>
    /// Both parameters are overwritten from the window fields, so callers pass anything. The method
    /// walks every cell column by column, with x2 and y2 holding that cell's running pixel offset
    /// and y2 reset at each column. Objects from index 1 up are shown only when their sprite
    /// reaches into the window: x2 + width &gt; x and y2 - height &lt; ey. They are hidden whenever
    /// x2 &gt; ex or y2 &lt; y. Example with both units 64 and startX 2: x = 128, so a column 1
    /// object 100 px wide passes, since 64 + 100 &gt; 128.
    /// </summary>
    private void updateMapObjectState(int x, int y)
    {
        float watchStart = Time.realtimeSinceStartup;
        int unit_width = currMapWrapper.mapBaseData.description.mapUnitWidth;
        int unit_height = currMapWrapper.mapBaseData.description.mapUnitHeight;
		int map_width = gameManager.grand.currMapWrapper.mapBaseData.map.width;
		int map_height = gameManager.grand.currMapWrapper.mapBaseData.map.height;
        x = startX * unit_width; y = startY * unit_height;
        int ex = endX * unit_width;
        int ey = endY * unit_height;
        int x2 = 0, y2 = 0;
		for(int j = 0; j < map_width; ++ j){
			for(int i = 0; i < map_height; ++ i){
				for(int o = 1; grandObjects[i,j] != null && o < grandObjects[i,j].Count; ++ o){
					GameObject go = grandObjects[i, j][o];
					if(x2 > ex || y2 < y){
						go.SetActive(false);
					}else{
						UISprite us = go.GetComponent<UISprite>();
						if(x2 + us.width > x && y2 - us.height < ey){
							go.SetActive(true);
						}else{
							go.SetActive(false);
						}
					}
				}
				y2 += unit_width;
			}
			x2 += unit_height;
			y2 = 0;
		}
    }
    /// <summary>
    /// Shifts the window one column (horizontal) or one row (vertical) in the direction of the
    /// step. The shift happens only while the hero's old cell is the window's centre, so near
    /// clamped edges the window stays put. Example: window 4..16 with the hero at 10 stepping
    /// right. Column 4's bg1 tiles turn off, column 17's turn on, and the window becomes 5..17.
    /// Nothing changes if either column falls outside the map.
    /// </summary>
    private void _updateMapWhenHeroMove(Point oldPoint, Point newPoint, int horizontal, int vertical)
    {
        if (horizontal != 0)
        {
            if (oldPoint.x - startX != endX - oldPoint.x)
            {
                return;
            }
            int cleanRow = horizontal < 0 ? endX : startX;
            int showRow = horizontal < 0 ? startX - 1 : endX + 1;
            if (cleanRow < 0 || cleanRow >= gameManager.grand.currMapWrapper.mapBaseData.map.width || showRow < 0 || showRow >= gameManager.grand.currMapWrapper.mapBaseData.map.width)
            {
                return;
            }
            if (horizontal < 0)
            {
                startX--;
                endX--;
            }
            else
            {
                startX++;
                endX++;
            }
            for (int i = startY; i <= endY; i++)
            {
                if (i < 0 || i >= gameManager.grand.currMapWrapper.mapBaseData.map.height)
                {
                    continue;
                }
                if (grandObjects[i, cleanRow] != null)
                {
                    grandObjects[i, cleanRow][0].SetActive(false);
                }
                if (grandObjects[i, showRow] != null)
                {
                    grandObjects[i, showRow][0].SetActive(true);
                }
            }
            updateMapObjectState(0, 0);
        }else if (vertical != 0)
        {
            if (oldPoint.y - startY != endY - oldPoint.y)
            {
                return;
            }
            int cleanRow = vertical < 0 ? endY : startY;
            int showRow = vertical < 0 ? startY - 1 : endY + 1;
            if (cleanRow < 0 || cleanRow >= gameManager.grand.currMapWrapper.mapBaseData.map.height || showRow < 0 || showRow >= gameManager.grand.currMapWrapper.mapBaseData.map.height)
            {
                return;
            }
            if (vertical < 0)
            {
                startY--;
                endY--;
            }
            else
            {
                startY++;
                endY++;
            }
            for (int i = startX; i <= endX; i++)
            {
                if (i < 0 || i >= gameManager.grand.currMapWrapper.mapBaseData.map.width)
                {
                    continue;
                }
                if (grandObjects[cleanRow, i] != null)
                {
                    grandObjects[cleanRow, i][0].SetActive(false);
                }
                if (grandObjects[showRow, i] != null)
                {
                    grandObjects[showRow, i][0].SetActive(true);
                }
            }
            updateMapObjectState(0, 0);
        }
    }

    /// <summary>
    /// Only single-cell steps move the window. A diagonal step runs the horizontal shift and then
    /// the vertical one, and larger jumps change nothing.
    /// </summary>
    public void updateMapWhenHeroMove(Point oldPoint, Point newPoint)
    {
        if (newPoint.x - oldPoint.x == 1)
        {
            _updateMapWhenHeroMove(oldPoint, newPoint, 1, 0);
        }else if(newPoint.x - oldPoint.x == -1)
        {
            _updateMapWhenHeroMove(oldPoint, newPoint, -1, 0);
        }

        if (newPoint.y - oldPoint.y == 1)
        {
            _updateMapWhenHeroMove(oldPoint, newPoint, 0, 1);
        }
        else if (newPoint.y - oldPoint.y == -1)
        {
            _updateMapWhenHeroMove(oldPoint, newPoint, 0, -1);
        }
    }

    /// <summary>
    /// Destroys the NPCs and the three layer containers along with all their children. grandObjects
    /// keeps references to the destroyed objects until initMapWithTag replaces it. The fields are
    /// nulled so that a repeat call skips them.
    /// </summary>
    public void destroyPrevMap()
    {
        destroyPrevNpc();
        if (backgroundParent != null)
        {
            Destroy(backgroundParent);
            this.backgroundParent = null;
        }
        if (background2Parent != null)
        {
            Destroy(background2Parent);
            this.background2Parent = null;
        }
        if (buildingParent != null)
        {
            Destroy(buildingParent);
            this.buildingParent = null;
        }
    }

    /// <summary>
    /// Works through gameManager.grand rather than this, and empties the list after destroying each
    /// object.
    /// </summary>
    void destroyPrevNpc()
    {
        for (int i = 0; i < gameManager.grand.npcs.Count; i++)
        {
            Destroy(gameManager.grand.npcs[i].gameObject);
        }
        gameManager.grand.npcs.Clear();
    }

    /// <summary>
    /// Returns a fresh [row, column] copy of the barriers, so callers can change it freely. Each
    /// active NPC marks its current cell (currPos.y, currPos.x) as 1, and also its nextPoint (row,
    /// col) when one is set.
    /// </summary>
    public int[,] getBarrierArray()
    {
        int col = gameManager.grand.currMapWrapper.mapBaseData.map.width;
        int row = gameManager.grand.currMapWrapper.mapBaseData.map.height;
        int[,] ret = new int[row, col];
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < col; j++)
            {
                ret[i, j] = gameManager.grand.barriers[i][j];
            }
        }
        foreach (var npc in gameManager.grand.npcs)
        {
			if(npc.gameObject.activeSelf){
				ret [npc.currPos.y, npc.currPos.x] = 1;
				if (npc.nextPoint != null)
				{
					ret [npc.nextPoint.row, npc.nextPoint.col] = 1;
				}
			}
        }
        return ret;
    }
}
