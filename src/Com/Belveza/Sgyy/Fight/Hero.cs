/*
 * Drives one hero on the fight screen. It builds the hero's stats and Spine model from HeroData,
 * reacts to attribute and buff events from EventCtl, and plays the visuals for each state. The
 * fight flow runs through callbacks. actionMoveToAttack stores a callback and, once its tween
 * ends, switches to attack. That plays the attack clip, whose key event asks FightLogic to check
 * "attackEnd" and then runs the stored callback. Damage and buff handlers end with
 * waitForActionOver, which reports the action's end and, after a delay, triggers the next turn
 * step. Delays and tweens are divided by the fight view's playSpeed, so a speed of 2 halves them.
 */
using UnityEngine;
using System.Collections;
using mmvc.manager;
namespace Com.Belveza.Sgyy.Fight {
	public class Hero : MonoBehaviour {
		public enum HeroState
		{
			ide, attack,die,hurt
		}
		public enum HeroDir
		{
			Left,Right
		}
		public GameObject heroSprite;
		public GameObject objBuffEffect;
		public HeroAtt  att ;
		public HeroAttWidget attWidget;
		public SkillWidget skillWidget;
		public UILabel valueLabel;
		public GameObject atttackEffect;
		public UISprite buffEffect;


		public int id{
			get
			{
				return  att.id;
			}
		}

		public	float displayRate = 1f;
		private AnimationData          m_aniData;
		public AnimationData animationData{
			get{ return m_aniData; }
			set{ m_aniData = value; }
		} 
		public  BaseAnimation animationHero;
		private HeroState    m_heroState;
		public HeroState heroState{
			get{ return m_heroState; }
			// Setting the state applies its visuals at once. Idle restores white tints. Hurt
			// flashes red through a tween that resets to white when done. Attack plays "gongji"
			// once with onAnimationPlayEnd as its end callback. Die pauses "daiji" and greys the
			// model and every child sprite under objControl.
			set{ 
				m_heroState = value;
				switch(m_heroState)
				{
					case HeroState.ide:
						animationHero.play("daiji",null,-1);
						UISprite[] list = objControl.GetComponentsInChildren<UISprite>();
						foreach(UISprite sprite in list)
						{
							sprite.color = Color.white;
						}
						break;
					case HeroState.hurt:
						animationHero.play("daiji",null,-1);
						animationHero.setColor(Color.red);
						TweenColor tc = UITweener.Begin<TweenColor>(heroModel,0.1f/FightLogic.instance.fightView.playSpeed);
						tc.from=Color.white;
						tc.to = Color.red;
						tc.SetOnFinished(new EventDelegate.Callback(() => {
							tc.value= Color.white;
							animationHero.setColor(Color.white);
						}));
						break;
					case HeroState.attack:
						animationHero.play("gongji",onAnimationPlayEnd,1);
						break;
					case HeroState.die:
						animationHero.play("daiji",null,-1);
						animationHero.pause();
						animationHero.setColor(Color.grey);
						list = objControl.GetComponentsInChildren<UISprite>();
						foreach(UISprite sprite in list)
						{
							sprite.color = Color.grey;
						}
						break;
				}
			}
		} 
		Vector3 standPos;
		public GameObject objControl;
		public GameObject heroModel;


