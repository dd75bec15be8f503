/*
 * Runs a single-client battle through one shared object: the start methods build HeroData lists
 * from the player's stored heroes and the opponent data, pass them to a FightData and start it, or
 * for replays load a server-provided action array directly. Each played step is a FightAction kept
 * in fightActionList, and actionIndex marks the next one to broadcast as an Event_Fight_Action
 * event. fightByTurn is the per-step driver: in Record mode it only drains the list, while in
 * Control mode it drains queued actions and then asks the fight manager for more until result
 * leaves the on-fight state, when showFightResult ends the fight. A tutorial queue in eventDatas
 * is built by checkFightTeach and consumed head-first by checkFightEvent. countFightData and the
 * record-file methods read the stored action list afterwards.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using mmvc.manager;
using Nortadex.Hero;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.JsonEntity;
using LitJson;
using Com.Belveza.Sgyy.Tools;
using System.IO;
namespace Com.Belveza.Sgyy.Fight
{
    //单机战斗逻辑控制
	public class FightLogic  
	{	
		public const bool isDebug=false;  //战报在控制台中debug开关
		/// <summary>
		/// Used as a percentage divisor: rpgAbility and guild skill values are read as percentages
		/// of a hero stat.
		/// </summary>
		public const int MLMax = 100;	//灵力增加的基数
		public string encounterCode;    //战斗遭遇编码
		public string enemyPlayerId;    //式神遭遇敌人ID

		public FightSequence fightSequence;
		public FightData fightData;
		/// <summary>
		/// Tutorial steps in play order; only element 0 is ever tested, so an entry can fire only
		/// after every entry before it has played and been removed.
		/// </summary>
		public List<EventData> eventDatas=new List<EventData>();
		private static bool initData;

		private bool m_isControl=true;

		/// <summary>
		/// Every action of the current fight, played or not; entries before actionIndex have
		/// already been broadcast.
		/// </summary>
		private List<FightAction> fightActionList=new List<FightAction>();
		/// <summary>
		/// Action prefabs loaded by preLoadHeroData, keyed by the position string of the hero-add
		/// action; the whole set is replaced on each preload.
		/// </summary>
		public Dictionary<string,GameObject> preHeroObjects=new Dictionary<string,GameObject>();
		/// <summary>
		/// Index of the next action in fightActionList to broadcast; every broadcast reads this
		/// slot and then increments it.
		/// </summary>
		public int actionIndex=0;
		/// <summary>
		/// Reset to 0 whenever turn is assigned.
		/// </summary>
		public int indexOfTurn=0;

		private static FightLogic m_instance=null;
		public PlayerPassReturnData playerPassReturnData=null;
		public Util.delegate_void fightFinishBack=null;
		public ReturnData fightReturnData=null;
		public FightMode mode;
		public FightEnterType fightEnterType;
		public bool isFighting=false;
		public bool isGameOver=false;
		public FightView fightView;//战斗界面

		//是否可控
		public bool isControl{
			// Input is allowed only while fighting and not replaying a record; in those cases the
			// stored flag is ignored.
			get{
				if(!isFighting){
					return false;
				}
				return mode==FightMode.Record?false:m_isControl;
			}
			// The mask visibility is read back through the getter, so it stays on while not
			// fighting or in Record mode even after assigning true. fightView must already be set.
			set{
				m_isControl=value;
				fightView.skillMask.SetActive(!isControl);
			}
		}
		/// <summary>
		/// Rebuilds the tutorial queue for the fight being started. Nothing is queued unless
		/// player.diff is 1; then at most one of three scripts is chosen: the first Pass fight (exp
		/// 0, level 1), or a Task fight at level 5 or below where task order "0102" is at step 4 or
		/// at step 3.
		/// </summary>
		public void checkFightTeach(DataManagerController dataManager){

			// Cleared first so steps left from an earlier fight cannot fire in this one.
			eventDatas.Clear();

			if(dataManager.player.diff!=1){
				return;
			}

			if(((int)fightEnterType==(int)FightEnterType.Pass) && dataManager.player.exp==0 && dataManager.player.level==1){
				// The entries must be triggered in this order; the three actionMoveToAttack
				// entries fire on successive attacks because each is removed before the next one
				// becomes the head.
				instance.eventDatas.Add(new EventData(new ActionTrigger("startFight"),new VisiableActionData("btns-mask",true)));
				instance.eventDatas.Add(new EventData(new HeroActionTrigger("actionMoveToAttack",-1),new TalkData("现在来学习如何战斗吧~\n基本规则是 [ff4400]双方将按照速度的快慢来轮流攻击[-]",-1)));
				instance.eventDatas.Add(new EventData(new HeroActionTrigger("attackEnd",-1),new TalkData("攻击一次 [ff4400]增加怒气5点[-]",-1)));
				instance.eventDatas.Add(new EventData(new HeroActionTrigger("actionMp",-1),new MpActionData()));
				instance.eventDatas.Add(new EventData(new HeroActionTrigger("actionMoveToAttack",-1),new TalkData("我的[ff4400]速度第二快[-]，所以我就[ff4400]第二个攻击[-]！",-1)));
				instance.eventDatas.Add(new EventData(new HeroActionTrigger("attackEnd",-1),new TalkData("攻击一次 [ff4400]增加怒气5点[-]",-1)));
				instance.eventDatas.Add(new EventData(new HeroActionTrigger("actionMp",-1),new MpActionData()));
				instance.eventDatas.Add(new EventData(new HeroActionTrigger("actionMoveToAttack",-1),new TalkData("我的[ff4400]速度第三快[-]，所以我就[ff4400]第三个攻击[-]！",-1)));
				instance.eventDatas.Add(new EventData(new MpActionTrigger("actionEnd_Mp",30,-1),new TalkAndTouchData("[ff4400]怒气够了，就可以放大招！[-]\n现在让[ff4400]关羽[-]来放个大招吧~~~","skillwidget-guan_yu",1)));

				VisiableActionData maskOff= new VisiableActionData("btns-mask",false);
				TalkAndButtonEffectData skillTalk = new TalkAndButtonEffectData("大招的威力大吧！\n现在让我们看看其它功能~",null,1);
				TalkAndButtonEffectData speedTalk = new TalkAndButtonEffectData("点击[ff4400]X1[-]，可以切换战斗的显示速度","btnSpeed",1);
				TalkAndButtonEffectData autoTalk = new TalkAndButtonEffectData("点击[ff4400]手动战斗[-]，可以切换手动和自动战斗模式","btnAuto",1);
				TalkAndButtonEffectData endTalk = new TalkAndButtonEffectData("点击[ff4400]结束战斗[-]，可以直接完成战斗","btnEnd",1);
				TalkAndButtonEffectData backTalk = new TalkAndButtonEffectData("点击[ff4400]撤退[-]，碰到不想打的敌人可以离开","btnBack",1);

				TalkAndTurnData turnTalk = new TalkAndTurnData("基本战斗规则就是这样。\n现在让我们来击败敌人！",1);

				// Chained through nextActionData so the whole sequence hangs off the single
				// actionEnd entry added below.
				maskOff.nextActionData=skillTalk;
				skillTalk.nextActionData=speedTalk;
				speedTalk.nextActionData=autoTalk;
				autoTalk.nextActionData=endTalk;
				endTalk.nextActionData=backTalk;
				backTalk.nextActionData=turnTalk;
				instance.eventDatas.Add(new EventData(new HeroActionTrigger("actionEnd",-1),maskOff));
			}else if(fightEnterType==FightEnterType.Task && dataManager.taskOrderDic.ContainsKey("0102") && dataManager.taskOrderDic["0102"]==4 && dataManager.player.level<=5){
				
				instance.eventDatas.Add(new EventData(new ActionTrigger("startFight"),new VisiableActionData("btns-mask",true)));
				TalkData autoTalk = new TalkData("对付这种容易打的小角色，使用 [ff4400]自动战斗[-] 就可以了",1);
				TalkAndTouchData switchTouch=new TalkAndTouchData("点击下方的 [ff4400]手动战斗[-]，就可以进行切换","btnAuto",1);
				VisiableActionData maskOff= new VisiableActionData("btns-mask",false);
				switchTouch.pauseFight=false;
				autoTalk.nextActionData = maskOff;
				maskOff.nextActionData = switchTouch;
				switchTouch.nextActionData = new VisiableActionData("btns-mask",true);
				instance.eventDatas.Add(new EventData(new HeroActionTrigger("actionMoveToAttack",-1),autoTalk));

				VisiableActionData maskOffAgain= new VisiableActionData("btns-mask",false);
				TalkData autoModeTalk = new TalkData("自动战斗时，每名武将将会[ff4400]按顺序自动放大招[-]，不能手动控制",-1);
				TalkAndTouchData switchBackTouch = new TalkAndTouchData("再点一下 [ff4400]自动战斗[-]，让我们切回手动战斗","btnAuto",1);
				autoModeTalk.pauseFight=true;
				switchBackTouch.pauseFight=false;

				autoModeTalk.nextActionData = maskOffAgain;
				maskOffAgain.nextActionData = switchBackTouch;
				instance.eventDatas.Add(new EventData(new HeroActionTrigger("bigActionEnd",-1),autoModeTalk));

			}else if(fightEnterType==FightEnterType.Task && dataManager.taskOrderDic.ContainsKey("0102") && dataManager.taskOrderDic["0102"]==3 && dataManager.player.level<=5){
				
				VisiableActionData maskOn = new VisiableActionData("btns-mask",true);
				VisiableActionData maskOff = new VisiableActionData("btns-mask",false);
				instance.eventDatas.Add(new EventData(new ActionTrigger("startFight"),maskOn));
				TalkData recallTalk = new TalkData("还记得如何[ff4400]释放大招[-]么？ 让我们再来学一下！",1);
				instance.eventDatas.Add(new EventData(new HeroActionTrigger("actionMoveToAttack",-1),recallTalk));
				TalkData mpFullTalk = new TalkData("[ff4400]怒气满了[-]，我可以释放大招了！",1);
				mpFullTalk.pauseFight=true;
				TalkAndTouchData skillTouch = new TalkAndTouchData("我的大招是一个[ff4400]辅助技能[-]，给所有武将[ff4400]增加攻击[-]","skillwidget-liu_bei",1);
				mpFullTalk.nextActionData=skillTouch;
				instance.eventDatas.Add(new EventData(new MpActionTrigger("actionEnd_Mp",30,-1),mpFullTalk));
				BuffActionData buffShow=new BuffActionData(1,true);
				BuffActionData buffHide=new BuffActionData(1,false);
				TalkData buffTalk = new TalkData("看到那个 [ff4400] “攻”字[-]么？这就表示所有武将的[ff4400]攻击增强[-]啦！",1);
				buffTalk.pauseFight=true;
				buffShow.nextActionData= buffTalk;
				buffTalk.nextActionData= buffHide;
				instance.eventDatas.Add(new EventData(new ActionTrigger("actionMoveToAttack"),buffShow));

				TalkData bigSkillTalk = new TalkData("终于轮到我来放大招了！",3);
				bigSkillTalk.pauseFight=true;
				TalkAndTouchData roarTouch = new TalkAndTouchData("我的大招是[ff4400]咆哮如雷[-]， [ff4400]专打防御最低[-]的人！","skillwidget-zhang_fei",3);
				bigSkillTalk.nextActionData=roarTouch;
				roarTouch.nextActionData=maskOff;
				instance.eventDatas.Add(new EventData(new MpActionTrigger("actionEnd_Mp",30,-1),bigSkillTalk));

			}
		}
		/// <summary>
		/// Offers one game event to the tutorial queue. back is called immediately when the head
		/// entry does not match or is already playing, otherwise only when the entry's action
		/// reports completion, so a caller waiting on back is held until the tutorial step ends.
		/// heroid goes only to play, not to the trigger test.
		/// </summary>
		public void checkFightEvent(string trigger,int heroid,object value,Util.delegate_void back){
			if(instance.eventDatas.Count>0){
				EventData ed=instance.eventDatas[0];
				TriggerData td=ed.triggerData;
				if(!ed.inAction && td.trigger(trigger,value)){
					// Set before playing so a repeat of the same trigger during the action falls
					// through to back() instead of starting the step twice.
					ed.inAction=true;
					ed.actionData.play(instance.fightView,heroid,new Util.delegate_void(()=>{
						// Removed only on completion, which is what lets the next entry become the
						// head.
						instance.eventDatas.Remove(ed);
						back();
					}));
					return;
				}

			}
			back();
		}
	
		public List<FightAction> getFightActionList(){
			return fightActionList;
		}
		/// <summary>
		/// Created lazily on first access; most methods write state through instance, so they
		/// assume they run on this same object.
		/// </summary>
		public static FightLogic instance{
			get{
				if(null==m_instance){
					m_instance=new FightLogic();
				}
				return m_instance;
			}
		}

		public string getActionListDebug(){
			return "actionIndex="+actionIndex+" fightActionList="+fightActionList.Count;
		}

		/// <summary>
		/// 清理战斗数据
		/// </summary>
		public void clear(){
		
			// Resets per-fight state only; eventDatas, preHeroObjects, result, mode and the
			// callbacks are left as they are.
			fightData=null;
			fightActionList.Clear();
			isFighting=false;
			fightSequence=null;
			actionIndex=0;
			indexOfTurn=0;
			isGameOver=false;
		}

		/// <summary>
		/// 闯关战斗
		/// </summary>
		/// <param name="gameManager">GameManager.</param>
		/// <param name="dataManager">Data manager.</param>
		public void startPassFight(GameManagerController gameManager,DataManagerController dataManager){

			// playerPassReturnData must already hold the opponents before this is called.
			fightFinishBack=null;
			result=Constant.FIGHT_RESULT_ON_FIGHT;
			isGameOver=false;

			fightEnterType=FightEnterType.Pass;

			//显示战斗层
			GameObject fightCity = gameManager.uiController.showFight();
			List<HeroData> leftArmy = new List<HeroData>();

			// Hero codes are '|'-separated and empty slots are skipped; each code must exist in
			// both playerHeros and heroInfoDict, or the dictionary lookup throws.
			PlayerFormation formation= dataManager.getPlayerFormation("pass");
			// Counts heroes kept; heroes at 0 troops are built and then dropped by the continue
			// below.
			int numsss=0;
			string[] ss= formation.playerHeroCodes.Split('|');
			for(int i=0;i<ss.Length;i++){
				string s=ss[i];
				if(string.IsNullOrEmpty(s)){
					continue;
				}
				PlayerHero ph=dataManager.playerHeros[s];
				HeroInfo hi=gameManager.heroInfoDict[s];

				HeroData hero = new HeroData();
				hero.playerHeroId=ph.playerHeroId;
				hero.heroCode = ph.heroCode;
				
				hero.heroType = ph.heroType.Value;
				hero.armyType = ph.armyType.Value;
				hero.heroQuality = ph.heroQuality.Value;
				hero.heroLevel = ph.heroLevel.Value;
				hero.starLevel = ph.starLevel.Value;
	
				hero.heroSide = ph.heroSide.Value;
				hero.gender = ph.gender.Value;
				
				hero.strength = ph.strength.Value;
				hero.intelligence = ph.intelligence.Value;
				hero.leadership = ph.leadership.Value;
				hero.speed = ph.speed.Value;
				
				hero.physicalDefense = ph.physicalDefense.Value;
				hero.physicalAttackValue = ph.physicalAttackValue.Value;
				hero.magicalDefense = ph.magicalDefense.Value;
				hero.magicalAttackValue = ph.magicalAttackValue.Value;
				
				hero.maxTroopsNumber = ph.maxTroopsNumber.Value;
				// Pass fights take troops from passTroopsNumber, whereas startFight uses
				// maxTroopsNumber.
				hero.troopsNumber = ph.passTroopsNumber.Value;
				
				//闯关时兵力为0的武将不能上阵
				if(hero.troopsNumber>0){
					numsss++;
				}else{
					continue;
				}
	
				hero.skills = ph.skills.Split('|');
				
				hero.heroName=hi.heroName;
				
				hero.exp=ph.exp.Value;
				
				hero.criticalRate=ph.criticalRate.Value;
				
				hero.addSkillRate=ph.addSkillRate.Value;
				
				leftArmy.Add (hero);
				
			}
			// With no usable hero the method returns after the fight UI was already shown, without
			// creating FightData.
			if(numsss==0){
				return;
			}

			List<HeroData> rightArmy = new List<HeroData>();
			// Opponents are built the same way but without exp and addSkillRate, and are also
			// dropped at 0 troops; an empty right side still starts the fight.
			foreach(PassOppoheros ph in playerPassReturnData.data.passOppoheros) {
				HeroInfo hi=gameManager.heroInfoDict[ph.heroCode];
				HeroData oppoHero = new HeroData();
				oppoHero.playerHeroId=ph.passOppoHeroId;
				oppoHero.heroCode = ph.heroCode;
				
				oppoHero.heroType = ph.heroType.Value;
				oppoHero.armyType = ph.armyType.Value;
				oppoHero.heroQuality = ph.heroQuality.Value;
				oppoHero.heroLevel = ph.heroLevel.Value;
				oppoHero.starLevel = ph.starLevel.Value;
				
				oppoHero.heroSide = ph.heroSide.Value;
				oppoHero.gender = ph.gender.Value;
				
				oppoHero.strength = ph.strength.Value;
				oppoHero.intelligence = ph.intelligence.Value;
				oppoHero.leadership = ph.leadership.Value;
				oppoHero.speed = ph.speed.Value;
				
				oppoHero.physicalDefense = ph.physicalDefense.Value;
				oppoHero.physicalAttackValue = ph.physicalAttackValue.Value;
				oppoHero.magicalDefense = ph.magicalDefense.Value;
				oppoHero.magicalAttackValue = ph.magicalAttackValue.Value;
				
				oppoHero.maxTroopsNumber = ph.maxTroopsNumber.Value;
				oppoHero.troopsNumber = ph.passTroopsNumber.Value;
				
				if(oppoHero.troopsNumber>0){
				}else{
					continue;
				}
				
				oppoHero.skills = ph.skills.Split('|');
				
				oppoHero.heroName=hi.heroName;
				
				oppoHero.criticalRate=ph.criticalRate.Value;

				rightArmy.Add (oppoHero);
				
			}
			
			//开始战斗
			instance.fightData = new FightData(leftArmy, rightArmy);
			// Pass fights apply no guild bonuses and build no tutorial queue here.
			instance.mode=FightMode.Control;
			instance.fightData.start((int)instance.mode);

		}
		/// <summary>
		/// Applies guild skill bonuses by reflection: each key names a public HeroData field and
		/// its value is a percent increase. Example: physicalAttackValue 200 with value 15 becomes
		/// 200 + 3000/100 = 230; integer division drops fractions, so 33 with 10 becomes 36. A key
		/// matching no field, or a field that is not an int, throws inside the try and is skipped
		/// silently.
		/// </summary>
		private void addHeroAtt(GameManagerController gameManager,HeroData hero){
			//公会技能额外增加属性
			if(gameManager.dataManager.guildSkillsList !=null){
				Type type=typeof(HeroData);
				foreach(KeyValuePair<string, int>  kv in gameManager.dataManager.guildSkillsList ){
					try{
						var temp=type.GetField(kv.Key);
						var temp2=(int)(temp.GetValue(hero));
						temp2=temp2+temp2*kv.Value/MLMax;
						temp.SetValue(hero,temp2);
					}catch(Exception){

					}
				}
			}
		}

		/// <summary>
		/// 开始战斗
		/// </summary>
		public void startFight(FightEnterType fightEnterType,ReturnHeroListData data,GameManagerController gameManager,PlayerFormation playerFormation=null){
			// data.data supplies the encounter code, the enemy player and the enemy heroes, which
			// enter the fight unchanged.
			Debug.Log("startFight");
			fightFinishBack=null;
			result=Constant.FIGHT_RESULT_ON_FIGHT;
			isGameOver=false;

			this.fightEnterType=fightEnterType;

			encounterCode=data.data.encounterCode;
			if(data.data.enemyPlayer!=null){
				enemyPlayerId=data.data.enemyPlayer.playerId.ToString();
			}else{
				enemyPlayerId=null;
			}
	
			//显示战斗层
			GameObject fightCity = gameManager.uiController.showFight();
			List<HeroData> leftArmy = new List<HeroData>();
			
			string[] hs=null;
			// Formation source, in order: the playerFormation argument, then player.rpgHeroCodes,
			// then the first scene-1 default formation; if none exists f stays null and the Split
			// throws.
			if(playerFormation==null){
				if(!string.IsNullOrEmpty(gameManager.dataManager.player.rpgHeroCodes)){
					hs=gameManager.dataManager.player.rpgHeroCodes.Split('|');
				}else{
					PlayerFormation f =null;
					foreach(PlayerFormation m in gameManager.dataManager.PlayerFormation.Values){
						if(m.scene==1 && m.isDefault==1){
							f=m;
							break;
						}
					}
					hs=f.playerHeroCodes.Split('|');
				}
			}else{
				hs=playerFormation.playerHeroCodes.Split('|');
			}
			
			// A code not found in playerHeros loses its last character, once: "X7" becomes "X". If
			// the shortened code is still unknown, the lookup below throws.
			for(int i = 0; i < hs.Length; i++){
				if(!string.IsNullOrEmpty(hs[i]) && !gameManager.dataManager.playerHeros.ContainsKey(hs[i])){
					hs[i]=hs[i].Substring(0,hs[i].Length-1);
				}
			}
			
			foreach(string s in hs){
				if(string.IsNullOrEmpty(s)){
					continue;
				}
				PlayerHero ph=gameManager.dataManager.playerHeros[s];
				HeroInfo hi=gameManager.heroInfoDict[s];
				
				HeroData hero = new HeroData();
				// Added before its fields are filled; the same object is filled in place.
				leftArmy.Add (hero);
				hero.playerHeroId=ph.playerHeroId;
				hero.heroCode = ph.heroCode;
				
				hero.heroType = ph.heroType.Value;
				hero.armyType = ph.armyType.Value;
				hero.heroQuality = ph.heroQuality.Value;
				hero.heroLevel = ph.heroLevel.Value;
				hero.starLevel = ph.starLevel.Value;
				
				hero.heroSide = ph.heroSide.Value;
				hero.gender = ph.gender.Value;
				
				hero.strength = ph.strength.Value;
				hero.intelligence = ph.intelligence.Value;
				hero.leadership = ph.leadership.Value;
				hero.speed = ph.speed.Value;
				
				hero.physicalDefense = ph.physicalDefense.Value;
				hero.physicalAttackValue = ph.physicalAttackValue.Value;
				hero.magicalDefense = ph.magicalDefense.Value;
				hero.magicalAttackValue = ph.magicalAttackValue.Value;

				//蜀国使节玩法是解决“怠战”问题
				if(gameManager.dataManager.player.rpgAbility !=null && gameManager.dataManager.player.rpgAbility.Value!=0){
					// rpgAbility scales the four attack and defense stats as a percentage: with
					// rpgAbility 80, an attack of 500 becomes 80*500/100 = 400. Null or 0 leaves
					// them unchanged.
					hero.physicalDefense=gameManager.dataManager.player.rpgAbility.Value*hero.physicalDefense/MLMax;
					hero.physicalAttackValue=gameManager.dataManager.player.rpgAbility.Value*hero.physicalAttackValue/MLMax;
					hero.magicalDefense=gameManager.dataManager.player.rpgAbility.Value*hero.magicalDefense/MLMax;
					hero.magicalAttackValue=gameManager.dataManager.player.rpgAbility.Value*hero.magicalAttackValue/MLMax;
				}

				hero.maxTroopsNumber = ph.maxTroopsNumber.Value;
				// Non-pass fights always start at full troops.
				hero.troopsNumber = ph.maxTroopsNumber.Value;

				hero.skills = ph.skills.Split('|');
				
				hero.heroName=hi.heroName;
				
				hero.exp=ph.exp.Value;
				
				hero.criticalRate=ph.criticalRate.Value;
				
				hero.addSkillRate=ph.addSkillRate.Value;

				// Guild bonuses come after the rpgAbility scaling, so they are a percentage of the
				// already scaled values.
				addHeroAtt(gameManager,hero);
				
			}
			
			instance.fightData = new FightData(leftArmy, data.data.enemyHeros);
			instance.mode=FightMode.Control;
			instance.fightData.start((int)instance.mode);

			// The tutorial queue is built only after FightData.start, and the startFight trigger
			// is fired at once so a queued startFight entry (the button mask) plays before any
			// hero action.
			checkFightTeach(gameManager.dataManager);
			checkFightEvent("startFight",0,0,()=>{
			});

	
		}

		/// <summary>
		/// 提前加载武将动作Sprite集合，避免回放的时候loading到卡顿
		/// </summary>
		/// <param name="actions">Actions.</param>
		public void preLoadHeroData(FightAction[] actions){
			// Only the first ACTION_OP_HEROADD action in the array is used, and the method returns
			// right after it; an array without one leaves the earlier preload in place.
			if(actions!=null){
				foreach(FightAction fa in actions){
					if(fa.type== FightAction.ACTION_OP_HEROADD){
						Debug.Log("preLoadHeroData");
						// Earlier preloads are destroyed first, so the dictionary holds one
						// fight's heroes and Add cannot meet a duplicate key.
						clearPreLoadHeroData();
						GameManagerController gameManager = ManagerFinder.instance;
						
						foreach(KeyValuePair<string,HeroData> kv in fa.heros){
							string prefabName=gameManager.heroInfoDict[kv.Value.heroCode].actionImage
								      +"_action";
							
							GameObject actionPrefab=ResourceLoader.Load(ConstantController.HERO,prefabName,true) as GameObject;
							// A hero whose action prefab cannot be loaded falls back to the
							// liu_bei_action prefab instead of storing null.
							if(actionPrefab==null){
							
								actionPrefab=ResourceLoader.Load(ConstantController.HERO,"liu_bei_action",true) as GameObject;
							}
							
							preHeroObjects.Add(kv.Key,actionPrefab);
						}
						return;
					}
				}
			}
		}
		/// <summary>
		/// 清除武将动作预加载的数据
		/// </summary>
		public void clearPreLoadHeroData(){
			foreach(GameObject obj in preHeroObjects.Values){
				GameObject.Destroy(obj);
			}
			preHeroObjects.Clear();
		}


		/// <summary>
		/// 开始战斗
		/// </summary>
		public void startFight(FightEnterType fightEnterType,List<HeroData> leftHeros,List<HeroData> rightHeros,FightMode mode=FightMode.Control,Util.delegate_void finishBack=null){
			// Bare start for callers that already have both HeroData lists: it does not show the
			// fight UI, reset isGameOver, apply bonuses or build the tutorial queue.
			result=Constant.FIGHT_RESULT_ON_FIGHT;
			this.fightEnterType=fightEnterType;
			fightFinishBack=finishBack;
			instance.fightData = new FightData(leftHeros, rightHeros);
			instance.mode=mode;
			instance.fightData.start((int)instance.mode);
		}

		/// <summary>
		/// 开始战斗
		/// </summary>
		public void startPvpFight(GameManagerController gameManager,DataManagerController dataManager,ReturnData fightReturnData){


			// Replays a server-computed fight. Mode is set to Record before the records are
			// pushed; pushFightAction broadcasts the first one only if isFighting is already true,
			// otherwise fightByTurn plays them later.
			this.fightReturnData = fightReturnData;
			fightEnterType=FightEnterType.PVP;
			fightFinishBack=null;

			instance.mode=FightMode.Record;
			instance.pushFightAction(fightReturnData.data.fightEnd.fightRecords);
			isGameOver=false;
			
			//显示战斗层
			GameObject fightCity = gameManager.uiController.showFight();
		}
		/// <summary>
		/// 开始会武
		/// </summary>
		/// <param name="gameManager">Game manager.</param>
		/// <param name="actions">Fight actions.</param>
		/// <param name="type">Fight enter type.</param>
		/// <param name="fightFinishBack">Fight finish callback.</param>
		public void startWatchFight(GameManagerController gameManager,FightAction[] actions ,FightEnterType type=FightEnterType.WatchRecord,Util.delegate_void fightFinishBack=null){

			this.fightEnterType = type;
			this.fightFinishBack = fightFinishBack;

			instance.mode=FightMode.Record;
			// Wraps the actions in a ReturnData so fightReturnData has the same shape as after
			// startPvpFight.
			fightReturnData = new ReturnData();
			fightReturnData.data = new FightEnd();
			fightReturnData.data.fightEnd = new FightRecord();
			fightReturnData.data.fightEnd.fightRecords=actions;
			instance.pushFightAction(actions);
			isGameOver=false;

			
			//显示战斗层
			GameObject fightCity = gameManager.uiController.showFight();
		}

		/// <summary>
		/// 重新开始战斗
		/// </summary>
		public void restartFight(){
			// Replays from the first stored action; the turn setter also zeroes indexOfTurn.
			// Throws if fightActionList is empty.
			this.turn = 0;
			this.actionIndex = 0;
			EventCtl.instance.broadEvent(new FEvent("Event_Fight_Action",fightActionList[actionIndex++]));
		}

		/// <summary>
		/// 增加战斗动作
		/// </summary>
		/// <param name="actions">Actions.</param>
		/// <param name="play">If set to <c>true</c> play.</param>
		public void pushFightAction(FightAction[] actions,bool play=true) {
			
			// Appends and preloads; when playing it broadcasts fightActionList[actionIndex], which
			// is the oldest unplayed action and not necessarily the first one just added.
			fightActionList.AddRange(actions);
			preLoadHeroData(actions);

			if (play && isFighting) {
				EventCtl.instance.broadEvent(new FEvent("Event_Fight_Action",fightActionList[actionIndex++]));
			}
		}

		/// <summary>
		/// 增加半个战斗动作  该接口临时增加动图来播放动作的，所以需要立即执行
		/// </summary>
		public void pushHeros(FightAction actions){

			// Preloads before appending, and broadcasts even when not fighting.
			preLoadHeroData(new FightAction[]{actions});
			fightActionList.Add(actions);
			EventCtl.instance.broadEvent(new FEvent("Event_Fight_Action",fightActionList[actionIndex++]));
		}
		/// <summary>
		/// 增加战斗动作
		/// </summary>
		/// <param name="action">Action.</param>
		/// <param name="play">If set to <c>true</c> play.</param>
		public void pushFightAction(FightAction action,bool play=true) {
			
			// Unlike the array version, this neither preloads heroes nor checks isFighting before
			// broadcasting.
			fightActionList.Add(action);
			
			if (play) {
				EventCtl.instance.broadEvent(new FEvent("Event_Fight_Action",fightActionList[actionIndex++]));
			}
		}
		
		private int m_turn;
		public int turn{
			get{
				return m_turn;
			}
			set{
				// Every new turn restarts the per-turn counter.
				m_turn=value;
				indexOfTurn=0;
			}
		}




		
		/// <summary>
		/// 加载武将动作图片，和播放帧数
		/// </summary>
		public void loadHeroData(){
			// Registers one AnimationData holding two sprite entries, attack and ide, in the
			// shared DataManager.
			DataManager dataManager=DataManager.instance;
			AnimationData at=new AnimationData(1);
			at.addSpriteData("attack",new SpriteData(1,"dun_bing_attack",null,null,null));
			at.addSpriteData("ide",new SpriteData(1,"dun_bing_attack_0",new int[]{1},null,null));
			dataManager.addData(typeof(AnimationData),at);
			
		}

		/// <summary>
		/// Fight outcome code, FIGHT_RESULT_ON_FIGHT while undecided; in Control mode fightByTurn
		/// keeps generating actions until it changes.
		/// </summary>
		public int result;   
		/// <summary>
		/// 战斗结果
		/// </summary>
		/// <param name="result">Result.</param>
		public void fightResult(int result){
			this.result = result;
			// Test fights also write the recorded actions to a JSON file.
			if(fightEnterType==FightEnterType.Test){
				creatRecordFile();
			}
			
		}

		/// <summary>
		/// 战斗结束显示战斗结果
		/// </summary>
		public void showFightResult(){

			// The finish callback runs before the Event_Fight_Result broadcast; the event carries
			// 1 for a win and 0 for any other result.
			isFighting = false;
			isGameOver=true;
			if(fightFinishBack!=null){
				fightFinishBack.Invoke();
			}
			EventCtl.instance.broadEvent(new FEvent("Event_Fight_Result",new ValueData(0,result==Constant.FIGHT_RESULT_WIN?1:0)));
			
		}

		/// <summary>
		/// While true, fightByTurn returns false without playing or generating anything.
		/// </summary>
		public bool puaseTurn=false;
		/// <summary>
		/// 开始战斗
		/// </summary>
		public bool fightByTurn() {
			// Returns true once the fight is over so the caller can stop stepping.
			if(isGameOver){
				return true;
			}

			if(puaseTurn){
				return false;
			}

			// Modes other than Record and Control do nothing and return false.
			switch(mode){
			case FightMode.Record:
				// Record mode only replays stored actions; when they run out it shows the result
				// but returns false, and the next call returns true through isGameOver.
				if(actionIndex<fightActionList.Count){
					EventCtl.instance.broadEvent(new FEvent("Event_Fight_Action",fightActionList[actionIndex++]));
				}else{
					showFightResult();
				}
				break;
			case FightMode.Control:
				if (isFighting ) {
					// Queued actions are always played before the manager is asked to compute the
					// next one.
					if(actionIndex<fightActionList.Count){
					EventCtl.instance.broadEvent(new FEvent("Event_Fight_Action",fightActionList[actionIndex++]));
					}else if(result==Constant.FIGHT_RESULT_ON_FIGHT){
						fightData.getManagerFight().fightByOnAction();
					}else{

						showFightResult();
						return true;
					}
				} else {
					// When not fighting, queued actions are not broadcast; the manager is asked
					// directly or the result is shown.
					if(result==Constant.FIGHT_RESULT_ON_FIGHT){
					fightData.getManagerFight().fightByOnAction();
					}else{
						
						showFightResult();
						return true;
					}
				}
				break;
			}
			return false;
		}

		/// <summary>
		/// 计算战斗数据 统计玩家武将的回合 
		/// </summary>
		/// <returns>The fight data.</returns>
		public FightCountRecord countFightData(){
			// Rebuilds statistics by walking every stored action. Positions below 6 belong to the
			// left side, 6 and above to the right.
			FightCountRecord fightCount=new FightCountRecord();
			
			List<FightAction> list= fightActionList;
			foreach(FightAction fa in list){
				switch(fa.type){
				case FightAction.ACTION_OP_HEROADD:
					int leftNum=0;
					int rightNum=0;
					foreach(string k in fa.heros.Keys){
						var v=fa.heros[k];
						int pos=int.Parse(k);
						if(pos<6){
							leftNum+=v.maxTroopsNumber;
						}else{
							rightNum+=v.maxTroopsNumber;
						}
					}
					
					// Each hero-add action replaces both side records, so only the totals of the
					// last one remain.
					fightCount.left=new FightSideRecord(true,leftNum,fightView.leftHeros);
					fightCount.right=new FightSideRecord(false,rightNum,fightView.rightHeros);
					break;
				case FightAction.ACTION_OP_ATTACK:
					if(fa.buffValue !=null && fa.buffValue !=0){
						
						if(fa.actor<6){
							fightCount.left.heroHpUpdate((int)fa.actor,(int)fa.buffValue);
						}else{
							fightCount.right.heroHpUpdate((int)fa.actor,(int)fa.buffValue);
						}
					}
					if(!string.IsNullOrEmpty(fa.action)){
						// value and affect are parallel: each value entry is a signed amount for
						// the hero at the same index in affect. Empty, "0" and "miss" entries are
						// skipped.
						int len=fa.value==null?0:fa.value.Length;
						
						
						for(int i=0;i<len;i++){
							
							if(!string.IsNullOrEmpty(fa.value[i]) && fa.value[i]!="0"  && fa.value[i]!="miss"){
								// A non-numeric entry makes int.Parse throw. Negative amounts
								// count as damage dealt by the actor, positive ones as healing by
								// the actor, and the target's hp update gets the signed amount.
								// Example: actor 2, value "-120", affect 7 gives
								// left.heroHurt(2,120) and right.heroHpUpdate(7,-120).
								int hurt=int.Parse(fa.value[i]);
								//受伤
								if(hurt<0){
									if(fa.actor<6){
										fightCount.left.heroHurt((int)fa.actor,-hurt);
									}else{
										fightCount.right.heroHurt((int)fa.actor,-hurt);
									}
								}else if(hurt>0){
									if(fa.actor<6){
										fightCount.left.heroAddHp((int)fa.actor,hurt);
									}else{
										fightCount.right.heroAddHp((int)fa.actor,hurt);
									}
								}
								if(fa.affect[i]<6){
									fightCount.left.heroHpUpdate((int)fa.affect[i],hurt);
								}else{
									fightCount.right.heroHpUpdate((int)fa.affect[i],hurt);
								}
							}
						}
					}
					break;
				case FightAction.ACTION_OP_ROUND:
					// Overwritten on every round action, so it ends as the last round seen.
					fightCount.round=(int)fa.round;
					break;
				}
			}

			return fightCount;

		}

		/// <summary>
		/// 生成回放战报的Json记录
		/// </summary>
		/// <returns>The record json.</returns>
		public string creatRecordJson(){
			// Serializes the record editor's action list with LitJson.
			return JsonMapper.ToJson(fightData.getRecordEditor().getFightRecords());
		}

		/// <summary>
		/// 生成回放战报的Json文件记录，用于方便一个指定的战斗记录  测试人员通过战报和日志来分析战斗
		/// </summary>
		public void creatRecordFile(){
			string fileContent=creatRecordJson();
			string fileName=string.Empty;
			// In the editor the file goes to the current working directory, elsewhere under
			// persistentDataPath.
			if(!Application.isEditor){
				fileName=Application.persistentDataPath+"//";
			}
			// hh is the 12-hour clock and the writer appends, so two dumps with the same stamp
			// (same second, or twelve hours apart on one date) go into one file.
			fileName+="fight"+"_"+DateTime.Now.ToString("yyyy-MM-dd-hh-mm-ss")+".json";
			
			using(StreamWriter sw = new StreamWriter(fileName, true, System.Text.Encoding.UTF8)){
				sw.WriteLine(fileContent);
				sw.Close();
			}
		}


		
		public Hero getHero(int id){
			// The left side is checked first; returns null when neither side has the id.
			if(fightView.leftHeros.ContainsKey(id)){
				return fightView.leftHeros[id];
			}else if(fightView.rightHeros.ContainsKey(id)){
				return fightView.rightHeros[id];
			}
			return null;
		}
	}
}
