/*
 * Opens a talk dialog with a hero's avatar, name and a line of text, and continues only when the
 * dialog is clicked. On click the dialog is destroyed, then the next action plays or back is
 * called. play itself returns right after building the dialog.
 */
using System;
using UnityEngine;

namespace Com.Belveza.Sgyy.Fight
{
    public class TalkData : ActionData
    {
        public TalkData(string content,int heroid=-1){
            this.content=content;
            this.heroid=heroid;
        }

        public bool pauseFight=false;
        public ActionData nextActionData;
        public string content;
        private int heroid;

        public override void play(FightView fightView, object value, Util.delegate_void back)
        {
            fightView.logic.puaseTurn=this.pauseFight;
            // -1 means the speaker comes from value, an int hero id. The id is then kept in the
            // field, so later plays use the same hero.
            if(heroid==-1) {
                heroid=(int)value;
            }

			GameManagerController gmc=ManagerFinder.instance;
			GameObject talkdialog =UnityEngine.Object.Instantiate(Resources.Load("Prefabs/dialogLeft")) as GameObject;
            MyUtil.initOneObject(talkdialog,fightView.transform.parent.gameObject);
            talkdialog.transform.localPosition=new Vector3(0,-200,0);
            OnDialogClick ocClick =talkdialog.GetComponent<OnDialogClick>();
            Hero hero=fightView.logic.getHero(heroid);
            // The hero's code must be in heroInfoDict, or the lookup throws.
            Nortadex.Hero.HeroInfo info=gmc.heroInfoDict[hero.att.code];
            GameObject avantar =ResourceLoader.Load(ConstantController.HERO,info.heroCode) as GameObject;
            MyUtil.initOneObject(avantar,ocClick.avatarRoot);
            avantar.GetComponentInChildren<UISprite>().spriteName=info.talkPrefix;
            avantar.GetComponentInChildren<UISprite>().MakePixelPerfect();
            // Scales the avatar to 240 wide while keeping its proportions: a 480 by 600 sprite
            // gives times 2 and a height of 300.
            float times=avantar.GetComponentInChildren<UISprite>().width/240f;
            float height=avantar.GetComponentInChildren<UISprite>().height/times;
            avantar.GetComponentInChildren<UISprite>().width=240;
            avantar.GetComponentInChildren<UISprite>().height=(int)(height);
            avantar.transform.localPosition=new Vector3(-110,0,0);
            avantar.GetComponentInChildren<UISprite>().depth=5;
            ocClick.heroName.text=info.heroName+":";
            ocClick.content.text=this.content;
            talkdialog.AddComponent<UIPanel>().depth=40;
            // Everything after the dialog is shown happens in this callback.
            ocClick.clickBack=()=>{
                GameObject.Destroy(talkdialog);
                if(nextActionData!=null) {
                    this.nextActionData.play(fightView,value,back);
                }else{
                    back();
                }
            };
        }
    }
}