		void Awake()
		{
			// Records the resting position of objControl; move-back snaps to it, and the heroDir
			// setter refreshes it.
			standPos = new Vector3 (objControl.transform.localPosition.x, objControl.transform.localPosition.y, objControl.transform.localPosition.z);
		}
		void OnEnable()
		{
			// The dealer is keyed by this component's hash code, which is how OnDisable removes it
			// and resetByData finds it to stamp the hero id.
			EventCtl.EventDealer dealer = new EventCtl.EventDealer (this.GetHashCode ());
			EventCtl.instance.registerEventDealer (dealer);
			dealer.registerEventDealBacker ("Event_Att_Action", actionAtt);
			
			dealer.registerEventDealBacker ("Event_Fight_Buff_Add", actionBuffAdd);
			
			dealer.registerEventDealBacker ("Event_Fight_Buff_Delete", actionBuffDelete);
			
			dealer.registerEventDealBacker ("Event_Fight_Buff_Effect", actionBuffEffect);
			
		}
		void OnDisable()
		{
			EventCtl.instance.unregisterEventDealer (this.GetHashCode ());
		}
		public void stop()
		{
			actionMoveBack ();
			StopAllCoroutines ();
		}
		public void resetByData(int id,string code,HeroData data )
		{
			att = new HeroAtt(id);
			att.hp = data.troopsNumber;
			att.hpmax = data.maxTroopsNumber;
			att.level = data.heroLevel;
			att.armyType = data.armyType;
			att.skills = data.skills;
			att.code = data.heroCode;
			att.heroid = data.playerHeroId + "";
			att.heroName = data.heroName;
			att.heroQuality = data.heroQuality;
			attWidget.flushAtt (att);
			
			GameManagerController gameManager =  ManagerFinder.instance ;
			
			string spineName = gameManager.heroInfoDict[data.heroCode].actionImage +"_action";
			// displayRate is parsed with the invariant culture so a string like "0.8" reads the
			// same under any device locale; it later scales the model uniformly.
			displayRate = float.Parse (gameManager.heroInfoDict [data.heroCode].displayRate, System.Globalization.CultureInfo.InvariantCulture);
			
			string finalSpineName = null;
			if (this.heroSprite != null) {
				GameObject.Destroy(this.heroSprite);
				heroSprite = null;
			}
			// A hero object preloaded by FightLogic under this code is reused. Otherwise the Spine
			// prefab is loaded by name, and if that fails the fixed "liu_bei" hero is loaded
			// instead. That code is written back into both data and att so later lookups by code
			// match the model.
			if(FightLogic.instance.preHeroObjects.ContainsKey(code))
			{
				heroSprite = FightLogic.instance.preHeroObjects[code];
			}
			
			if (heroSprite == null) {
				heroSprite = ResourceLoader.Load(ConstantController.HERO,spineName,true) as GameObject;
				if(heroSprite == null)
				{
					data.heroCode="liu_bei";
					att.code = data.heroCode;
					finalSpineName = "liu_bei_action";
					heroSprite = ResourceLoader.Load(ConstantController.HERO, finalSpineName,true) as GameObject;
				}else{
					finalSpineName =data.heroCode;
				}
			}
			MyUtil.initOneObject(heroSprite,heroModel);
			heroSprite.layer = heroModel.layer;
			// Uniform scale from displayRate, e.g. 0.8 on all three axes.
			heroSprite.transform.localScale=new Vector3(displayRate,displayRate,displayRate);
			animationHero = heroSprite.GetComponent<SpineAnimation>();
			if(animationHero==null)
			{
				animationHero = heroSprite.AddComponent<SpineAnimation>();
			}

			// Depth defaults to the hero id; attack moves raise it to 10 and actionMoveBack
			// restores the id.
			animationHero.setDepeth(id);
			addAttackKeyEvent ();

			heroState = HeroState.ide;
			valueLabel.gameObject.SetActive(false);
			atttackEffect.SetActive(false);
			buffEffect.gameObject.SetActive(false);
			EventCtl.instance.getEventDealer (this.GetHashCode ()).id = id;
		}
		public void clearAttackKeyEvent()//清理所有的关键帧事件
		{
			animationHero.setAnimationKeyEvent (null);
		}
		public void addAttackKeyEvent()
		{
			// The key event fires from the attack animation; FightLogic's "attackEnd" check runs
			// first, and only its callback invokes the stored actionAttackBack.
			animationHero.setAnimationKeyEvent(()=>	{
				FightLogic.instance.checkFightEvent("attackEnd", id, 0, ()=>{

					if (actionAttackBack != null) {
						actionAttackBack ();
					}
				});
			});
		}
		private void onAnimationPlayEnd()
		{
			// Reached from the attack clip's end callback; hurt and attack return to idle, idle
			// and die stay as they are.
			switch(m_heroState)
			{
				case HeroState.ide:
					break;
				case HeroState.hurt:
					heroState =  HeroState.ide;
					break;
				case HeroState.attack:
					heroState =  HeroState.ide;
					break;
				case HeroState.die:
					break;
			}
		}
		public HeroDir heroDir{
			get{
				return att.heroDir;
			}
			set{
				// Only a change of direction does anything. Turning Left mirrors the model with an
				// x scale of -1 and moves the stat widget and objControl to fixed x positions 130
				// and 60. standPos is then re-read so move-back returns to the new spot.
				if(att.heroDir == value)
					return;
				att.heroDir = value;
				if(att.heroDir== HeroDir.Left)
				{
					heroModel.transform.localScale = new Vector3((att.heroDir==HeroDir.Left?-1:1),1f,1f);
					attWidget.transform.localPosition = new Vector3(130,attWidget.transform.localPosition.y,attWidget.transform.localPosition.z);
					objControl.transform.localPosition= new Vector3(60,objControl.transform.localPosition.y,objControl.transform.localPosition.z);
				}
				standPos = new Vector3 (objControl.transform.localPosition.x, objControl.transform.localPosition.y, objControl.transform.localPosition.z);
				atttackEffect.transform.localScale = new Vector3(1f,1f,1f);
			}
		}
		public void actionAtt(object data)
		{
			AttData attdata = (AttData) data;
			Att attType = attdata.attType;
			switch(attType)
			{
				case Att.Hp:
					// The HP change is signed and clamped to 0..hpmax: hp 50 with value -80 gives
					// -30, stored as 0; hp 90 of 100 with +30 is stored as 100.
					att.hp += (int)attdata.value;
					if(att.hp <0)
					{
						att.hp = 0;
					}else if(att.hp> att.hpmax)
					{
						att.hp = att.hpmax;
					}
					heroState = HeroState.hurt;
					valueLabel.gameObject.SetActive(true);
					// A zero change shows "miss". Damage and misses use a yellow tint, healing
					// uses green, and crits or misses are drawn at double scale.
					valueLabel.text = (attdata.value==0?"miss":attdata.value+"");
					valueLabel.color= (attdata.value<=0?new Color(1f,249f/255,84f/255):Color.green);
					valueLabel.transform.localScale = (attdata.crit==1||attdata.value==0?Vector3.one*2:Vector3.one);

					valueLabel.transform.localPosition = new Vector3(0,40,0);
					TweenPosition tp = TweenPosition.Begin(valueLabel.gameObject,1f/FightLogic.instance.fightView.playSpeed,new Vector3(0,80,0));
					// Once the number has floated from y 40 to y 80, a hero at 0 HP switches to
					// die, and waitForActionOver runs if nextAction is set.
					tp.SetOnFinished(new EventDelegate.Callback(()=>{
						valueLabel.gameObject.SetActive(false);
						if(att.hp == 0)
						{
							heroState = HeroState.die;
						}
						if(attdata.nextAction)
						{
							waitForActionOver();
						}
					}));
					break;
				default:
					break;
			}
			attWidget.actionAtt (data);
			// A non-null attackAction also plays an effect animation over the hero, taking its
			// atlas from the loaded "skillEffect" object. "normal" maps to the basic attack sprite
			// prefix; other values are skill keys looked up in DataManager.
			if (attdata.attackAction != null) {
				atttackEffect.gameObject.SetActive(true);
				
				GameObject preObject = ResourceLoader.Load(ConstantController.OTHER,"skillEffect",false) as GameObject;
				atttackEffect.GetComponent<UISprite>().atlas= preObject.GetComponent<UISprite>().atlas;
				
				string skillName = attdata.attackAction=="normal"?"basicAttack":DataManager.instance.skillList[attdata.attackAction].skillEffect;
				AnimationData ad = new AnimationData(1);
				ad.addSpriteData("attack",new SpriteData(1,skillName));
				FrameAnimation fa = atttackEffect.GetComponent<FrameAnimation>();
				fa.sprite.setPlaySpeedScale(FightLogic.instance.fightView.playSpeed);
				fa.data = ad;
				// The effect plays once and hides itself. For HP changes with nextAction it also
				// calls waitForActionOver, as the label tween above does.
				fa.play("attack",()=>{
					atttackEffect.gameObject.SetActive(false);

					if(attdata.attType==Att.Hp)
					{
						if (attdata.nextAction) {
							waitForActionOver ();
						}
					}
				},1);
			}
		}
		public void actionBuffAdd(object data)
		{
			BuffData buff = (BuffData) data;
			// The buff must be in att.buffList before the widget call, because HeroAttWidget
			// places the new icon from the list's count.
			att.buffList.Add(buff);
			attWidget.actionBuffAdd(buff);
			if(skillWidget !=null)
			{
				skillWidget.onActionBuffAdd(buff);
			}
		}
		public void actionBuffEffect(object data)
		{
			BuffData buff = (BuffData) data;
			
			attWidget.actionBuffEffect(buff);
			
			buffEffect.gameObject.SetActive(true);
			buffEffect.spriteName = buff.buffCode;
			
			// After 0.5/playSpeed seconds the buff sprite fades in from alpha 0 over 0.2/playSpeed
			// seconds and then hides. Only then are the buffs named in deleteBuffs removed and the
			// action closed.
			StartCoroutine(waitFor(()=>{
				
				TweenAlpha ta = TweenAlpha.Begin(buffEffect.gameObject,0.2f/FightLogic.instance.fightView.playSpeed,1);
				ta.from=0;
				ta.SetOnFinished(new EventDelegate.Callback(() => {
					ta.value= 1;
					buffEffect.gameObject.SetActive(false);
					if(buff.deleteBuffs !=null)
					{
						foreach(string str in  buff.deleteBuffs)
						{
							// Removal matches on the buff code, so the other constructor fields
							// are zero.
							actionBuffDelete(new BuffData(0,0,0,SkillData.getBuffCode(str),0));
						}
					}
					if (buff.nextAction) {
						waitForActionOver ();
					}
				}));
				
				
			},0.5f/FightLogic.instance.fightView.playSpeed));
		}
		public void actionBuffDelete(object data)
		{
			BuffData buff = (BuffData) data;
			att.removeBuff(buff);
			attWidget.flushBuffList(att.buffList);
			if(skillWidget !=null)
			{
				skillWidget.onActionBuffDelete(buff);
			}
			if(buff.nextAction)
			{
				waitForActionOver();
			}
		}
		/// <summary>
		/// Set by actionMoveToAttack and invoked from the attack key event once FightLogic's
		/// "attackEnd" check calls back.
		/// </summary>
		private Util.delegate_void actionAttackBack;
		/// <summary>
		/// A value reported to the fight view when the hero moves back; zero means nothing is
		/// reported.
		/// </summary>
		public int mlAction;



