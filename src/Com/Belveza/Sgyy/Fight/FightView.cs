/*
 * Runs the battle screen by turning fight actions from the shared FightLogic, delivered through
 * EventCtl, into hero animations, HUD updates and broadcasts of damage, buff and rage events.
 * event_fightAction handles each action by type: it builds the lineup, plays an attack chain whose
 * callbacks end in doAttackAction, or starts a new turn with logic.fightByTurn. Awake links the
 * view to FightLogic before Start uses it. OnEnable and OnDisable add and remove the event
 * handlers under this object's hash code. Auto-fight and speed flags are static and are saved per
 * player in PlayerPrefs; the buttons handled by autoFight, setSpeed, finishFight and retreatFight
 * are gated by player level and by the fight's entry type.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

namespace Com.Belveza.Sgyy.Fight{
	public class FightView : BaseView {
		/// <summary>
		/// Static, so the value outlives this view; Start reloads it from PlayerPrefs.
		/// </summary>
		private static bool isAutoFight = false;//是否自动战斗
		private static bool isAddSpeed = false;//是否加速
		
		/// <summary>
		/// Player level needed before auto mode, finishing or retreating is allowed; Start reads it
		/// from SystemManagerController, and 0 turns the check off.
		/// </summary>
		private int levelAcced = 1;
		
		/// <summary>
		/// Floored at zero by event_MLAction but given no upper cap here; resetML sets it back to 0
		/// at each lineup.
		/// </summary>
		public int lefML = 0;//当前对方魔龙值
		public int rightML = 0;//当前我方魔龙值
		
		/// <summary>
		/// Linear scan over the skill slots, returning the first whose hero id matches, or null if
		/// none does.
		/// </summary>
		public SkillWidget getSkillWidget(int id){
			foreach(SkillWidget sw in skillWidgetList){
				if(sw.hero.id==id){
					return sw;
				}
			}
			return null;
		}
		
		public BigSkillWidget bigSkillEffect;
		public UILabel turnLabel;
		public ProgressBar mlPro;
		public GameObject objMLMask;
		public GameObject objAutoEffect;
		public UILabel leftHeroCountHpLabel;
		public UILabel rightHeroCountHpLabel;
		public GameObject skillRoot;
		public GameObject skillMask;
		private DataManagerController dataManagerController;
		
		public FightLogic logic;
		public GameObject resultUI;
		public GameObject parentHero;
		public Hero prefabHero;
		/// <summary>
		/// Keyed by Hero.id; filled when the lineup arrives and emptied by clear or restart.
		/// </summary>
		public Dictionary<int,Hero> leftHeros = new Dictionary<int, Hero>();
		public Dictionary<int,Hero> rightHeros = new Dictionary<int, Hero>();
		public int mpInTurn;//每回合增加的怒气值

		public UIButton btnAutoFight;
		public UISprite spriteAutoFight;
		public UISprite spriteSpeed;
		public DialogWidget dialogWidget;
		private GameObject tipDialog;

		/// <summary>
		/// Slot 0 is the template placed in the scene; initSkillWidgets clones the other slots from
		/// it and appends them.
		/// </summary>
		public List<SkillWidget> skillWidgetList = new List<SkillWidget>();
		// Use this for initialization
		void Start () {
			levelAcced = SystemManagerController.instance.Fight_LevelAcced;
			GameObject _data = GameObject.FindGameObjectWithTag(ConstantController.DataManagerTag);
			if(_data!=null){
				dataManagerController = _data.GetComponent<DataManagerController>();
			}
			// Without a DataManagerController both flags default to true; otherwise they come from
			// per-player keys that default to 0, which means off.
			isAutoFight = dataManagerController == null?true:PlayerPrefs.GetInt(dataManagerController.player.playerId+"_isAutoFight",0)==1;
			isAddSpeed = dataManagerController == null?true:PlayerPrefs.GetInt(dataManagerController.player.playerId+"_isAddSpeed",0)==1;

			// Any pending entries in eventDatas force manual control for this fight, whatever the
			// player saved.
			if(FightLogic.instance.eventDatas.Count>0){
				isAutoFight = false;
			}
			
			// Called after the flags are loaded, because startFight reads isAutoFight and applies
			// isAddSpeed.
			startFight();
			
			if (MusicManagerController.Instance != null)
			   MusicManagerController.Instance.Play("battle_bgm");

			objAutoEffect.SetActive(isAutoFight);			
		}
		
		private float m_playSpeed = 1f;
		/// <summary>
		/// Setting the same value again does nothing. A value below 1 is raised to 1, and each new
		/// value is pushed to every hero's animation. For example, 0.5 is stored as 1.
		/// </summary>
		public float playSpeed{
			set{
				if(m_playSpeed == value){
					return;
				}
				m_playSpeed = value;
				if(m_playSpeed<1f){
					m_playSpeed = 1f;
				}
				foreach(Hero h in leftHeros.Values){
					h.animationHero.setPlaySpeedScale(m_playSpeed);
				}
				foreach(Hero h in rightHeros.Values){
					h.animationHero.setPlaySpeedScale(m_playSpeed);
				}
			}
			get{
				return m_playSpeed;
			}
		}

		/// <summary>
		/// Resets only our rage value and the bar; rightML is left unchanged.
		/// </summary>
		public void resetML(){
			lefML = 0;
			mlPro.setValue(100,lefML,0);
		}
				
		/// <summary>
		/// A zero amount, or a call when no fight is running, is ignored. Otherwise the change
		/// waits for logic to release the "actionMp" event. The bar is first set to the old value
		/// and then to the new total, which is floored at zero (30 with -50 gives 0), and
		/// Event_ML_Action then broadcasts the raw amount.
		/// </summary>
		public void event_MLAction(int heroid, int add){
			if(add == 0){
				return;
			}
			if(!logic.isFighting){
				return;
			}
			
			//通知战斗逻辑层那个英雄要加魔龙值
			logic.checkFightEvent("actionMp",heroid,0,(delegate(){
				mlPro.setValue(100,lefML,0);
				lefML += add;
				if(lefML<0){
					lefML = 0;
				}
				mlPro.setValue(100,lefML,0.1f);
				
				EventCtl.instance.broadEvent(new FEvent("Event_ML_Action",new ValueData(0, add)));
			}));
		}

		void OnEnable(){
			// The hash code is the dealer key, and OnDisable unregisters with the same key, so the
			// two must stay paired.
			EventCtl.EventDealer ed = new EventCtl.EventDealer(this.GetHashCode());
			ed.registerEventDealBacker("Event_Fight_Action",new EventCtl.D_EventDealBack(event_fightAction));
			ed.registerEventDealBacker("Event_Fight_HeroDie",new EventCtl.D_EventDealBack(event_heroDie));
			ed.registerEventDealBacker("Event_Fight_Result",new EventCtl.D_EventDealBack(event_fightResult));
			ed.registerEventDealBacker("Event_Fight_Turn",new EventCtl.D_EventDealBack(event_fightTurn));
			EventCtl.instance.registerEventDealer(ed);
			
			if(ManagerFinder.instance!=null && ManagerFinder.instance.uiController != null){
				ManagerFinder.instance.uiController.topUI.SetActive(false);
			}
		}
		void OnDisable(){
			Debug.Log("----------OnDisable----------------");
			// Pre-loaded hero data is dropped whenever the view is disabled, before the top UI is
			// shown again.
			logic.clearPreLoadHeroData();
			if(ManagerFinder.instance!=null && ManagerFinder.instance.uiController != null){
				ManagerFinder.instance.uiController.topUI.SetActive(true);
			}
			EventCtl.instance.unregisterEventDealer(this.GetHashCode());
			if(tipDialog!=null){
				Destroy(tipDialog);
				tipDialog = null;
			}
		}
		
		/// <summary>
		/// Stores the turn in logic and shows it with two digits: 7 becomes "07", while 12 stays
		/// "12".
		/// </summary>
		private void event_fightTurn(System.Object data){
			ValueData value = (ValueData)data;
			logic.turn = (int)value.value;
			if(logic.turn<10){
				turnLabel.text = "0"+logic.turn;
			}else{
				turnLabel.text = ""+logic.turn;
			}
		}
		
		private void event_fightResult(System.Object data){
			if(resultUI != null){
				resultUI.SetActive(true);
			}
		}
		
		private void event_heroDie(System.Object data){
		}
		
		/// <summary>
		/// Broadcasts one delete event per entry in action.del, addressed to the actor alone
		/// through flitId; nextAction is passed on to each BuffData.
		/// </summary>
		private void deleteBuff(FightAction action, bool nextAction = false){
			if(action.del!=null){
				foreach(string del in action.del){
					string dt = SkillData.getBuffCode(del);
					BuffData eData = new BuffData(0, (int)action.actor, (int)action.actor, dt, 0);
					eData.nextAction = nextAction;
					FEvent e2 = new FEvent("Event_Fight_Buff_Delete",eData);
					e2.flitId = (int)action.actor;
					EventCtl.instance.broadEvent(e2);
				}
			}
		}
		
		public void backToMainUI()
		{
			// Looks up the game manager by tag, so it throws if that object is missing.
			GameManagerController g = GameObject.FindGameObjectWithTag(ConstantController.GameManagerTag).GetComponent<GameManagerController>();
			g.uiController.showMain(true);
			Destroy(this.gameObject);
			g.isFightEnd = true;
			g.uiController.excuteUIEventHint();
			MusicManagerController.Instance.enterMap((Nortadex.Map.MapMusicType)g.grand.currMapWrapper.mapData.mapMusicType);
		}
		
		private void event_fightAction(System.Object data){
			// Counted for every action, before the type is checked.
			FightLogic.instance.indexOfTurn++;
			FightAction action = (FightAction)data;
			switch((int)action.type)
			{//回合开始事件，开始战斗时也会触发一次
				case 1:
					event_fightTurn(new ValueData(0,1));//更新战斗回合数
					resetML();//重置怒气值
					foreach(string  key in action.heros.Keys){
						// Keys "1" to "9" become slots 0 to 8. Slots 0 to 4 are our side, facing
						// right, and slots 5 to 8 are the enemy side, facing left.
						int heroId=int.Parse(key)-1;		//1-9,reset to 0-8
						HeroData info=action.heros[key];
						Hero heroController = null;
						// Slot 0 reuses the scene's prefabHero itself, and every other slot is
						// cloned from it; this is why clear keeps that one object.
						if(heroId==0){
							heroController = prefabHero;
						}else{
							GameObject h = NGUITools.AddChild(parentHero,prefabHero.gameObject);
							heroController = h.GetComponent<Hero>();
						}
						heroController.resetByData(heroId+1,key,info);
						// Slot / 5 picks the column, 400 units apart, and slot % 5 picks the row,
						// 160 units down. For example, slot 7 goes to x + 400 and y − 320.
						heroController.gameObject.transform.localPosition = new Vector3(prefabHero.transform.localPosition.x+heroId/5*400,prefabHero.transform.localPosition.y-heroId%5*160,prefabHero.transform.localPosition.z);
						heroController.gameObject.name = "hero_"+heroController.id;
						if(heroId<5){
							heroController.heroDir = Hero.HeroDir.Right;
							leftHeros.Add(heroController.id,heroController);
							initSkillWidgets(heroId, heroController);
						}else{
							heroController.heroDir = Hero.HeroDir.Left;
							rightHeros.Add(heroController.id,heroController);
							// In boss fights each enemy is drawn mirrored at 1.2 scale, always at
							// row offset −320, whatever its slot.
							if(logic.fightEnterType == FightEnterType.FightBoss){
								heroController.heroModel.transform.localScale = new Vector3(-1.2f,1.2f,1);
								heroController.gameObject.transform.localPosition = new Vector3(prefabHero.transform.localPosition.x+heroId/5*400,prefabHero.transform.localPosition.y-320,prefabHero.transform.localPosition.z);
							}
						}
						heroController.animationHero.setPlaySpeedScale(m_playSpeed);
					}
					flushHeroHpCount(getHpCount(true),getHpCount(false));
					mlPro.setValue(100,0,0);
					bigSkillEffect.gameObject.SetActive(false);
					// A replay plays its lineup once the view has started and goes on a frame later, when
					// the new heroes have joined the events; a computed fight's lineup arrives before the
					// view starts, which then asks for the next action.
					if(logic.isFighting){
						StartCoroutine(waitFor(()=>{ logic.fightByTurn(); },0));
					}
				break;
				case 2:
					//得到行动的英雄id
					Hero actHero = logic.getHero((int)action.actor);
					string bufCode = null;
					// State 1 is a normal action. States 3, 2 and 4 pick a status buff code to
					// play on the actor, and any other state leaves the code null. A normal action
					// only clears the buffs listed in del.
					if((int)action.state!=1){//如果此行为是眩晕，被迫，冰冻三种状态
						switch((int)action.state){
						case 3://冰冻
							bufCode = "SpeBetry";
							break;
						case 2://眩晕
							bufCode = "SpeDizzy";
							break;
						case 4://被迫攻击
							bufCode = "SpeForbid";
							break;				
						}
						BuffData bdData = new BuffData(0,(int)action.actor,(int)action.actor,bufCode,0);
						FEvent e = new FEvent("Event_Fight_Buff_Effect",bdData);
						e.flitId = (int)action.actor;
						EventCtl.instance.broadEvent(e);
						if(action.del != null){
							bdData.deleteBuffs = action.del;
						}
						// True when the controlled hero has no action to perform this time.
						bdData.nextAction = string.IsNullOrEmpty(action.action);
					}else{
						deleteBuff(action);
					}
					if(!string.IsNullOrEmpty(action.action)){//如果能行动
						string[] str = action.action.Split('_');
						//重置为合适的说法
						string actionname = str.Length>2?str[0]+"_"+str[1]:action.action;
						// An action starting with "dz_" first moves the hero and plays the
						// big-skill effect. After a 0.2 / playSpeed pause it waits for logic to
						// release "bigActionEnd", and only then does damage. The
						// Event_Fight_BigSkill broadcast fires as soon as the move ends.
						if(action.action.StartsWith("dz_")){
							actHero.actionMoveTo(0.2f/playSpeed,(delegate(){
								//大招
								SkillData skillData = mmvc.manager.DataManager.instance.skillList[action.action];
								bigSkillEffect.startPlay(actHero, skillData,(delegate(){
										actHero.StartCoroutine(actHero.waitFor((delegate(){
											logic.checkFightEvent("bigActionEnd", actHero.id, actHero.id,(delegate(){
												doAttackAction(actHero,action);							
											}));
										}),0.2f/playSpeed));
									}));
									FEvent bigEvent = new FEvent("Event_Fight_BigSkill",new ValueData(0,action.action));
							 		bigEvent.flitId = (int)action.actor;
							 		EventCtl.instance.broadEvent(bigEvent);
							}));
						}else{
							// A normal attack waits for logic to release "actionMoveToAttack" and
							// then moves in. It plays the skill's attack sound, or the default one
							// if the skill has none or is not listed, and then applies damage.
							logic.checkFightEvent("actionMoveToAttack",actHero.id,actHero.id,
							(delegate(){
								actHero.actionMoveToAttack(actionname,0.2f/playSpeed,(delegate(){
										SkillData skillData = mmvc.manager.DataManager.instance.skillList.ContainsKey(action.action)?mmvc.manager.DataManager.instance.skillList[action.action]:null;
										if(skillData!=null && !string.IsNullOrEmpty(skillData.attackSound)){ 
											if(MusicManagerController.Instance != null)
											    MusicManagerController.Instance.PlaySound(skillData.attackSound);
										}
										else if(MusicManagerController.Instance != null)
											MusicManagerController.Instance.PlaySound("battle_attack");
										
				                      	//执行伤害动画
										doAttackAction(actHero,action);
									}));
							}));
						}
					}
				break;
				case 3:
				break;
				case 4:
					// Type 4 starts a new round: it shows the round number, then asks logic for
					// the next action.
					EventCtl.instance.broadEvent(new FEvent("Event_Fight_Turn",new ValueData(0,action.round)));
					logic.fightByTurn();
				break;
			}
		}
		
		/// <summary>
		/// Runs before Start, so logic is set and FightLogic can reach this view before the fight
		/// begins.
		/// </summary>
		void Awake(){
			logic = FightLogic.instance;
			logic.fightView = this;
		}

		private void doAttackAction(Hero actHero,FightAction action){
			// Schedules the move back after 0.2 / playSpeed, for example about 0.07 s at speed 3.
			// The damage loop below runs straight away, without waiting for it.
			actHero.StartCoroutine(actHero.waitFor(delegate(){
					actHero.actionMoveBack();
					if(action.buffValue!=null && (int)action.buffValue != 0){
						FEvent e = new FEvent("Event_Att_Action",new AttData(0,(int)action.actor,(int)action.actor,Att.Mp,(int)action.buffValue,0, action.action));
						e.flitId = (int)action.actor;
						EventCtl.instance.broadEvent(e);
					}
					actHero.waitForActionOver();
			},0.2f/playSpeed));

			// Each index pairs value[i] with affect[i] and crit[i].
			int length = action.value==null?0:action.value.Length;
			for(int i=0;i<length;i++){
				int value = -1;
				// A "0" sends no event and leaves value at −1. An empty string sends a block event
				// with Att.None. "miss" sends HP 0, and any other entry is parsed as an int and
				// sent as an HP change.
				if(action.value[i] != "0"){
					if(string.IsNullOrEmpty(action.value[i])){
						FEvent e = new FEvent("Event_Att_Action",new AttData(0,(int)action.actor,(int)action.affect[i],Att.None,value,(int)action.crit[i], action.action));//单纯格挡
						e.flitId = (int)action.affect[i];
						EventCtl.instance.broadEvent(e);
					}else{
						if(action.value[i]=="miss"){
							value = 0;
						}else{
							value = int.Parse(action.value[i]);
						}
						FEvent e = new FEvent("Event_Att_Action",new AttData(0,(int)action.actor,(int)action.affect[i],Att.Hp,value,(int)action.crit[i], action.action));
						e.flitId = (int)action.affect[i];
						EventCtl.instance.broadEvent(e);
					}
				}
				// With buff == 1, a buff is added to every target whose value is not 0. A "miss"
				// (0) gets none, but a "0" entry, still at −1, does get one.
				if(action.buff!=null && ((int)action.buff==1) && value!=0){//有加血伤害时，buff=1,上一个伤害为0例如被破防，格档，免疫等3种情况均为0,不添加buff
					string bc = SkillData.getBuffCode(action.action);
					FEvent ad = new FEvent("Event_Fight_Buff_Add",new BuffData(0,(int)action.actor,(int)action.affect[i],bc,0));
					ad.flitId = (int)action.affect[i];
					EventCtl.instance.broadEvent(ad);					
				}
			}
			if(action.lBar!=null){
				// Rage is added unless fight data exists and the current hero is flagged by
				// isRemoveML.
				if(logic.fightData == null || !logic.fightData.getCurrentHeros()[actHero.id].isRemoveML()){
					event_MLAction(actHero.id, (int)action.lBar);
				}
			}
			//重置头像条血量数字
			flushHeroHpCount(getHpCount(true),getHpCount(false));
		}
		/// <summary>
		/// Applies the HP change of each non-zero hero buff. If any was applied, it waits 0.5 /
		/// playSpeed before removing expired buffs. With a null heroBuffs it does nothing and does
		/// not call fightByTurn.
		/// </summary>
		private void doBuffAction(FightAction action){
			//触发英雄buff的action，说明是有伤害值的
			bool hasAction = false;
			if(action.heroBuffs!=null ){
				for(int n=0;n<action.heroBuffs.Length;n++){
					if(action.heroBuffs[n].value != 0){
						FEvent e = new FEvent("Event_Att_Action",new AttData(0,action.heroBuffs[n].actor,action.heroBuffs[n].actor,Att.Hp,action.heroBuffs[n].value,0,null));
						e.flitId = action.heroBuffs[n].actor;
						EventCtl.instance.broadEvent(e);
						hasAction = true;
					}
				}
				if(hasAction){
					ActionDelayTime.creat(gameObject,0.5f/playSpeed,(delegate(){
						delBuff_TurnOver(action);
					}));
				}else{
					delBuff_TurnOver(action);
				}
			}
		}
		/// <summary>
		/// Any deletions add a 0.2 / playSpeed pause before the next fightByTurn; with none,
		/// fightByTurn is called at once.
		/// </summary>
		private void delBuff_TurnOver(FightAction action){
			bool hasAction = false;
			for(int n=0;n<action.heroBuffs.Length;n++){//删除到期的buff
				if( action.heroBuffs[n].del!=null){
					foreach(string _del in action.heroBuffs[n].del){
						string dt = SkillData.getBuffCode(_del);
						FEvent e = new FEvent("Event_Fight_Buff_Delete",new BuffData(0,action.heroBuffs[n].actor,action.heroBuffs[n].actor,dt,0));
						e.flitId = action.heroBuffs[n].actor;
						EventCtl.instance.broadEvent(e);
						hasAction = true;
					}
				}
			}
			if(hasAction){
				ActionDelayTime.creat(gameObject,0.2f/playSpeed,(delegate(){
					logic.fightByTurn();
				}));
			}else{
				logic.fightByTurn();
			}
		}
		
		/// <summary>
		/// With a wait of 0, the callback still runs no earlier than the next frame.
		/// </summary>
		public IEnumerator waitFor(Util.delegate_void dv,float wait){
			yield return new WaitForSeconds(wait);
			dv();
		}
		
		private void initSkillWidgets(int index,Hero hero){
			SkillWidget skill =null;
			if(index==0){
				skill = skillWidgetList[0];
			}else{//复制技能槽
				// Each cloned slot sits index × 140 units to the right of slot 0; for example,
				// index 3 sits at +420.
				GameObject go = NGUITools.AddChild(skillRoot,skillWidgetList[0].gameObject);
				go.transform.localPosition = new Vector3(skillWidgetList[0].gameObject.transform.localPosition.x+index*140,skillWidgetList[0].gameObject.transform.localPosition.y,skillWidgetList[0].gameObject.transform.localPosition.z);
				skill = go.GetComponent<SkillWidget>();
				skillWidgetList.Add(skill);
			}
			skill.gameObject.name = "skill "+index;
			skill.hero = hero;
			skill.enable = false;
		}
		
		private void flushHeroHpCount(int left,int right){
			leftHeroCountHpLabel.text = left+"";
			rightHeroCountHpLabel.text = right+"";
		}
		
		public GameObject cloneGameObject(string name){
			// Loads a Resources prefab by name and places the copy under parentHero at unit scale.
			GameObject g = (GameObject)Resources.Load(name);
			GameObject go = (GameObject)Instantiate(g);
			go.transform.SetParent(parentHero.transform);
			go.transform.localScale = Vector3.one;
			return go;
		}
		
		/// <summary>
		/// Rebuilds the field with random test heroes. Random.Range(4, 8) gives 4 to 7 per side.
		/// The ids in k run on across both sides, so with 5 left heroes the right side starts at 6.
		/// </summary>
		public void restart(){
			logic.isGameOver = false;
			logic.restartFight();
			if(leftHeros.Count>0){
				foreach(Hero h in leftHeros.Values){
					Destroy(h.gameObject);
				}
				leftHeros.Clear();
			}
			if(rightHeros.Count>0){
				foreach(Hero h in rightHeros.Values){
					Destroy(h.gameObject);
				}
				rightHeros.Clear();
			}
			int leftCount = UnityEngine.Random.Range(4,8);
			int rightCount = UnityEngine.Random.Range(4,8);
			int k=0;
			for(int i=0;i<leftCount;i++){
				k++;
				GameObject g = cloneGameObject("hero");
				Hero h = g.GetComponent<Hero>();
				h.heroState = Hero.HeroState.ide;
				leftHeros.Add(k,h);
				h.att = new HeroAtt(k);
				h.att.creatTestAtt();
				//初始化属性，广播给ui界面
				FEvent fe = new FEvent("Event_AttUpdate_Base",h.att);
				fe.flitId = h.att.id;
				EventCtl.instance.broadEvent(fe);
			}
			for(int i=0;i<rightCount;i++){
				k++;
				GameObject g = cloneGameObject("hero");
				Hero h = g.GetComponent<Hero>();
				h.heroDir = Hero.HeroDir.Left;
				h.heroState = Hero.HeroState.ide;
				rightHeros.Add(k,h);
				h.att = new HeroAtt(k);
				h.att.creatTestAtt();
				//初始化属性，广播给ui界面
				FEvent fe = new FEvent("Event_AttUpdate_Base",h.att);
				fe.flitId = h.att.id;
				EventCtl.instance.broadEvent(fe);
			}
			if(resultUI!=null){
				resultUI.SetActive(false);
			}
		}
		
		/// <summary>
		/// Adds up att.hp over one side's heroes; an empty side gives 0.
		/// </summary>
		public int getHpCount(bool isLeft){
			int c = 0;
			if(isLeft){
				foreach(Hero h in leftHeros.Values){
					c+=h.att.hp;
				}
			}else{
				foreach(Hero h in rightHeros.Values){
					c+=h.att.hp;
				}
			}
			return c;
		}
		
		/// <summary>
		/// Keeps the prefabHero object, which is reused as slot 0, by clearing its buffs, moving it
		/// back and stopping its coroutines. Every other hero is destroyed, and both maps are
		/// emptied.
		/// </summary>
		public void clear(){//只清除自己不是自己就删除显示对象
			if(leftHeros.Count>0){
				foreach(Hero h in leftHeros.Values){
					if(h.id!=prefabHero.id){
						Destroy(h.gameObject);
					}else{
						h.attWidget.clearAllBuff();
						h.actionMoveBack();
						h.StopAllCoroutines();
					}
				}
				leftHeros.Clear();
			}
			if(rightHeros.Count>0){
				foreach(Hero h in rightHeros.Values){
					Destroy(h.gameObject);
				}
				rightHeros.Clear();
			}
		}
		
		public void stop(){
			foreach(Hero h in leftHeros.Values){
				h.stop();
			}
			foreach(Hero h in rightHeros.Values){
				h.stop();
			}
			// Also clears the pause flag, so nothing is held up for a later restart.
			logic.puaseTurn = false;
			logic.isFighting = false;
		}
		
		/// <summary>
		/// The speed is 3 when fast and 1.5 otherwise. The flag is saved per player only when a
		/// data manager exists.
		/// </summary>
		public void setPlaySpeed(bool addspeed){
			isAddSpeed = addspeed;
			spriteSpeed.spriteName = "m2_3X"+(isAddSpeed?"2":"1");
			playSpeed = isAddSpeed?3f:1.5f;
			if(dataManagerController != null){
				PlayerPrefs.SetInt(dataManagerController.player.playerId+"_isAddSpeed", isAddSpeed? 1:0);
			}
		}
		
		public void startFight(){
			// Only the first start asks for a turn here. Instance_FightModel always asks once
			// more, so a first start in that mode calls fightByTurn twice.
			bool initFight = !logic.isFighting;
			logic.isFighting = true;
			FightLogic.instance.isControl = !isAutoFight;
			btnAutoFight.enabled = logic.mode==FightMode.Record?false:true;
			spriteAutoFight.spriteName = FightLogic.instance.isControl?"m2_3sdzd":"m2_3zdzd";

			setPlaySpeed(isAddSpeed);
			if(initFight){
				logic.fightByTurn();
			}
			if(logic.mode == FightMode.Instance_FightModel){
				logic.fightByTurn();
			}
		}

		/// <summary>
		/// In Instance_FightModel the button is disabled and control is not toggled. isAutoFight
		/// always follows the opposite of isControl.
		/// </summary>
		public void autoFight(GameObject obj,UISprite sprite){
			if(!checkPlayerLevel(levelAcced)){
				showTip("主公到"+levelAcced+"级后方可调整战斗模式");
				return;
			}
			if(FightLogic.instance.mode == FightMode.Instance_FightModel){
				btnAutoFight.enabled = false;
			}else{
				FightLogic.instance.isControl = !FightLogic.instance.isControl;
				sprite.spriteName = FightLogic.instance.isControl?"m2_3sdzd":"m2_3zdzd";
			}
			isAutoFight = !FightLogic.instance.isControl;
			if(dataManagerController != null){
				PlayerPrefs.SetInt(dataManagerController.player.playerId+"_isAutoFight", isAutoFight? 1:0);
			}
			objAutoEffect.SetActive(isAutoFight);
		}
		
		/**
		 * 我方和对方存在存活单位，直接前进下一轮。
		 */
		public void finishFight(GameObject obj)
		{
			//判断是哪个类型
			if(logic.mode == FightMode.Control){
				if(logic.fightEnterType == FightEnterType.Task){
					showTip("剧情战斗不可直接结束");
					return;
				}
				if(logic.fightEnterType == FightEnterType.Instance){
					showTip("副本战斗不可直接结束");
					return;
				}
				if(logic.fightEnterType == FightEnterType.Tower){
					//主公等级要高于对手5级才可以结束战斗
					foreach(Hero h in rightHeros.Values){
						// The tower needs the player's level to be at least each enemy's level +
						// 5; for example, an enemy at 20 needs level 25.
						if(ManagerFinder.instance.dataManager.player.level!=null && ManagerFinder.instance.dataManager.player.level < h.att.level+5){
							showTip("通天塔中主公等级高于对手5级，方可结束战斗");
							return;
						}
					}
				}
				if(!checkPlayerLevel(levelAcced)){
					showTip("主公到"+levelAcced+"级后方可直接结束战斗");
					return;
				}
			}
			
			stop();//停止战斗
			// Control mode plays the remaining turns synchronously until fightByTurn returns true;
			// other modes show the result directly.
			if(logic.mode == FightMode.Control){
				while(true){
					if(logic.fightByTurn()){
						break;
					}
				}
			}else{
				logic.showFightResult();
			}
		}
		/**玩家等级限制**/
		private bool checkPlayerLevel(int level){
			// With no data manager, or a required level of 0, the check always passes.
			if(dataManagerController == null || level == 0){
				return true;
			}
			if(dataManagerController.player.level<level){
				return false;
			}
			return true;
		}
		private void showTip(string tip){
			// Only one tip exists at a time: a new tip replaces the old one, and clicking it
			// destroys it. Depth 100 keeps it above the battle panels.
			if(tipDialog!=null){
				Destroy(tipDialog);
			}
			tipDialog = Instantiate(Resources.Load("Prefabs/dialogSystem")) as GameObject;
			GameManagerController g = GameObject.FindGameObjectWithTag(ConstantController.GameManagerTag).GetComponent<GameManagerController>();
			MyUtil.initOneObject(tipDialog,g.dialogParent);
			tipDialog.GetComponentInChildren<UILabel>().text = tip;
			UIPanel panel = tipDialog.AddComponent<UIPanel>();
			panel.depth = 100;
			tipDialog.GetComponent<OnDialogClick>().clickBack = (delegate(){
				Destroy(tipDialog);
			});
		}
		/**
		 * 撤退行为会根据进入战斗的类型进行不同的操作
		 * 请求挖矿
		 * 请求远征
		 * 请求通天塔
		 * */
		public void retreatFight(GameObject obj)
		{
			// Instance_FightModel never retreats and finishes the fight instead.
			if(logic.mode == FightMode.Instance_FightModel){//测试模式直接结束
				finishFight(null);
				return;
			}
			switch(logic.fightEnterType){
			case FightEnterType.Mine://矿战斗类型
				if(!checkPlayerLevel(levelAcced)){
					showTip("主公到"+levelAcced+"级后方可撤退");
					break;
				}
				logic.clear();
				backToMainUI();
				break;
			case FightEnterType.Pass://关卡战斗类型
				if(!checkPlayerLevel(levelAcced)){
					showTip("主公到"+levelAcced+"级后方可撤退");
					break;
				}
				logic.clear();
				stop();
				ManagerFinder.instance.uiController.ShowExpedition();
				break;
			// The tower allows a retreat with no level check.
			case FightEnterType.Tower://通天塔战斗类型
				logic.clear();
				stop();
				ManagerFinder.instance.uiController.ShowTower();
				break;
			case FightEnterType.Task://任务战斗类型
				backToMainUI();//策划要求返回主界面并提示使用
				ManagerFinder.instance.uiController.showFailure();
				ManagerFinder.instance.uiController.secondLayerObject.GetComponent<FailurePage>().ShowAll();
				break;
			case FightEnterType.Instance://副本战斗类型
				showTip("副本战斗不可撤退");
				break;
			case FightEnterType.PVP://竞技场战斗类型
				if(!checkPlayerLevel(levelAcced)){
					showTip("主公到"+levelAcced+"级后方可撤退");
					break;
				}
				finishFight(null);
				break;
				case FightEnterType.Test:
				    finishFight(obj);
				break;
			}
		}
		
		/// <summary>
		/// The sprite argument is ignored; the call just flips the fast/normal speed.
		/// </summary>
		public void setSpeed(UISprite sprite){
			setPlaySpeed(!isAddSpeed);
		}
	}
}
