/*
 * Controls one hero's skill button. It links itself to a Hero, shows the hero's head icon, quality
 * frame and cooldown digit, and uses check to decide whether the button can be clicked. EventCtl
 * events for turns, big skills, attribute changes, skill points and fight results re-run check or
 * force the button off, and so do the buff calls from Hero. Clicking spends the skill's points,
 * queues the hero in the fight sequence, and marks the skill as waiting until the big-skill event
 * starts its cooldown.
 */
using UnityEngine;
using mmvc.manager;
namespace Com.Belveza.Sgyy.Fight {
	public class SkillWidget : MonoBehaviour{
		
		public GameObject effect;
		private static UIAtlas heroHeadAtlas;
		public UISprite iconSprite;
		public UISprite bgSprite;
		public UISprite spriteCoolRound;
		private Hero m_hero;
		public Hero hero{
			get{ return m_hero;}
			set{m_hero = value; 
				// The head atlas is loaded once into a static field and shared by all widgets; the
				// loaded object is destroyed once its atlas is taken.
				if(heroHeadAtlas==null)
				{
					GameObject iconObject = ResourceLoader.Load(ConstantController.HERO,"hero_icon",true) as GameObject;
					heroHeadAtlas = iconObject.GetComponent<UISprite>().atlas;
					GameObject.Destroy(iconObject);
				}
				m_hero.skillWidget=this;
				
				iconSprite.atlas=heroHeadAtlas;
				iconSprite.spriteName = m_hero.att.code+"_head";
				
				iconSprite.MakePixelPerfect();
				bgSprite.spriteName = "m0_wjk"+m_hero.att.heroQuality;
				// OnEnable must already have run, since the dealer registered there is looked up
				// by hash code to stamp the hero id. Only the hero's first skill is used.
				EventCtl.instance.getEventDealer(this.GetHashCode()).id = m_hero.id;
				gameObject.name="skillwidget-"+m_hero.att.code;
				skill = DataManager.instance.skillList[m_hero.att.skills[0]];
				roundIndex = -1;
			}
		}
		private int m_roundIndex;
		private int roundIndex{
			get{
				return m_roundIndex;
			}
			set{
				m_roundIndex = value;
				// Non-negative rounds show a digit sprite; 0 fades it out over one second, and a
				// negative value hides it.
				if(m_roundIndex>=0)
				{
					spriteCoolRound.alpha = 1;
					spriteCoolRound.gameObject.SetActive(true);
					spriteCoolRound.spriteName = "m2_3shuzi"+roundIndex;
					if(m_roundIndex==0)
					{
						TweenAlpha.Begin(spriteCoolRound.gameObject,1f,0);
					}
				}else{
					spriteCoolRound.gameObject.SetActive(false);
				}
			}
		}
		private bool m_enable;
		public bool enable{
			get{
				return m_enable;
			}set{
				m_enable=value;
				// Disabled icons are drawn at half brightness and half alpha, and re-applying
				// isSkillWait sets a red or white background. In Watch mode the collider stays
				// off, so the button is display-only.
				iconSprite.color = m_enable?Color.white:new Color(0.5f,0.5f,0.5f,0.5f);
				if(m_enable)
				{
					bgSprite.color =Color.red;
				}else{
					isSkillWait = m_isSkillWait;
				}
				
				if(FightLogic.instance.mode == FightMode.Watch)
				{
					GetComponent<Collider2D>().enabled = false;
				}else{
					GetComponent<Collider2D>().enabled = m_enable;
				}
				effect.SetActive(m_enable);

			}
		}
		private bool m_isSkillWait;


		private SkillData skill;
		private int actionCountInTurn;
		public bool isSkillWait{
			set{
				// Ignored outside a fight. Each time waiting turns on, the per-turn action count
				// rises and is copied to the hero's fight data; check and OnClickWidget use that
				// count to block a second use in the same turn.
				if(!FightLogic.instance.isFighting)
				{
					return;
				}
				m_isSkillWait = value;
				bgSprite.color = value?Color.red:Color.white;
				if(m_isSkillWait)
				{
					actionCountInTurn++;
					FightLogic.instance.fightData.getCurrentHeros()[m_hero.id].actionCountInTurn=actionCountInTurn;
				}
			}
		}