		public void actionMoveToAttack(string attackName,float duration,Util.delegate_void back)
		{

			animationHero.setDepeth(10);
			// Steps 100 units from standPos toward the facing side over the given duration; attack
			// state starts when the tween finishes.
			TweenPosition tp = TweenPosition.Begin(objControl,duration,new Vector3(heroDir==HeroDir.Right?standPos.x+100:standPos.x-100,standPos.y,standPos.z));
			actionAttackBack = back;
			tp.SetOnFinished(new EventDelegate.Callback(() => {
				heroState = HeroState.attack;
			}));
		}
		public void actionMoveTo(float duration,Util.delegate_void back)
		{
			animationHero.setDepeth(10);
			TweenPosition tp = TweenPosition.Begin(objControl,duration,new Vector3(heroDir==HeroDir.Right?standPos.x+100:standPos.x-100,standPos.y,standPos.z));

			tp.SetOnFinished(new EventDelegate.Callback(() => {
				back();
			}));
		}
		public void actionMoveBack()
		{
			animationHero.setDepeth(id);
			// Snaps back to standPos without a tween and returns to idle. A non-zero mlAction is
			// sent to the fight view and checked as "actionEnd_Mp" with the view's lefML, then
			// cleared so it is sent once.
			objControl.transform.localPosition = new Vector3 (standPos.x, standPos.y, standPos.z);
			heroState = HeroState.ide;
			if(mlAction!=0)
			{
				FightLogic.instance.fightView.event_MLAction(id,mlAction);
				FightLogic.instance.checkFightEvent("actionEnd_Mp",id,FightLogic.instance.fightView.lefML,()=>{});
				mlAction=0;
			}
		}

