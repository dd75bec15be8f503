/*
 * Plays a hero's big-skill cut-in. startPlay clones the hero's animation, builds hidden word
 * sprites and lays everything out for the hero's facing. Update then opens the clip panel a step
 * per frame and starts the attack once it is fully open. The clone's animation key event drives
 * startWordEffect, which reveals the words one by one and, after the last, waits half a second
 * before finish tears everything down. The hero's attack key event is cleared at the start and
 * restored in finish.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.Belveza.Sgyy.Fight
{
    public class BigSkillWidget:MonoBehaviour
    {
        public GameObject bgObject;
        Util.delegate_void skillfinishEvent;
        Hero hero;
        BaseAnimation ani;
        SkillData skill;

        public GameObject wordEffectsParent;
        public Transform heroParent;

        public UIPanel panelClip;
        /// <summary>
        /// Current clip height. 0 hides the panel, and Update raises it to 320.
        /// </summary>
        float size;
        /// <summary>
        /// Index of the next word sprite to reveal. startPlay resets it and each finished tween
        /// advances it.
        /// </summary>
        int skillindex = 0;
        /// <summary>
        /// Word sprites built by startPlay. finish destroys them and clears the list, so each run
        /// starts empty.
        /// </summary>
        List<GameObject> wordEffects=new List<GameObject>();

        public void startPlay(Hero hero, SkillData skill, Util.delegate_void skillfinishEvent)
        {
            this.skill = skill;

            if (skill != null && !string.IsNullOrEmpty(skill.bigSkillSound))
            {
                MusicManagerController.Instance.PlaySound(skill.bigSkillSound);
            }

            this.skillfinishEvent = skillfinishEvent;
            gameObject.SetActive(true);
            this.hero = hero;
            hero.clearAttackKeyEvent();

            // finish destroys the clone, and Unity then treats the destroyed reference as null, so
            // the next play makes a fresh clone.
            if (ani == null)
            {
                GameObject heroObject = (GameObject)Instantiate(hero.animationHero.gameObject);
                MyUtil.initOneObject(heroObject, heroParent.gameObject);

                ani = heroObject.GetComponent<BaseAnimation>();
                ((SpineAnimation)ani).skeletonAnimation.renderer.sortingOrder = 100;
            }
            else
            {
                ani.GetComponent<UISprite>().atlas = hero.animationHero.GetComponent<UISprite>().atlas;
            }
            ani.play("daiji");
            // The clone's key event starts the word reveal chain.
            ani.setAnimationKeyEvent(startWordEffect);

            // Resetting to zero height makes Update replay the opening and call startAttack again.
            size = 0;
            panelClip.baseClipRegion = new Vector4(panelClip.baseClipRegion.x, panelClip.baseClipRegion.y, panelClip.baseClipRegion.z, size);

            GameObject prefab = (GameObject)ResourceLoader.Load(ConstantController.OTHER, "skillText");

            int i = 0;
            foreach (string item in skill.skillTextEffect)
            {
                int jg = 120;

                GameObject wordEffect = (GameObject)Instantiate(prefab);
                MyUtil.initOneObject(wordEffect, wordEffectsParent);
                UISprite spSprite = wordEffect.GetComponent<UISprite>();
                spSprite.spriteName = item;
                spSprite.MakePixelPerfect();
                spSprite.depth = 3;

                // Words sit 120 units apart in list order, so the third entry lands at x = 240.
                wordEffect.transform.localPosition = new Vector3(0 + jg * (i++), 0, 0);

                wordEffects.Add(wordEffect);
                wordEffect.SetActive(false);
            }
            skillindex = 0;

            // Facing left mirrors the background and hero with a negative x scale and swaps sides:
            // the hero goes to x = 200 and the words to x = -300. With displayRate 1 the hero
            // scale is 2.2.
            if (hero.heroDir==Hero.HeroDir.Left)
            {
                bgObject.transform.localScale = new Vector3(-1, 1, 1);
                heroParent.transform.localPosition = new Vector3(200, -133, 0);
                heroParent.transform.localScale = new Vector3(-2.2f * hero.displayRate, 2.2f * hero.displayRate, 1);
                wordEffectsParent.transform.localPosition = new Vector3(-300,50,0);
            }
            else
            {
                bgObject.transform.localScale = new Vector3(1, 1, 1);
                heroParent.transform.localPosition = new Vector3(-200,-133,0);
                heroParent.transform.localScale = new Vector3(2.2f * hero.displayRate, 2.2f * hero.displayRate, 1);
                wordEffectsParent.transform.localPosition = new Vector3(-50, 50, 0);
            }
        }

        void Update()
        {
            // This runs only while the clip is opening. From 0 it takes 11 frames (30, 60 … 300,
            // then 330 clamped to 320), and startAttack fires once, on the last step.
            if (size < 320)
            {
                size += 30;
                if(size>=320)
                {
                    size = 320;
                    startAttack();
                }
                panelClip.baseClipRegion = new Vector4(panelClip.baseClipRegion.x, panelClip.baseClipRegion.y, panelClip.baseClipRegion.z, size);
            }
        }

        private void startAttack()
        {
            ani.setPlaySpeedScale(1);
            // When the attack clip completes, the attack sound plays and the clone is paused.
            ani.play("gongji", () =>
            {
                if (skill != null&&!string.IsNullOrEmpty(skill.attackSound))
                {
                    MusicManagerController.Instance.PlaySound(skill.attackSound);
                }
                ani.pause();
            }, 1);
        }

        System.Collections.IEnumerator waitfor(float time, Util.delegate_void back)
        {
            yield return new WaitForSeconds(time);
            back();
        }

        void startWordEffect()
        {
            // Once every word is shown, it waits 0.5 s and then tears down. With no words this
            // happens on the first key event.
            if (skillindex >= wordEffects.Count)
            {
                StartCoroutine(waitfor(0.5f,finish));
                return;
            }

            GameObject wordEffect = wordEffects[skillindex];
            wordEffect.SetActive(true);
            // Each word scales from 2x to 1x and fades in over 0.1 s. Its finish callback advances
            // the index and recurses, so the words appear strictly in sequence.
            TweenScale sc= TweenScale.Begin(wordEffect, 0.1f, Vector3.one);
            sc.from = Vector3.one * 2;
            TweenAlpha at= TweenAlpha.Begin(wordEffect, 0.1f, 1);
            at.from = 0;
            at.SetOnFinished(() =>
            {
                skillindex++;
                startWordEffect();
            });
        }
        

        /// <summary>
        /// The sprites are destroyed before the caller is notified. The hero's attack key event is
        /// restored and the clone is destroyed last.
        /// </summary>
        void finish()
        {
            foreach (GameObject item in wordEffects)
            {
                Destroy(item);
            }
            wordEffects.Clear();
            gameObject.SetActive(false);
            skillfinishEvent();
            hero.addAttackKeyEvent();
            Destroy(ani.gameObject);

        }
    }
}
