/*
 * Keeps one persistent manager that builds a masked copy of the hero icon atlas. creatRoundMask
 * loads the hero_icon prefab, takes its sprite's atlas and the roundmask texture, and passes both
 * to creatRoundMaskAtlas. That method creates a child UIAtlas that uses the source sprite list but
 * draws through a mask material, and stores it in roundMaskAtlas until the next rebuild replaces
 * it.
 */
using UnityEngine;

public class AltsMgr : MonoBehaviour {

    public static AltsMgr instance;
    //圆形遮罩图集
    public UIAtlas roundMaskAtlas = null;
    // Use this for initialization
    void Awake () {
        // A second copy destroys its whole GameObject and returns before DontDestroyOnLoad, so the
        // first instance stays the one that survives scene loads.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(this);
        instance = this;
    }
    
    public void creatRoundMask() {
        // The previous atlas object is destroyed first, so repeated calls leave a single masked
        // atlas child.
        if (roundMaskAtlas != null)
        {
            Destroy(roundMaskAtlas.gameObject);
            roundMaskAtlas = null;
        }
        
        GameObject heroPic = ResourceLoader.Load(ConstantController.HERO, "hero_icon", false) as GameObject;
        if (heroPic != null)
        {
            UISprite sp = heroPic.GetComponent<UISprite>();
            UIAtlas atlas = sp.atlas;
            Texture roundMask = (Texture)Resources.Load("roundmask");
            instance.creatRoundMaskAtlas(atlas, roundMask);
        }
    }

    public void creatRoundMaskAtlas(UIAtlas src, Texture roundMaskTexture)
    {
        // Each failed check logs and returns before any GameObject is created, so roundMaskAtlas
        // stays null after creatRoundMask has cleared it.
        if (roundMaskTexture == null)
        {
            Debug.LogError("---creatRoundMaskAtlas error ----: roundMaskTexture==null");
            return;
        }
        Shader MaskShade = Shader.Find("Unlit/Transparent Colored Mask");
        if (MaskShade == null)
        {
            Debug.LogError("---creatRoundMaskAtlas error ----: Mask Shade==null");
            return;
        }
        if (src == null)
        {
            Debug.LogError("---creatRoundMaskAtlas error ----: src==null");
            return;
        }
        GameObject atlGo = new GameObject("RoundMaskAtlas");
        atlGo.transform.parent = this.transform;
        roundMaskAtlas = atlGo.AddComponent<UIAtlas>();
        roundMaskAtlas.spriteList = src.spriteList;
        Material MaskMat = new Material(MaskShade);
        MaskMat.renderQueue = src.spriteMaterial.renderQueue;
        MaskMat.SetTexture("_MainTex", src.texture);
        MaskMat.SetTexture("_Mask", roundMaskTexture);
        MaskMat.SetFloat("_IfMask", 1);
        MaskMat.hideFlags = HideFlags.HideAndDontSave;
        roundMaskAtlas.spriteMaterial=MaskMat;
        roundMaskAtlas.pixelSize = src.pixelSize;
        roundMaskAtlas.SortAlphabetically() ;
        roundMaskAtlas.MarkAsChanged() ;

    }
}