		public void waitForMoveBack()
		{

			StartCoroutine(waitFor(()=>{
				actionMoveBack();
			},0.2f/FightLogic.instance.fightView.playSpeed));
		}
		/// <summary>
		/// FightLogic first checks "actionEnd"; its callback then waits 1/playSpeed seconds before
		/// calling fightByTurn for the next step.
		/// </summary>
		public void waitForActionOver()
		{
			FightLogic.instance.checkFightEvent("actionEnd",0,0,()=>	{
				StartCoroutine(waitFor(()=>{
					FightLogic.instance.fightByTurn();
				},1/FightLogic.instance.fightView.playSpeed));
			});

		}
		/// <summary>
		/// Shared delay helper: runs dv after wait seconds of scaled game time; stop cancels
		/// pending ones through StopAllCoroutines.
		/// </summary>
		public IEnumerator waitFor(Util.delegate_void dv,float wait)
		{
			yield return new WaitForSeconds(wait);
			dv();
		}
		
		public void actionMoveTo(Vector3  pos,float duration,Util.delegate_void back)
		{
			TweenPosition tp = TweenPosition.Begin(objControl,duration,pos);
			tp.SetOnFinished(new EventDelegate.Callback(() => {
				if(back!=null)
				{
					back();
				}
			}));
		}
		public Vector3 getControlPos()
		{
			return objControl.transform.localPosition;
		}

		/// <summary>
		/// A hero can act only while alive and idle. isDie is already true at zero HP before the
		/// die state is set, e.g. while the damage label is still floating.
		/// </summary>
		public bool enableAction{
			get{ return att.hp >0 && HeroState.ide == heroState ;}
		}
		public bool isDie{
			get{ return att.hp <=0 || HeroState.die == heroState ;}
		}

	}
}
