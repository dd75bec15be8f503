/*
 * Test behaviour for viewing hero bundles. Each press of A destroys the current hero, builds a new
 * one from the "Prefabs/npc" prefab under this object and adds HeroController. It then loads the
 * hero's bundle through ResourceLoader and places the cloned object under the new hero, with
 * sprite animation at 6 frames per second.
 */
using UnityEngine;

public class TestBundle : MonoBehaviour {

    public UISprite sprite;
    public Object asset;
    private int index;
    private GameObject hero;
    /// <summary>
    /// Bundle names passed to ResourceLoader.Load under ConstantController.HERO.
    /// </summary>
    public string[] heroNameList = new string[]{
        "cheng_yuan_zhi", "dong_zhuo", "dun_bing", "gong_bing", 
        "guan_yu", "liu_bei", "mi_zhu", "npc_dxe", "npc_liuyan", 
        "npc_lpp", "npc_lt", "npc_luzhi", "npc_mn", "npc_ss", 
        "npc_tj", "npc_wb", "npc_xh", "npc_zhangshiping", "npc_zhengxuan", 
        "qiang_bing", "qi_bing", "zhang_bao", "zhang_fei", "zhang_jiao", "zhang_liang"
    };
	// Use this for initialization
	void Start () {

	}

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            Debug.Log("click");
            // The name is read before test1 advances index, so the first press shows the first
            // name.
            this.test1(heroNameList[index]);
        }
    }

    public void test1(string heroName)
    {
        index += 1;
        // With 25 names, index moves from 24 back to 0.
        if(index>=heroNameList.Length){
            index = 0;
        }
        if(hero!=null){
            // Only one hero is kept on screen at a time.
            Destroy(hero);
        }        
        hero = Instantiate(Resources.Load("Prefabs/npc")) as GameObject;
        MyUtil.initOneObject(hero, gameObject);
        hero.name = heroName;
        hero.AddComponent("HeroController");
        // Repeat names come from ResourceLoader's cache as fresh clones.
        GameObject child = ResourceLoader.Load(ConstantController.HERO,heroName) as GameObject;
        MyUtil.initOneObject(child, hero);
        child.AddComponent("UISpriteAnimation");
        child.GetComponent<UISpriteAnimation>().framesPerSecond = 6;
    }
}