		void OnEnable()
		{
			EventCtl.EventDealer dealer = new EventCtl.EventDealer (this.GetHashCode ());
			EventCtl.instance.registerEventDealer (dealer);
			dealer.registerEventDealBacker("Event_ML_Action", onActionML);
			dealer.registerEventDealBacker ("Event_Fight_Turn", onActionTurn);
			dealer.registerEventDealBacker ("Event_Fight_BigSkill", onActionBigSkill);

			dealer.registerEventDealBacker ("Event_Att_Action", onActionAttUpade);
			dealer.registerEventDealBacker("Event_Fight_Result", onFightResult);
			
		}
		void OnDisable()
		{
			EventCtl.instance.unregisterEventDealer (this.GetHashCode ());
		}
		public void onActionAttUpade(object data)
		{

			if(m_hero.att.hp<=0)
			{
				enable = false ;
			}
		}

		public void onFightResult(object data)
		{
			ValueData vd = (ValueData) data;
			enable = false;
		}
		public void onActionBigSkill(object data)
		{
			ValueData bd = (ValueData) data;
			isSkillWait = false;
			roundIndex =skill.cdRounds;
			
		}
		public void onActionBuffAdd(object data)
		{
			BuffData bd = (BuffData) data;
			enable = check();
		}
		public void onActionBuffDelete(object data)
		{
			BuffData bd = (BuffData) data;
			enable = check();
		}
		private void onActionTurn(object data)
		{
			// A new turn clears the per-turn count and waiting flag and counts the cooldown down
			// by one. After cdRounds 2 it shows 2, then 1, then 0, and at 0 check no longer
			// blocks.
			actionCountInTurn =0;
			m_isSkillWait=false;
			if(FightLogic.instance.mode==FightMode.Control)
				FightLogic.instance.fightData.getCurrentHeros()[m_hero.id].actionCountInTurn=actionCountInTurn;
			if(roundIndex>0)
			{
				roundIndex--;
			}
			enable = check();
		}
		private void onActionML(object data)
		{
			if(m_hero==null)
			{
				return  ;
			}
			enable = check();
		}
		public void OnClickWidget()
		{
			if(m_isSkillWait || actionCountInTurn>0)
			{
				return  ;
			}
			
			// updateSkillNumber gets the negated cost and returns the points left, which the view
			// shows. The hero id is inserted negated into the fight sequence.
			int left = FightLogic.instance.fightData.getManagerFight().updateSkillNumber(m_hero.id,-skill.usePoint);
			
			FightLogic.instance.fightView.event_MLAction(m_hero.id, left);
			FightLogic.instance.fightSequence.insert(-m_hero.id);
			//到时候再减掉
			FightLogic.instance.fightData.getCurrentHeros()[m_hero.id].setIsRemoveML(true);
			isSkillWait = true;
			enable = false;
		}
		/// <summary>
		/// The conditions are tested in order. The button is enabled only if the skill is not
		/// waiting, is unused this turn and is off cooldown, and if the points left are at least
		/// usePoint. The hero must also be alive, with att.getState() returning 1. Watch mode reads
		/// the points from the view instead of the fight manager.
		/// </summary>
		private  bool check()
		{
			if(m_isSkillWait )
			{
				return  false;
			}
			
			if(actionCountInTurn>0)
			{
				return  false;
			}
			if(skill!=null && roundIndex>0)
			{
				return  false;
			}

			int left = (FightLogic.instance.mode==FightMode.Watch)?FightLogic.instance.fightView.lefML:FightLogic.instance.fightData.getManagerFight().getLeftSkillNumber();
			
			if(left<=0)
			{
				return  false;
			}
			
			if(left<skill.usePoint)
			{
				return false;
			}
			
			if(m_hero.att.hp<=0)
			{
				return  false;
			}
			
			if(m_hero.att.getState()!=1)
			{
				return  false;
			}
			
			return true;
		}
	}
}
