/*
 * Turns each server call of the client into a static helper. The helper pairs a command constant,
 * a post-data object and a typed callback into an HttpRequest<T>, then hands that request to the
 * sendRequestData coroutine of the NetManager singleton. All methods except the two commonRequest
 * overloads are iterator methods: calling one only creates an enumerator, and nothing is built or
 * sent until Unity or the caller advances it. Once advanced, the helper waits on the request
 * coroutine it started on the given MonoBehaviour. The commonRequest overloads start the request
 * at once and return nothing to wait on. The class keeps no state, and each call builds a fresh
 * request object.
 */
using Com.Belveza.Sgyy.Http; 
using mmvc.manager;
using System;
using System.Collections;
using UnityEngine;
using Nortadex.Www.System;

//所有http的发送都集合在这里
public class HttpHelper
{
    /// <summary>
    /// Typical use is StartCoroutine(HttpHelper.getAllInfo(this, data, OnInfo)) inside a
    /// MonoBehaviour, or yield return of the call inside another coroutine to wait for the reply.
    /// Calling it and dropping the returned enumerator sends nothing, because an iterator body does
    /// not run until MoveNext is called.
    /// </summary>
    public static IEnumerator getAllInfo (MonoBehaviour mono, Nortadex.Www.GetAllInfo.PostData postData, HttpRequest<Nortadex.Www.GetAllInfo.ReturnData>.HttpResponse httpResonse)
    {
        // The request is built inside the iterator, so it is created on the first MoveNext rather
        // than when getAllInfo is called. The callback is only stored in the request, and this
        // class never invokes it itself.
        HttpRequest<Nortadex.Www.GetAllInfo.ReturnData> http = new HttpRequest<Nortadex.Www.GetAllInfo.ReturnData>(httpResonse, Constant.getAllInfo, postData);
        // StartCoroutine runs sendRequestData on mono, so the request lives only as long as mono
        // can host coroutines: destroying mono or deactivating its GameObject stops it. Yielding
        // the returned Coroutine makes an outer coroutine that Unity runs resume only after the
        // request coroutine ends. Nothing follows the yield, so both finish together.
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<Nortadex.Www.GetAllInfo.ReturnData>(http));
    }

    /// <summary>
    /// Takes its command from LoginConstant rather than Constant, and builds the request with
    /// LoginReturnData. loginNotice uses the same return type, so one handler signature fits the
    /// callbacks of both helpers.
    /// </summary>
    public static IEnumerator startGame (MonoBehaviour mono, LoginPostData postData, HttpRequest<LoginReturnData>.HttpResponse httpResonse)
    {
        // The callback type HttpRequest<LoginReturnData>.HttpResponse is a delegate nested in a
        // generic class. C# treats the nested type as distinct for each type argument, so a
        // callback declared for another reply type will not bind here.
        HttpRequest<LoginReturnData> http = new HttpRequest<LoginReturnData>(httpResonse, LoginConstant.startGame, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<LoginReturnData>(http));
    }

    /// <summary>
    /// Runs the same two steps as getAllInfo. The reply type named in the callback parameter must
    /// be the same type argument the request is built with, otherwise the constructor call does not
    /// compile.
    /// </summary>
    public static IEnumerator finishTask (MonoBehaviour mono, Com.Belveza.Sgyy.Http.FinishTaskPostData postData, HttpRequest<Com.Belveza.Sgyy.Http.FinishTaskReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<Com.Belveza.Sgyy.Http.FinishTaskReturnData> http = new HttpRequest<Com.Belveza.Sgyy.Http.FinishTaskReturnData>(httpResonse, Constant.finishTask, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<Com.Belveza.Sgyy.Http.FinishTaskReturnData>(http));
    }


    /// <summary>
    /// fightTask and mineFight both build their requests with ReturnHeroListData, so a handler
    /// written for one fits the other. Only the command constant and the post type tell them apart.
    /// </summary>
    public static IEnumerator fightTask (MonoBehaviour mono, Com.Belveza.Sgyy.Fight.PostData postData, HttpRequest<Com.Belveza.Sgyy.Fight.ReturnHeroListData>.HttpResponse httpResonse)
    {
        // Constant.fightTask selects the server operation, and postData travels with it unchanged;
        // this helper does not inspect either value.
        HttpRequest<Com.Belveza.Sgyy.Fight.ReturnHeroListData> http = new HttpRequest<Com.Belveza.Sgyy.Fight.ReturnHeroListData>(httpResonse, Constant.fightTask, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<Com.Belveza.Sgyy.Fight.ReturnHeroListData>(http));
    }

    /// <summary>
    /// Has no postData parameter, so the caller supplies only the host MonoBehaviour and the
    /// callback.
    /// </summary>
    public static IEnumerator testFight_GetHeros (MonoBehaviour mono, HttpRequest<Com.Belveza.Sgyy.Fight.TestGetHerosReturnData>.HttpResponse httpResonse)
    {
        // The cast to string makes overload resolution pick the HttpRequest constructor that takes
        // a string body. A bare null literal fits every reference-typed parameter equally, so it
        // could not choose between constructor overloads on its own. The same string route serves
        // the second commonRequest overload.
        HttpRequest<Com.Belveza.Sgyy.Fight.TestGetHerosReturnData> http = new HttpRequest<Com.Belveza.Sgyy.Fight.TestGetHerosReturnData>(httpResonse, Constant.TestFight_getAllHeroCodes, (string)null);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<Com.Belveza.Sgyy.Fight.TestGetHerosReturnData>(http));
    }

    /// <summary>
    /// Pairs TestFightPostData with TestFightReturnData under Constant.TestFight_PrepareFight.
    /// Apart from those types and the command, it follows the same path as testFight_GetHeros.
    /// </summary>
    public static IEnumerator testFight_PreFight (MonoBehaviour mono, Com.Belveza.Sgyy.Fight.TestFightPostData postData, HttpRequest<Com.Belveza.Sgyy.Fight.TestFightReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<Com.Belveza.Sgyy.Fight.TestFightReturnData> http = new HttpRequest<Com.Belveza.Sgyy.Fight.TestFightReturnData>(httpResonse, Constant.TestFight_PrepareFight, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<Com.Belveza.Sgyy.Fight.TestFightReturnData>(http));
    }

    /// <summary>
    /// Shares its reply type with fightTask but takes MineFightPostData, so the compiler keeps post
    /// objects of the two modes from being swapped.
    /// </summary>
    public static IEnumerator mineFight (MonoBehaviour mono, Com.Belveza.Sgyy.Fight.MineFightPostData postData, HttpRequest<Com.Belveza.Sgyy.Fight.ReturnHeroListData>.HttpResponse httpResonse)
    {
        HttpRequest<Com.Belveza.Sgyy.Fight.ReturnHeroListData> http = new HttpRequest<Com.Belveza.Sgyy.Fight.ReturnHeroListData>(httpResonse, Constant.mineFight, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<Com.Belveza.Sgyy.Fight.ReturnHeroListData>(http));
    }

    /// <summary>
    /// Does the same work as fightEnd called with Constant.mineFightEnd: same post type, same reply
    /// type, same steps. For example, fightEnd(mono, Constant.mineFightEnd, data, cb) and
    /// mineFightEnd(mono, data, cb) build identical requests.
    /// </summary>
    public static IEnumerator mineFightEnd(MonoBehaviour mono, Com.Belveza.Sgyy.Fight.FightResultPostData postData, HttpRequest<Com.Belveza.Sgyy.Fight.FightEndReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<Com.Belveza.Sgyy.Fight.FightEndReturnData> http = new HttpRequest<Com.Belveza.Sgyy.Fight.FightEndReturnData>(httpResonse, Constant.mineFightEnd, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<Com.Belveza.Sgyy.Fight.FightEndReturnData>(http));
    }
    /// <summary>
    /// Differs from passFightEnd further down only in letter case, which C# treats as a separate
    /// name. This one takes the command from the caller and accepts any PostBaseData. passFightEnd
    /// fixes the command to PlayerPassConstant.passFightEnd and requires PlayerPassPostData.
    /// </summary>
    public static IEnumerator passfightEnd(MonoBehaviour mono, string command, PostBaseData postData, HttpRequest<PlayerPassReturnData>.HttpResponse httpResonse)
    {
        // Nothing here checks command; whatever string the caller passes goes straight into the
        // request.
        HttpRequest<PlayerPassReturnData> http = new HttpRequest<PlayerPassReturnData>(httpResonse, command, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<PlayerPassReturnData>(http));
    }
    /// <summary>
    /// Letting the caller choose the command allows one helper to close fights of several modes
    /// that all reply with FightEndReturnData. The post object must still be a FightResultPostData
    /// whatever the command.
    /// </summary>
    public static IEnumerator fightEnd (MonoBehaviour mono, string command, Com.Belveza.Sgyy.Fight.FightResultPostData postData, HttpRequest<Com.Belveza.Sgyy.Fight.FightEndReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<Com.Belveza.Sgyy.Fight.FightEndReturnData> http = new HttpRequest<Com.Belveza.Sgyy.Fight.FightEndReturnData>(httpResonse, command, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<Com.Belveza.Sgyy.Fight.FightEndReturnData>(http));
    }

    /// <summary>
    /// Sends the same command as onReadyFight, OnReadyToFightConstant.onReady. It differs in
    /// building the request with the fight ReturnData type and in accepting any PostBaseData, so
    /// picking between the two helpers decides which reply type the callback is declared with.
    /// </summary>
    public static IEnumerator fight_Pvp (MonoBehaviour mono, PostBaseData postData, HttpRequest<Com.Belveza.Sgyy.Fight.ReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<Com.Belveza.Sgyy.Fight.ReturnData> http = new HttpRequest<Com.Belveza.Sgyy.Fight.ReturnData>(httpResonse, OnReadyToFightConstant.onReady, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<Com.Belveza.Sgyy.Fight.ReturnData>(http));
    }
    /// <summary>
    /// Uses the PvpFightShow command, the same one showPvpFight uses, but builds the request with
    /// ReturnDataX instead of PvpShowFightReturnData. pointRaceWatchRecord also builds with
    /// ReturnDataX, though under the watchRecord command.
    /// </summary>
    public static IEnumerator fight_watchRecord (MonoBehaviour mono, PostBaseData postData, HttpRequest<Com.Belveza.Sgyy.Fight.ReturnDataX>.HttpResponse httpResonse)
    {
        HttpRequest<Com.Belveza.Sgyy.Fight.ReturnDataX> http = new HttpRequest<Com.Belveza.Sgyy.Fight.ReturnDataX>(httpResonse, PvpShowFightConstant.PvpFightShow, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<Com.Belveza.Sgyy.Fight.ReturnDataX>(http));
    }

    /// <summary>
    /// First of two sell overloads; this one sends SellPropConstant.sell. The compiler picks the
    /// overload from the static type of the postData argument, not its runtime type, and that
    /// choice fixes which command goes out.
    /// </summary>
    public static IEnumerator sell (MonoBehaviour mono, SellPropPostData postData, HttpRequest<SellReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<SellReturnData> http = new HttpRequest<SellReturnData>(httpResonse, SellPropConstant.sell, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<SellReturnData>(http));
    }

    /// <summary>
    /// Second sell overload; this one sends SellEquipConstant.sell. Both overloads reply with
    /// SellReturnData, so one handler can serve either kind of sale.
    /// </summary>
    public static IEnumerator sell (MonoBehaviour mono, SellEquipPostData postData, HttpRequest<SellReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<SellReturnData> http = new HttpRequest<SellReturnData>(httpResonse, SellEquipConstant.sell, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<SellReturnData>(http));
    }

    /// <summary>
    /// The four equipment helpers from here to putOffAll take the same post type and the same reply
    /// type, and differ only in the ChangeEquipConstant command. Calling the wrong one still
    /// compiles, because the command is the only thing that separates them.
    /// </summary>
    public static IEnumerator change (MonoBehaviour mono, ChangeEquipPostData postData, HttpRequest<ChangeEquipReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<ChangeEquipReturnData> http = new HttpRequest<ChangeEquipReturnData>(httpResonse, ChangeEquipConstant.change, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<ChangeEquipReturnData>(http));
    }

    /// <summary>
    /// Sends ChangeEquipConstant.putOff. Same types as change, so the caller must pick the right
    /// helper name.
    /// </summary>
    public static IEnumerator putOff (MonoBehaviour mono, ChangeEquipPostData postData, HttpRequest<ChangeEquipReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<ChangeEquipReturnData> http = new HttpRequest<ChangeEquipReturnData>(httpResonse, ChangeEquipConstant.putOff, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<ChangeEquipReturnData>(http));
    }

    /// <summary>
    /// Sends ChangeEquipConstant.putOnAll with the same ChangeEquipPostData shape used for
    /// single-item changes.
    /// </summary>
    public static IEnumerator putOnAll (MonoBehaviour mono, ChangeEquipPostData postData, HttpRequest<ChangeEquipReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<ChangeEquipReturnData> http = new HttpRequest<ChangeEquipReturnData>(httpResonse, ChangeEquipConstant.putOnAll, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<ChangeEquipReturnData>(http));
    }

    /// <summary>
    /// Sends ChangeEquipConstant.putOffAll; the reply arrives through the same
    /// ChangeEquipReturnData callback type as the other three.
    /// </summary>
    public static IEnumerator putOffAll (MonoBehaviour mono, ChangeEquipPostData postData, HttpRequest<ChangeEquipReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<ChangeEquipReturnData> http = new HttpRequest<ChangeEquipReturnData>(httpResonse, ChangeEquipConstant.putOffAll, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<ChangeEquipReturnData>(http));
    }

    /// <summary>
    /// decompose and toHonor both take commands from EquipDecompositionConstant and share
    /// EquipDecompositionReturnData. Their post types differ, so each request needs its own post
    /// object.
    /// </summary>
    public static IEnumerator decompose (MonoBehaviour mono, EquipDecompositionPostData postData, HttpRequest<EquipDecompositionReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<EquipDecompositionReturnData> http = new HttpRequest<EquipDecompositionReturnData>(httpResonse, EquipDecompositionConstant.decompose, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<EquipDecompositionReturnData>(http));
    }

    /// <summary>
    /// Takes EquipToHonorPostData, while its reply type is the one decompose uses.
    /// </summary>
    public static IEnumerator toHonor (MonoBehaviour mono, EquipToHonorPostData postData, HttpRequest<EquipDecompositionReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<EquipDecompositionReturnData> http = new HttpRequest<EquipDecompositionReturnData>(httpResonse, EquipDecompositionConstant.toHonor, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<EquipDecompositionReturnData>(http));
    }

    /// <summary>
    /// Takes its command from BuyEquipConstant even though the post and reply types are the BuyItem
    /// ones; the constant alone chooses the server operation.
    /// </summary>
    public static IEnumerator confirmBuyItem (MonoBehaviour mono, BuyItemPostData postData, HttpRequest<BuyItemReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<BuyItemReturnData> http = new HttpRequest<BuyItemReturnData>(httpResonse, BuyEquipConstant.buyItem, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<BuyItemReturnData>(http));
    }

    /// <summary>
    /// refreshShop and shopList share ShopListPostData and ShopListReturnData, so one shop handler
    /// can take either reply. Only the ShopListConstant command differs.
    /// </summary>
    public static IEnumerator refreshShop (MonoBehaviour mono, ShopListPostData postData, HttpRequest<ShopListReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<ShopListReturnData> http = new HttpRequest<ShopListReturnData>(httpResonse, ShopListConstant.refreshShop, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<ShopListReturnData>(http));
    }

    /// <summary>
    /// Sends ShopListConstant.shopList with the same post object shape that refreshShop uses.
    /// </summary>
    public static IEnumerator shopList (MonoBehaviour mono, ShopListPostData postData, HttpRequest<ShopListReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<ShopListReturnData> http = new HttpRequest<ShopListReturnData>(httpResonse, ShopListConstant.shopList, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<ShopListReturnData>(http));
    }

    /// <summary>
    /// heroUpStar and heroDecompose use the same post and reply types and both take commands from
    /// HeroUpgradeStarConstant. The helper name alone selects the operation.
    /// </summary>
    public static IEnumerator heroUpStar (MonoBehaviour mono, HeroUpgradeStarPostData postData, HttpRequest<HeroUpgradeStarReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<HeroUpgradeStarReturnData> http = new HttpRequest<HeroUpgradeStarReturnData>(httpResonse, HeroUpgradeStarConstant.upgradeStar, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<HeroUpgradeStarReturnData>(http));
    }

    /// <summary>
    /// Sends HeroUpgradeStarConstant.decompose using HeroUpgradeStarPostData, the post type that
    /// heroUpStar also takes.
    /// </summary>
    public static IEnumerator heroDecompose (MonoBehaviour mono, HeroUpgradeStarPostData postData, HttpRequest<HeroUpgradeStarReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<HeroUpgradeStarReturnData> http = new HttpRequest<HeroUpgradeStarReturnData>(httpResonse, HeroUpgradeStarConstant.decompose, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<HeroUpgradeStarReturnData>(http));
    }

    /// <summary>
    /// Adding to a hero team and updating one use separate post and reply types and separate
    /// constant classes, so neither helper accepts the other's data.
    /// </summary>
    public static IEnumerator changeHeroTeamAdd (MonoBehaviour mono, HeroTeamInfoAddPostData postData, HttpRequest<HeroTeamInfoAddReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<HeroTeamInfoAddReturnData> http = new HttpRequest<HeroTeamInfoAddReturnData>(httpResonse, HeroTeamInfoAddConstant.changeHeroTeamAdd, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<HeroTeamInfoAddReturnData>(http));
    }

    /// <summary>
    /// Sends HeroTeamInfoUpdataConstant.changeHeroTeamUpdata. The spelling of the names is kept as
    /// it stands throughout the call chain.
    /// </summary>
    public static IEnumerator changeHeroTeamUpdata (MonoBehaviour mono, HeroTeamInfoUpdataPostData postData, HttpRequest<HeroTeamInfoUpdataReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<HeroTeamInfoUpdataReturnData> http = new HttpRequest<HeroTeamInfoUpdataReturnData>(httpResonse, HeroTeamInfoUpdataConstant.changeHeroTeamUpdata, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<HeroTeamInfoUpdataReturnData>(http));
    }

    /// <summary>
    /// Built with ChangeDefaultTeamConstant.changeDefaultTeam, although the helper name ends in
    /// Updata.
    /// </summary>
    public static IEnumerator changeDefaultTeamUpdata (MonoBehaviour mono, ChangeDefaultTeamPostData postData, HttpRequest<ChangeDefaultTeamReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<ChangeDefaultTeamReturnData> http = new HttpRequest<ChangeDefaultTeamReturnData>(httpResonse, ChangeDefaultTeamConstant.changeDefaultTeam, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<ChangeDefaultTeamReturnData>(http));
    }

    /// <summary>
    /// showArena and refreshTime both take ArenaPostData and reply with ArenaReturnData, so an
    /// arena view can route both replies to one handler.
    /// </summary>
    public static IEnumerator showArena (MonoBehaviour mono, ArenaPostData postData, HttpRequest<ArenaReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<ArenaReturnData> http = new HttpRequest<ArenaReturnData>(httpResonse, ArenaConstant.showArena, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<ArenaReturnData>(http));
    }

    /// <summary>
    /// Sends the onReady command with OnReadyToFightPostData and builds with
    /// OnReadyToFightReturnData. fight_Pvp sends the same command under different types.
    /// </summary>
    public static IEnumerator onReadyFight (MonoBehaviour mono, OnReadyToFightPostData postData, HttpRequest<OnReadyToFightReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<OnReadyToFightReturnData> http = new HttpRequest<OnReadyToFightReturnData>(httpResonse, OnReadyToFightConstant.onReady, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<OnReadyToFightReturnData>(http));
    }

    /// <summary>
    /// Sends ArenaConstant.refreshTime using the post object shape that showArena also takes.
    /// </summary>
    public static IEnumerator refreshTime (MonoBehaviour mono, ArenaPostData postData, HttpRequest<ArenaReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<ArenaReturnData> http = new HttpRequest<ArenaReturnData>(httpResonse, ArenaConstant.refreshTime, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<ArenaReturnData>(http));
    }

    /// <summary>
    /// Shares PvpRecordsPostData and PvpRecordsReturnData with pointRaceGetRecords. Only the
    /// command differs: showRecords here, getRecords there.
    /// </summary>
    public static IEnumerator showPvpRecords (MonoBehaviour mono, PvpRecordsPostData postData, HttpRequest<PvpRecordsReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<PvpRecordsReturnData> http = new HttpRequest<PvpRecordsReturnData>(httpResonse, PvpRecordsConstant.showRecords, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<PvpRecordsReturnData>(http));
    }

    /// <summary>
    /// Uses the PvpFightShow command, the one fight_watchRecord also sends, and builds the request
    /// with PvpShowFightReturnData.
    /// </summary>
    public static IEnumerator showPvpFight (MonoBehaviour mono, PvpShowFightPostData postData, HttpRequest<PvpShowFightReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<PvpShowFightReturnData> http = new HttpRequest<PvpShowFightReturnData>(httpResonse, PvpShowFightConstant.PvpFightShow, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<PvpShowFightReturnData>(http));
    }

    /// <summary>
    /// The ranking helpers from here to getTowerRanking all reply with RankListReturnData and take
    /// commands from RankListConstant. Every one except getGuildRanking takes RankListPostData, so
    /// a single post object can be reused across them.
    /// </summary>
    public static IEnumerator getPvpRanking (MonoBehaviour mono, RankListPostData postData, HttpRequest<RankListReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<RankListReturnData> http = new HttpRequest<RankListReturnData>(httpResonse, RankListConstant.getPvpRanking, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<RankListReturnData>(http));
    }

    /// <summary>
    /// Sends RankListConstant.getTaskRanking; it has the same types as the other ranking helpers.
    /// </summary>
    public static IEnumerator getTaskRanking (MonoBehaviour mono, RankListPostData postData, HttpRequest<RankListReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<RankListReturnData> http = new HttpRequest<RankListReturnData>(httpResonse, RankListConstant.getTaskRanking, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<RankListReturnData>(http));
    }

    /// <summary>
    /// Sends RankListConstant.getHeroRanking with a RankListPostData body.
    /// </summary>
    public static IEnumerator getHeroRanking (MonoBehaviour mono, RankListPostData postData, HttpRequest<RankListReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<RankListReturnData> http = new HttpRequest<RankListReturnData>(httpResonse, RankListConstant.getHeroRanking, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<RankListReturnData>(http));
    }

    /// <summary>
    /// Sends RankListConstant.getChapRanking with a RankListPostData body.
    /// </summary>
    public static IEnumerator getChapRanking (MonoBehaviour mono, RankListPostData postData, HttpRequest<RankListReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<RankListReturnData> http = new HttpRequest<RankListReturnData>(httpResonse, RankListConstant.getChapRanking, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<RankListReturnData>(http));
    }

    /// <summary>
    /// Sends RankListConstant.getMiningRanking with a RankListPostData body.
    /// </summary>
    public static IEnumerator getMiningRanking (MonoBehaviour mono, RankListPostData postData, HttpRequest<RankListReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<RankListReturnData> http = new HttpRequest<RankListReturnData>(httpResonse, RankListConstant.getMiningRanking, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<RankListReturnData>(http));
    }

    /// <summary>
    /// The only ranking helper whose post type is GuildRankPostData, so a RankListPostData object
    /// will not compile here. Its reply type is still RankListReturnData.
    /// </summary>
    public static IEnumerator getGuildRanking (MonoBehaviour mono, GuildRankPostData postData, HttpRequest<RankListReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<RankListReturnData> http = new HttpRequest<RankListReturnData>(httpResonse, RankListConstant.getGuildRanking, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<RankListReturnData>(http));
    }

    /// <summary>
    /// Sends RankListConstant.getTowerRanking with the same types as the other RankListPostData
    /// helpers.
    /// </summary>
    public static IEnumerator getTowerRanking (MonoBehaviour mono, RankListPostData postData, HttpRequest<RankListReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<RankListReturnData> http = new HttpRequest<RankListReturnData>(httpResonse, RankListConstant.getTowerRanking, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<RankListReturnData>(http));
    }

    /// <summary>
    /// Pairs EquipUpgradeStarPostData with EquipUpgradeStarReturnData under
    /// EquipUpgradeStarConstant.equipUpStar.
    /// </summary>
    public static IEnumerator equipUpStar (MonoBehaviour mono, EquipUpgradeStarPostData postData, HttpRequest<EquipUpgradeStarReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<EquipUpgradeStarReturnData> http = new HttpRequest<EquipUpgradeStarReturnData>(httpResonse, EquipUpgradeStarConstant.equipUpStar, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<EquipUpgradeStarReturnData>(http));
    }

    /// <summary>
    /// Sends HeroListRecruitConstant.confirm. Its types are HeroListRecruit ones, separate from the
    /// RecruitGenerals types that the recruit helpers further down use.
    /// </summary>
    public static IEnumerator recruitHero (MonoBehaviour mono, HeroListRecruitPostData postData, HttpRequest<HeroListRecruitReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<HeroListRecruitReturnData> http = new HttpRequest<HeroListRecruitReturnData>(httpResonse, HeroListRecruitConstant.confirm, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<HeroListRecruitReturnData>(http));
    }

    /// <summary>
    /// getAllHeros and getSysHero share HeroListReturnData but take different post types,
    /// HeroListPostData and SysHeroInfoPostData.
    /// </summary>
    public static IEnumerator getAllHeros (MonoBehaviour mono, HeroListPostData postData, HttpRequest<HeroListReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<HeroListReturnData> http = new HttpRequest<HeroListReturnData>(httpResonse, HeroListConstant.getAllHeros, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<HeroListReturnData>(http));
    }

    /// <summary>
    /// Sends HeroListConstant.getSysHero with a SysHeroInfoPostData body.
    /// </summary>
    public static IEnumerator getSysHero (MonoBehaviour mono, SysHeroInfoPostData postData, HttpRequest<HeroListReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<HeroListReturnData> http = new HttpRequest<HeroListReturnData>(httpResonse, HeroListConstant.getSysHero, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<HeroListReturnData>(http));
    }

    /// <summary>
    /// buySilverBefore and buySilver use separate post and reply types for each step. Nothing in
    /// this class makes callers send the Before request first; each call is independent.
    /// </summary>
    public static IEnumerator buySilverBefore (MonoBehaviour mono, BuySilverBeforePostData postData, HttpRequest<BuySilverBeforeReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<BuySilverBeforeReturnData> http = new HttpRequest<BuySilverBeforeReturnData>(httpResonse, BuySilverBeforeConstant.silverBuyBefore, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<BuySilverBeforeReturnData>(http));
    }

    /// <summary>
    /// Sends BuySilverConstant.silverBuy, taken from a constant class separate from the one its
    /// Before counterpart uses.
    /// </summary>
    public static IEnumerator buySilver (MonoBehaviour mono, BuySilverPostData postData, HttpRequest<BuySilverReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<BuySilverReturnData> http = new HttpRequest<BuySilverReturnData>(httpResonse, BuySilverConstant.silverBuy, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<BuySilverReturnData>(http));
    }

    /// <summary>
    /// Vitality purchase follows the silver pattern: separate types and separate constant classes
    /// for the Before step and the buy step.
    /// </summary>
    public static IEnumerator buyVitalityBefore (MonoBehaviour mono, BuyVitalityBeforePostData postData, HttpRequest<BuyVitalityBeforeReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<BuyVitalityBeforeReturnData> http = new HttpRequest<BuyVitalityBeforeReturnData>(httpResonse, BuyVitalityBeforeConstant.buyVitalityBefore, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<BuyVitalityBeforeReturnData>(http));
    }

    /// <summary>
    /// Sends BuyVitalityConstant.buyVitality with BuyVitalityPostData.
    /// </summary>
    public static IEnumerator buyVitality (MonoBehaviour mono, BuyVitalityPostData postData, HttpRequest<BuyVitalityReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<BuyVitalityReturnData> http = new HttpRequest<BuyVitalityReturnData>(httpResonse, BuyVitalityConstant.buyVitality, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<BuyVitalityReturnData>(http));
    }

    /// <summary>
    /// Unlike the silver and vitality pairs, both pvp purchase steps share BuyPvpPostData and
    /// BuyPvpReturnData. Only the BuyPvpConstant command tells the Before request from the
    /// purchase.
    /// </summary>
    public static IEnumerator buyPvpNumberBefore (MonoBehaviour mono, BuyPvpPostData postData, HttpRequest<BuyPvpReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<BuyPvpReturnData> http = new HttpRequest<BuyPvpReturnData>(httpResonse, BuyPvpConstant.pvpBuyBefore, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<BuyPvpReturnData>(http));
    }

    /// <summary>
    /// Sends BuyPvpConstant.pvpBuy with the same post object shape that buyPvpNumberBefore takes.
    /// </summary>
    public static IEnumerator buyPvpNumber (MonoBehaviour mono, BuyPvpPostData postData, HttpRequest<BuyPvpReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<BuyPvpReturnData> http = new HttpRequest<BuyPvpReturnData>(httpResonse, BuyPvpConstant.pvpBuy, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<BuyPvpReturnData>(http));
    }

    /// <summary>
    /// Task-point purchase, like the pvp pair, shares one post type and one reply type across its
    /// Before and buy steps.
    /// </summary>
    public static IEnumerator taskPointBuyBefore (MonoBehaviour mono, BuyTaskPointPostData postData, HttpRequest<BuyTaskPointReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<BuyTaskPointReturnData> http = new HttpRequest<BuyTaskPointReturnData>(httpResonse, BuyTaskPointConstant.taskPointBuyBefore, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<BuyTaskPointReturnData>(http));
    }

    /// <summary>
    /// Sends BuyTaskPointConstant.taskPointBuy. Order relative to taskPointBuyBefore is left to the
    /// caller.
    /// </summary>
    public static IEnumerator taskPointBuy (MonoBehaviour mono, BuyTaskPointPostData postData, HttpRequest<BuyTaskPointReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<BuyTaskPointReturnData> http = new HttpRequest<BuyTaskPointReturnData>(httpResonse, BuyTaskPointConstant.taskPointBuy, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<BuyTaskPointReturnData>(http));
    }

    /// <summary>
    /// The six helpers from here to recruitSpe all take RecruitGeneralsPostData and reply with
    /// RecruitGeneralsReturnData. The RecruitGeneralsConstant command is the only difference
    /// between them.
    /// </summary>
    public static IEnumerator prepareRecruit (MonoBehaviour mono, RecruitGeneralsPostData postData, HttpRequest<RecruitGeneralsReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<RecruitGeneralsReturnData> http = new HttpRequest<RecruitGeneralsReturnData>(httpResonse, RecruitGeneralsConstant.prepareRecruit, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<RecruitGeneralsReturnData>(http));
    }

    /// <summary>
    /// Sends RecruitGeneralsConstant.freeRecruit; its types are the same as prepareRecruit's.
    /// </summary>
    public static IEnumerator freeRecruit (MonoBehaviour mono, RecruitGeneralsPostData postData, HttpRequest<RecruitGeneralsReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<RecruitGeneralsReturnData> http = new HttpRequest<RecruitGeneralsReturnData>(httpResonse, RecruitGeneralsConstant.freeRecruit, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<RecruitGeneralsReturnData>(http));
    }

    /// <summary>
    /// Sends RecruitGeneralsConstant.oneGoldRecruit with the shared recruit post type.
    /// </summary>
    public static IEnumerator oneGoldRecruit (MonoBehaviour mono, RecruitGeneralsPostData postData, HttpRequest<RecruitGeneralsReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<RecruitGeneralsReturnData> http = new HttpRequest<RecruitGeneralsReturnData>(httpResonse, RecruitGeneralsConstant.oneGoldRecruit, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<RecruitGeneralsReturnData>(http));
    }

    /// <summary>
    /// Sends RecruitGeneralsConstant.recruitTenTime. Any count lives on the server side; this
    /// helper sends a single request.
    /// </summary>
    public static IEnumerator recruitTenTime (MonoBehaviour mono, RecruitGeneralsPostData postData, HttpRequest<RecruitGeneralsReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<RecruitGeneralsReturnData> http = new HttpRequest<RecruitGeneralsReturnData>(httpResonse, RecruitGeneralsConstant.recruitTenTime, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<RecruitGeneralsReturnData>(http));
    }

    /// <summary>
    /// Sends RecruitGeneralsConstant.getSpeHero, reusing the recruit post and reply types.
    /// </summary>
    public static IEnumerator getSpeHero (MonoBehaviour mono, RecruitGeneralsPostData postData, HttpRequest<RecruitGeneralsReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<RecruitGeneralsReturnData> http = new HttpRequest<RecruitGeneralsReturnData>(httpResonse, RecruitGeneralsConstant.getSpeHero, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<RecruitGeneralsReturnData>(http));
    }

    /// <summary>
    /// Sends RecruitGeneralsConstant.recruitSpe, the last of the recruit helpers that share types.
    /// </summary>
    public static IEnumerator recruitSpe (MonoBehaviour mono, RecruitGeneralsPostData postData, HttpRequest<RecruitGeneralsReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<RecruitGeneralsReturnData> http = new HttpRequest<RecruitGeneralsReturnData>(httpResonse, RecruitGeneralsConstant.recruitSpe, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<RecruitGeneralsReturnData>(http));
    }

    /// <summary>
    /// Pairs HeroUpgradeLevelPostData with HeroUpgradeLevelReturnData under
    /// HeroUpgradeLevelConstant.addHeroExp.
    /// </summary>
    public static IEnumerator addHeroExp (MonoBehaviour mono, HeroUpgradeLevelPostData postData, HttpRequest<HeroUpgradeLevelReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<HeroUpgradeLevelReturnData> http = new HttpRequest<HeroUpgradeLevelReturnData>(httpResonse, HeroUpgradeLevelConstant.addHeroExp, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<HeroUpgradeLevelReturnData>(http));
    }

    /// <summary>
    /// The four special-item helpers from here to useAddPlayerVitality share UseSpecialPropPostData
    /// and UseSpecialPropReturnData; each sends a different UseSpecialPropConstant command.
    /// </summary>
    public static IEnumerator useBackCity (MonoBehaviour mono, UseSpecialPropPostData postData, HttpRequest<UseSpecialPropReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<UseSpecialPropReturnData> http = new HttpRequest<UseSpecialPropReturnData>(httpResonse, UseSpecialPropConstant.backCity, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<UseSpecialPropReturnData>(http));
    }

    /// <summary>
    /// Sends UseSpecialPropConstant.teleport. prepareTeleport below uses its own post type and its
    /// own reply type instead.
    /// </summary>
    public static IEnumerator useTeleport (MonoBehaviour mono, UseSpecialPropPostData postData, HttpRequest<UseSpecialPropReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<UseSpecialPropReturnData> http = new HttpRequest<UseSpecialPropReturnData>(httpResonse, UseSpecialPropConstant.teleport, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<UseSpecialPropReturnData>(http));
    }

    /// <summary>
    /// Sends UseSpecialPropConstant.hide with the shared special-item post type.
    /// </summary>
    public static IEnumerator useHide (MonoBehaviour mono, UseSpecialPropPostData postData, HttpRequest<UseSpecialPropReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<UseSpecialPropReturnData> http = new HttpRequest<UseSpecialPropReturnData>(httpResonse, UseSpecialPropConstant.hide, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<UseSpecialPropReturnData>(http));
    }

    /// <summary>
    /// Sends UseSpecialPropConstant.addPlayerVitality, separate from the buyVitality purchase path
    /// above.
    /// </summary>
    public static IEnumerator useAddPlayerVitality (MonoBehaviour mono, UseSpecialPropPostData postData, HttpRequest<UseSpecialPropReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<UseSpecialPropReturnData> http = new HttpRequest<UseSpecialPropReturnData>(httpResonse, UseSpecialPropConstant.addPlayerVitality, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<UseSpecialPropReturnData>(http));
    }

    /// <summary>
    /// Builds with ReadyUseTeleportPostData and ReadyUseTeleportReturnData, not the special-item
    /// types that useTeleport takes.
    /// </summary>
    public static IEnumerator prepareTeleport (MonoBehaviour mono, ReadyUseTeleportPostData postData, HttpRequest<ReadyUseTeleportReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<ReadyUseTeleportReturnData> http = new HttpRequest<ReadyUseTeleportReturnData>(httpResonse, ReadyUseTeleportConstant.prepareTeleport, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<ReadyUseTeleportReturnData>(http));
    }

    /// <summary>
    /// The five pass helpers from here to passFightEnd share PlayerPassPostData and
    /// PlayerPassReturnData and take commands from PlayerPassConstant. passfightEnd further up also
    /// replies with PlayerPassReturnData.
    /// </summary>
    public static IEnumerator showPlayerPass(MonoBehaviour mono, PlayerPassPostData postData, HttpRequest<PlayerPassReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<PlayerPassReturnData> http = new HttpRequest<PlayerPassReturnData>(httpResonse, PlayerPassConstant.playerPass, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<PlayerPassReturnData>(http));
    }

    /// <summary>
    /// Sends PlayerPassConstant.prepareFight. It is a different command from the
    /// TestFight_PrepareFight one used by testFight_PreFight.
    /// </summary>
    public static IEnumerator prepareFight(MonoBehaviour mono, PlayerPassPostData postData, HttpRequest<PlayerPassReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<PlayerPassReturnData> http = new HttpRequest<PlayerPassReturnData>(httpResonse, PlayerPassConstant.prepareFight, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<PlayerPassReturnData>(http));
    }


    /// <summary>
    /// Sends PlayerPassConstant.obtainReward with the shared pass post type.
    /// </summary>
    public static IEnumerator obtainReward(MonoBehaviour mono, PlayerPassPostData postData, HttpRequest<PlayerPassReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<PlayerPassReturnData> http = new HttpRequest<PlayerPassReturnData>(httpResonse, PlayerPassConstant.obtainReward, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<PlayerPassReturnData>(http));
    }
    /// <summary>
    /// Sends PlayerPassConstant.reset; the helper name says resetPass but the constant is named
    /// reset.
    /// </summary>
    public static IEnumerator resetPass(MonoBehaviour mono, PlayerPassPostData postData, HttpRequest<PlayerPassReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<PlayerPassReturnData> http = new HttpRequest<PlayerPassReturnData>(httpResonse, PlayerPassConstant.reset, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<PlayerPassReturnData>(http));
    }
    /// <summary>
    /// Fixed-command counterpart of passfightEnd: it always sends PlayerPassConstant.passFightEnd
    /// and accepts only PlayerPassPostData.
    /// </summary>
    public static IEnumerator passFightEnd(MonoBehaviour mono, PlayerPassPostData postData, HttpRequest<PlayerPassReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<PlayerPassReturnData> http = new HttpRequest<PlayerPassReturnData>(httpResonse, PlayerPassConstant.passFightEnd, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<PlayerPassReturnData>(http));
    }
    /// <summary>
    /// getSigninInfo and getSigninReward share SigninReturnData but take SigninPostData and
    /// GetSigninRewardPostData respectively.
    /// </summary>
    public static IEnumerator getSigninInfo (MonoBehaviour mono, SigninPostData postData, HttpRequest<SigninReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<SigninReturnData> http = new HttpRequest<SigninReturnData>(httpResonse, SigninConstant.getInfo, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<SigninReturnData>(http));
    }

    /// <summary>
    /// Sends SigninConstant.signin, so a reward request here goes out under that command.
    /// </summary>
    public static IEnumerator getSigninReward (MonoBehaviour mono, GetSigninRewardPostData postData, HttpRequest<SigninReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<SigninReturnData> http = new HttpRequest<SigninReturnData>(httpResonse, SigninConstant.signin, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<SigninReturnData>(http));
    }

    /// <summary>
    /// The chat, blacklist and shareFightRecord helpers all build with ChatReturnData, so one chat
    /// handler type covers them. Their post types differ by channel: world, guild, private or
    /// blacklist.
    /// </summary>
    public static IEnumerator worldGetChat (MonoBehaviour mono, ChatSendWorldPostData postData, HttpRequest<ChatReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<ChatReturnData> http = new HttpRequest<ChatReturnData>(httpResonse, ChatConstant.getWorldChat, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<ChatReturnData>(http));
    }

    public static IEnumerator worldSendChat (MonoBehaviour mono, ChatSendWorldPostData postData, HttpRequest<ChatReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<ChatReturnData> http = new HttpRequest<ChatReturnData>(httpResonse, ChatConstant.getWorldChat, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<ChatReturnData>(http));
    }

    /// <summary>
    /// Guild chat takes ChatSendGuildPostData, so a world chat post object will not compile here.
    /// </summary>
    public static IEnumerator guildGetChat (MonoBehaviour mono, ChatSendGuildPostData postData, HttpRequest<ChatReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<ChatReturnData> http = new HttpRequest<ChatReturnData>(httpResonse, ChatConstant.getGuildChat, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<ChatReturnData>(http));
    }

    public static IEnumerator guildSendChat (MonoBehaviour mono, ChatSendGuildPostData postData, HttpRequest<ChatReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<ChatReturnData> http = new HttpRequest<ChatReturnData>(httpResonse, ChatConstant.getGuildChat, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<ChatReturnData>(http));
    }

    /// <summary>
    /// Sends ChatConstant.privateChat with ChatPrivatePostData.
    /// </summary>
    public static IEnumerator privateChat (MonoBehaviour mono, ChatPrivatePostData postData, HttpRequest<ChatReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<ChatReturnData> http = new HttpRequest<ChatReturnData>(httpResonse, ChatConstant.privateChat, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<ChatReturnData>(http));
    }

    /// <summary>
    /// The three blacklist helpers share BlackListPostData and ChatReturnData and differ only in
    /// their ChatConstant command.
    /// </summary>
    public static IEnumerator showBlacklist (MonoBehaviour mono, BlackListPostData postData, HttpRequest<ChatReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<ChatReturnData> http = new HttpRequest<ChatReturnData>(httpResonse, ChatConstant.showBlacklist, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<ChatReturnData>(http));
    }

    /// <summary>
    /// Sends ChatConstant.joinBlacklist with the shared blacklist post type.
    /// </summary>
    public static IEnumerator joinBlacklist (MonoBehaviour mono, BlackListPostData postData, HttpRequest<ChatReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<ChatReturnData> http = new HttpRequest<ChatReturnData>(httpResonse, ChatConstant.joinBlacklist, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<ChatReturnData>(http));
    }

    /// <summary>
    /// Sends ChatConstant.removeBlacklist with the shared blacklist post type.
    /// </summary>
    public static IEnumerator removeBlacklist (MonoBehaviour mono, BlackListPostData postData, HttpRequest<ChatReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<ChatReturnData> http = new HttpRequest<ChatReturnData>(httpResonse, ChatConstant.removeBlacklist, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<ChatReturnData>(http));
    }

    /// <summary>
    /// Pairs EditNickNamePostData with EditNickNameReturnData under
    /// EditNickNameConstant.editNickName.
    /// </summary>
    public static IEnumerator editNickName(MonoBehaviour mono, EditNickNamePostData postData, HttpRequest<EditNickNameReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<EditNickNameReturnData> http = new HttpRequest<EditNickNameReturnData>(httpResonse, EditNickNameConstant.editNickName, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<EditNickNameReturnData>(http));
    }

    /// <summary>
    /// Pairs EditPlayerHeadPostData with EditPlayerHeadReturnData. The guild head edit further down
    /// goes through guild administration types instead.
    /// </summary>
    public static IEnumerator editPlayerHead(MonoBehaviour mono, EditPlayerHeadPostData postData, HttpRequest<EditPlayerHeadReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<EditPlayerHeadReturnData> http = new HttpRequest<EditPlayerHeadReturnData>(httpResonse, EditPlayerHeadConstant.editPlayerHead, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<EditPlayerHeadReturnData>(http));
    }

    /// <summary>
    /// The four mail helpers build with GetMailReturnData but each takes its own post type, so a
    /// list request body cannot be passed where a delete or pickup body is expected.
    /// </summary>
    public static IEnumerator getMail(MonoBehaviour mono, GetMailPostData postData, HttpRequest<GetMailReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GetMailReturnData> http = new HttpRequest<GetMailReturnData>(httpResonse, MailConstant.getMail, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GetMailReturnData>(http));
    }

    /// <summary>
    /// Sends MailConstant.getMailInfo with GetMailInfoPostData.
    /// </summary>
    public static IEnumerator getMailInfo (MonoBehaviour mono, GetMailInfoPostData postData, HttpRequest<GetMailReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GetMailReturnData> http = new HttpRequest<GetMailReturnData>(httpResonse, MailConstant.getMailInfo, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GetMailReturnData>(http));
    }

    /// <summary>
    /// Sends MailConstant.delectMail; the spelling is kept in the method, post type and constant
    /// names.
    /// </summary>
    public static IEnumerator delectMail (MonoBehaviour mono, DelectMailPostData postData, HttpRequest<GetMailReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GetMailReturnData> http = new HttpRequest<GetMailReturnData>(httpResonse, MailConstant.delectMail, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GetMailReturnData>(http));
    }

    /// <summary>
    /// Sends MailConstant.pickUpReward with PickUpRewardPostData, and its reply arrives through the
    /// same callback type as the other mail helpers.
    /// </summary>
    public static IEnumerator pickUpReward (MonoBehaviour mono, PickUpRewardPostData postData, HttpRequest<GetMailReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GetMailReturnData> http = new HttpRequest<GetMailReturnData>(httpResonse, MailConstant.pickUpReward, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GetMailReturnData>(http));
    }

    /// <summary>
    /// Pairs MarkTeleportPostData with MarkTeleportReturnData under
    /// MarkTeleportConstant.markTeleport.
    /// </summary>
    public static IEnumerator markTeleport (MonoBehaviour mono, MarkTeleportPostData postData, HttpRequest<MarkTeleportReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<MarkTeleportReturnData> http = new HttpRequest<MarkTeleportReturnData>(httpResonse, MarkTeleportConstant.markTeleport, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<MarkTeleportReturnData>(http));
    }

    /// <summary>
    /// The five helpers from here to pickupVipReward all build with VipShopReturnData and take
    /// commands from VipShopConstant. Their post types vary.
    /// </summary>
    public static IEnumerator getVipShop(MonoBehaviour mono, VipShopPostData postData, HttpRequest<VipShopReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<VipShopReturnData> http = new HttpRequest<VipShopReturnData>(httpResonse, VipShopConstant.getVipShop, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<VipShopReturnData>(http));
    }

    /// <summary>
    /// Sends VipShopConstant.privilege with PrivilegePostData.
    /// </summary>
    public static IEnumerator privilege (MonoBehaviour mono, PrivilegePostData postData, HttpRequest<VipShopReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<VipShopReturnData> http = new HttpRequest<VipShopReturnData>(httpResonse, VipShopConstant.privilege, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<VipShopReturnData>(http));
    }

    /// <summary>
    /// preparePay and vipBuyWare take the same VipBuyWarePostData, so one post object can feed both
    /// requests. The command alone separates preparePay from the purchase.
    /// </summary>
    public static IEnumerator preparePay (MonoBehaviour mono, VipBuyWarePostData postData, HttpRequest<VipShopReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<VipShopReturnData> http = new HttpRequest<VipShopReturnData>(httpResonse, VipShopConstant.preparePay, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<VipShopReturnData>(http));
    }

    /// <summary>
    /// Sends VipShopConstant.onBuyClick, so the command name differs from the helper name.
    /// </summary>
    public static IEnumerator vipBuyWare (MonoBehaviour mono, VipBuyWarePostData postData, HttpRequest<VipShopReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<VipShopReturnData> http = new HttpRequest<VipShopReturnData>(httpResonse, VipShopConstant.onBuyClick, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<VipShopReturnData>(http));
    }

    /// <summary>
    /// Sends VipShopConstant.pickupVipReward with PickVipRewardPostData.
    /// </summary>
    public static IEnumerator pickupVipReward (MonoBehaviour mono, PickVipRewardPostData postData, HttpRequest<VipShopReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<VipShopReturnData> http = new HttpRequest<VipShopReturnData>(httpResonse, VipShopConstant.pickupVipReward, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<VipShopReturnData>(http));
    }

    /// <summary>
    /// getDailyTask and getAchieveTask share GetTaskProcessPostData and GetTaskProcessReturnData;
    /// only the command picks the daily or achievement list.
    /// </summary>
    public static IEnumerator getDailyTask (MonoBehaviour mono, GetTaskProcessPostData postData, HttpRequest<GetTaskProcessReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GetTaskProcessReturnData> http = new HttpRequest<GetTaskProcessReturnData>(httpResonse, GetTaskProcessConstant.getDailyTask, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GetTaskProcessReturnData>(http));
    }

    /// <summary>
    /// Sends GetTaskProcessConstant.getAchieveTask with the shared task post type.
    /// </summary>
    public static IEnumerator getAchieveTask (MonoBehaviour mono, GetTaskProcessPostData postData, HttpRequest<GetTaskProcessReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GetTaskProcessReturnData> http = new HttpRequest<GetTaskProcessReturnData>(httpResonse, GetTaskProcessConstant.getAchieveTask, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GetTaskProcessReturnData>(http));
    }

    /// <summary>
    /// Both reward helpers take GetTaskRewardsPostData and reply with GetTaskProcessReturnData. The
    /// daily one sends getTaskRewards and the achievement one sends getAchieve.
    /// </summary>
    public static IEnumerator getTaskDailyRewards (MonoBehaviour mono, GetTaskRewardsPostData postData, HttpRequest<GetTaskProcessReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GetTaskProcessReturnData> http = new HttpRequest<GetTaskProcessReturnData>(httpResonse, GetTaskProcessConstant.getTaskRewards, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GetTaskProcessReturnData>(http));
    }

    /// <summary>
    /// Sends GetTaskProcessConstant.getAchieve, the command for the achievement reward.
    /// </summary>
    public static IEnumerator getTaskAchieveRewards(MonoBehaviour mono, GetTaskRewardsPostData postData, HttpRequest<GetTaskProcessReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GetTaskProcessReturnData> http = new HttpRequest<GetTaskProcessReturnData>(httpResonse, GetTaskProcessConstant.getAchieve, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GetTaskProcessReturnData>(http));
    }

    /// <summary>
    /// Pairs TrainingPostData with TrainingReturnData under TrainingConstant.training.
    /// </summary>
    public static IEnumerator training(MonoBehaviour mono, TrainingPostData postData, HttpRequest<TrainingReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<TrainingReturnData> http = new HttpRequest<TrainingReturnData>(httpResonse, TrainingConstant.training, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<TrainingReturnData>(http));
    }

    /// <summary>
    /// The three activity helpers share GetActivityReturnData. The list request takes
    /// GetActivityListPostData, the single case takes GetActivityPostData, and rewards take
    /// GetActiveRewardsPostData.
    /// </summary>
    public static IEnumerator loadActive (MonoBehaviour mono, GetActivityListPostData postData, HttpRequest<GetActivityReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GetActivityReturnData> http = new HttpRequest<GetActivityReturnData>(httpResonse, GetActivityConstant.loadActive, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GetActivityReturnData>(http));
    }

    /// <summary>
    /// Sends GetActivityConstant.loadActiveCase with GetActivityPostData.
    /// </summary>
    public static IEnumerator loadActiveCase(MonoBehaviour mono, GetActivityPostData postData, HttpRequest<GetActivityReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GetActivityReturnData> http = new HttpRequest<GetActivityReturnData>(httpResonse, GetActivityConstant.loadActiveCase, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GetActivityReturnData>(http));
    }

    /// <summary>
    /// Sends GetActivityConstant.getActiveRewards with GetActiveRewardsPostData.
    /// </summary>
    public static IEnumerator getActiveRewards(MonoBehaviour mono, GetActiveRewardsPostData postData, HttpRequest<GetActivityReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GetActivityReturnData> http = new HttpRequest<GetActivityReturnData>(httpResonse, GetActivityConstant.getActiveRewards, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GetActivityReturnData>(http));
    }

    /// <summary>
    /// redPacketComming and getRedPacket share GetRedPacketPostData and GetRedPacketReturnData and
    /// differ only in their GetRedPacketConstant command.
    /// </summary>
    public static IEnumerator redPacketComming (MonoBehaviour mono, GetRedPacketPostData postData, HttpRequest<GetRedPacketReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GetRedPacketReturnData> http = new HttpRequest<GetRedPacketReturnData>(httpResonse, GetRedPacketConstant.redPacketComming, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GetRedPacketReturnData>(http));
    }

    /// <summary>
    /// Sends GetRedPacketConstant.getRedPacket with the shared red packet post type.
    /// </summary>
    public static IEnumerator getRedPacket (MonoBehaviour mono, GetRedPacketPostData postData, HttpRequest<GetRedPacketReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GetRedPacketReturnData> http = new HttpRequest<GetRedPacketReturnData>(httpResonse, GetRedPacketConstant.getRedPacket, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GetRedPacketReturnData>(http));
    }

    /// <summary>
    /// Pairs ExchangeCdkeyPostData with ExchangeCdkeyReturnData under
    /// ExchangeCdkeyConstant.exchangeCdkey.
    /// </summary>
    public static IEnumerator exchangeCdkey (MonoBehaviour mono, ExchangeCdkeyPostData postData, HttpRequest<ExchangeCdkeyReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<ExchangeCdkeyReturnData> http = new HttpRequest<ExchangeCdkeyReturnData>(httpResonse, ExchangeCdkeyConstant.exchangeCdkey, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<ExchangeCdkeyReturnData>(http));
    }

    /// <summary>
    /// showRemind and showNotice share NoticeAndRemindPostData and NoticeAndRemindReturnData; the
    /// command picks which of the two is requested.
    /// </summary>
    public static IEnumerator showRemind(MonoBehaviour mono, NoticeAndRemindPostData postData, HttpRequest<NoticeAndRemindReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<NoticeAndRemindReturnData> http = new HttpRequest<NoticeAndRemindReturnData>(httpResonse, NoticeAndRemindConstant.showRemind, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<NoticeAndRemindReturnData>(http));
    }

    /// <summary>
    /// Sends NoticeAndRemindConstant.showNotice. loginNotice below takes a different constant class
    /// and different types.
    /// </summary>
    public static IEnumerator showNotice (MonoBehaviour mono, NoticeAndRemindPostData postData, HttpRequest<NoticeAndRemindReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<NoticeAndRemindReturnData> http = new HttpRequest<NoticeAndRemindReturnData>(httpResonse, NoticeAndRemindConstant.showNotice, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<NoticeAndRemindReturnData>(http));
    }

    /// <summary>
    /// Goes through ChatConstant and ChatReturnData, so its reply can reach the same handler type
    /// as the chat helpers.
    /// </summary>
    public static IEnumerator shareFightRecord (MonoBehaviour mono, ShareFightPostData postData, HttpRequest<ChatReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<ChatReturnData> http = new HttpRequest<ChatReturnData>(httpResonse, ChatConstant.shareFightRecord, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<ChatReturnData>(http));
    }

    /// <summary>
    /// Sends LoginConstant.notice and builds with LoginReturnData, the same pairing startGame uses.
    /// </summary>
    public static IEnumerator loginNotice(MonoBehaviour mono, LoginNoticePostData postData, HttpRequest<LoginReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<LoginReturnData> http = new HttpRequest<LoginReturnData>(httpResonse, LoginConstant.notice, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<LoginReturnData>(http));
    }
    /// <summary>
    /// The four instance helpers from here to quickFight share InstancePostData and
    /// InstanceReturnData and differ only in their InstanceConstant command.
    /// </summary>
    public static IEnumerator instanceList(MonoBehaviour mono, InstancePostData postData, HttpRequest<InstanceReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<InstanceReturnData> http = new HttpRequest<InstanceReturnData>(httpResonse, InstanceConstant.instanceList, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<InstanceReturnData>(http));
    }
    /// <summary>
    /// Sends InstanceConstant.diffList with the shared instance post type.
    /// </summary>
    public static IEnumerator instanceDiffList(MonoBehaviour mono, InstancePostData postData, HttpRequest<InstanceReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<InstanceReturnData> http = new HttpRequest<InstanceReturnData>(httpResonse, InstanceConstant.diffList, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<InstanceReturnData>(http));
    }
    /// <summary>
    /// Sends InstanceConstant.instanceDetail with the shared instance post type.
    /// </summary>
    public static IEnumerator instanceDetail(MonoBehaviour mono, InstancePostData postData, HttpRequest<InstanceReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<InstanceReturnData> http = new HttpRequest<InstanceReturnData>(httpResonse, InstanceConstant.instanceDetail, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<InstanceReturnData>(http));
    }
    /// <summary>
    /// Sends InstanceConstant.quickFight. towerQuickFight uses TowerConstant.quickFight instead,
    /// and the two constant classes keep the commands apart.
    /// </summary>
    public static IEnumerator quickFight(MonoBehaviour mono, InstancePostData postData, HttpRequest<InstanceReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<InstanceReturnData> http = new HttpRequest<InstanceReturnData>(httpResonse, InstanceConstant.quickFight, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<InstanceReturnData>(http));
    }

    /// <summary>
    /// Pairs EnemyVideoPostData with EnemyVideoReturnData under EnemyVideoConstant.getMineVideo.
    /// </summary>
    public static IEnumerator getMineVideo (MonoBehaviour mono, EnemyVideoPostData postData, HttpRequest<EnemyVideoReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<EnemyVideoReturnData> http = new HttpRequest<EnemyVideoReturnData>(httpResonse, EnemyVideoConstant.getMineVideo, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<EnemyVideoReturnData>(http));
    }

    /// <summary>
    /// gotoGuild and guildList both take GuildListPostData and build with GuildReturnData, so one
    /// post object and one handler can serve both.
    /// </summary>
    public static IEnumerator gotoGuild(MonoBehaviour mono, GuildListPostData postData, HttpRequest<GuildReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildReturnData> http = new HttpRequest<GuildReturnData>(httpResonse, GuildConstant.gotoGuild, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildReturnData>(http));
    }

    /// <summary>
    /// Sends GuildConstant.guildList with GuildListPostData.
    /// </summary>
    public static IEnumerator guildList(MonoBehaviour mono, GuildListPostData postData, HttpRequest<GuildReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildReturnData> http = new HttpRequest<GuildReturnData>(httpResonse, GuildConstant.guildList, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildReturnData>(http));
    }

    /// <summary>
    /// Sends GuildConstant.searchGuild with GuildSearchPostData.
    /// </summary>
    public static IEnumerator searchGuild(MonoBehaviour mono, GuildSearchPostData postData, HttpRequest<GuildReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildReturnData> http = new HttpRequest<GuildReturnData>(httpResonse, GuildConstant.searchGuild, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildReturnData>(http));
    }

    /// <summary>
    /// Sends GuildConstant.myGuild with MyGuildPostData.
    /// </summary>
    public static IEnumerator myGuild(MonoBehaviour mono, MyGuildPostData postData, HttpRequest<GuildReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildReturnData> http = new HttpRequest<GuildReturnData>(httpResonse, GuildConstant.myGuild, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildReturnData>(http));
    }

    /// <summary>
    /// Sends GuildConstant.joinGuild with JoinGuildPostData.
    /// </summary>
    public static IEnumerator joinGuild(MonoBehaviour mono, JoinGuildPostData postData, HttpRequest<GuildReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildReturnData> http = new HttpRequest<GuildReturnData>(httpResonse, GuildConstant.joinGuild, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildReturnData>(http));
    }

    /// <summary>
    /// Sends GuildConstant.createGuild with CreateGuildPostData.
    /// </summary>
    public static IEnumerator createGuild(MonoBehaviour mono, CreateGuildPostData postData, HttpRequest<GuildReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildReturnData> http = new HttpRequest<GuildReturnData>(httpResonse, GuildConstant.createGuild, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildReturnData>(http));
    }

    /// <summary>
    /// guildBenefit and readyGuildBenefit share GuildBenefitPostData and GuildReturnData. Nothing
    /// here orders the ready request before the benefit request.
    /// </summary>
    public static IEnumerator guildBenefit(MonoBehaviour mono, GuildBenefitPostData postData, HttpRequest<GuildReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildReturnData> http = new HttpRequest<GuildReturnData>(httpResonse, GuildConstant.guildBenefit, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildReturnData>(http));
    }
    /// <summary>
    /// Sends GuildConstant.readyGuildBenefit with GuildBenefitPostData, the post type guildBenefit
    /// also takes.
    /// </summary>
    public static IEnumerator readyGuildBenefit(MonoBehaviour mono, GuildBenefitPostData postData, HttpRequest<GuildReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildReturnData> http = new HttpRequest<GuildReturnData>(httpResonse, GuildConstant.readyGuildBenefit, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildReturnData>(http));
    }

    /// <summary>
    /// Sends GuildConstant.worship. getWorshipReward below takes its own post type.
    /// </summary>
    public static IEnumerator worship(MonoBehaviour mono, GuildWorshipPostData postData, HttpRequest<GuildReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildReturnData> http = new HttpRequest<GuildReturnData>(httpResonse, GuildConstant.worship, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildReturnData>(http));
    }
    /// <summary>
    /// Takes its command from GuildConstant but builds with GuildAdministrationReturnData, so its
    /// callback must be declared for the administration reply type, not GuildReturnData.
    /// </summary>
    public static IEnumerator guildPlayerInfo(MonoBehaviour mono, GuildPlayerInfoPostData postData, HttpRequest<GuildAdministrationReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildAdministrationReturnData> http = new HttpRequest<GuildAdministrationReturnData>(httpResonse, GuildConstant.playerInfo, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildAdministrationReturnData>(http));
    }
    /// <summary>
    /// Sends GuildConstant.inviteJoinGuild with GuildInviteJoinPostData.
    /// </summary>
    public static IEnumerator inviteJoinGuild(MonoBehaviour mono, GuildInviteJoinPostData postData, HttpRequest<GuildReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildReturnData> http = new HttpRequest<GuildReturnData>(httpResonse, GuildConstant.inviteJoinGuild, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildReturnData>(http));
    }

    /// <summary>
    /// Sends GuildConstant.worshipReward with GuildWorshipRewardPostData.
    /// </summary>
    public static IEnumerator getWorshipReward(MonoBehaviour mono, GuildWorshipRewardPostData postData, HttpRequest<GuildReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildReturnData> http = new HttpRequest<GuildReturnData>(httpResonse, GuildConstant.worshipReward, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildReturnData>(http));
    }

    /// <summary>
    /// loadGuildSkill and goupGuildSkill share GuildSkillPostData and GuildReturnData; the command
    /// alone separates loading from upgrading.
    /// </summary>
    public static IEnumerator loadGuildSkill(MonoBehaviour mono, GuildSkillPostData postData, HttpRequest<GuildReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildReturnData> http = new HttpRequest<GuildReturnData>(httpResonse, GuildConstant.loadGuildSkill, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildReturnData>(http));
    }

    /// <summary>
    /// Sends GuildConstant.goupGuildSkill with the shared skill post type.
    /// </summary>
    public static IEnumerator goupGuildSkill(MonoBehaviour mono, GuildSkillPostData postData, HttpRequest<GuildReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildReturnData> http = new HttpRequest<GuildReturnData>(httpResonse, GuildConstant.goupGuildSkill, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildReturnData>(http));
    }

    /// <summary>
    /// The administration helpers from here to quitGuild all build with
    /// GuildAdministrationReturnData and take commands from GuildAdministrationConstant. Their post
    /// types vary by operation.
    /// </summary>
    public static IEnumerator modifyGuild (MonoBehaviour mono, ModifyGuildPostData postData, HttpRequest<GuildAdministrationReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildAdministrationReturnData> http = new HttpRequest<GuildAdministrationReturnData>(httpResonse, GuildAdministrationConstant.modifyGuild, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildAdministrationReturnData>(http));
    }

    /// <summary>
    /// Sends GuildAdministrationConstant.approvalList with the general GuildAdministrationPostData.
    /// </summary>
    public static IEnumerator approvalList (MonoBehaviour mono, GuildAdministrationPostData postData, HttpRequest<GuildAdministrationReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildAdministrationReturnData> http = new HttpRequest<GuildAdministrationReturnData>(httpResonse, GuildAdministrationConstant.approvalList, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildAdministrationReturnData>(http));
    }
    /// <summary>
    /// Sends GuildAdministrationConstant.approval with GuildApprovalPostData.
    /// </summary>
    public static IEnumerator approval (MonoBehaviour mono, GuildApprovalPostData postData, HttpRequest<GuildAdministrationReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildAdministrationReturnData> http = new HttpRequest<GuildAdministrationReturnData>(httpResonse, GuildAdministrationConstant.approval, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildAdministrationReturnData>(http));
    }
    /// <summary>
    /// readyEditNotice takes the general administration post type, while editNotice takes
    /// GuildEditNoticePostData. Nothing here enforces which is sent first.
    /// </summary>
    public static IEnumerator readyEditNotice (MonoBehaviour mono, GuildAdministrationPostData postData, HttpRequest<GuildAdministrationReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildAdministrationReturnData> http = new HttpRequest<GuildAdministrationReturnData>(httpResonse, GuildAdministrationConstant.readyEditNotice, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildAdministrationReturnData>(http));
    }
    /// <summary>
    /// Sends GuildAdministrationConstant.editNotice with GuildEditNoticePostData.
    /// </summary>
    public static IEnumerator editNotice (MonoBehaviour mono, GuildEditNoticePostData postData, HttpRequest<GuildAdministrationReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildAdministrationReturnData> http = new HttpRequest<GuildAdministrationReturnData>(httpResonse, GuildAdministrationConstant.editNotice, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildAdministrationReturnData>(http));
    }
    /// <summary>
    /// Sends GuildAdministrationConstant.editHead, separate from editPlayerHead and its player
    /// types.
    /// </summary>
    public static IEnumerator guildEditHead (MonoBehaviour mono, GuildEditHeadPostData postData, HttpRequest<GuildAdministrationReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildAdministrationReturnData> http = new HttpRequest<GuildAdministrationReturnData>(httpResonse, GuildAdministrationConstant.editHead, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildAdministrationReturnData>(http));
    }
    /// <summary>
    /// Sends GuildAdministrationConstant.playerGuildRanking with the general administration post
    /// type, not the RankListPostData that the ranking helpers take.
    /// </summary>
    public static IEnumerator playerGuildRanking (MonoBehaviour mono, GuildAdministrationPostData postData, HttpRequest<GuildAdministrationReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildAdministrationReturnData> http = new HttpRequest<GuildAdministrationReturnData>(httpResonse, GuildAdministrationConstant.playerGuildRanking, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildAdministrationReturnData>(http));
    }
    /// <summary>
    /// The four job helpers from here to adviseGuild share GuildSetJobPostData, so only the chosen
    /// command decides what the server is asked to do with the same post object.
    /// </summary>
    public static IEnumerator appointPresident (MonoBehaviour mono, GuildSetJobPostData postData, HttpRequest<GuildAdministrationReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildAdministrationReturnData> http = new HttpRequest<GuildAdministrationReturnData>(httpResonse, GuildAdministrationConstant.appointPresident, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildAdministrationReturnData>(http));
    }
    /// <summary>
    /// Sends GuildAdministrationConstant.cancelAppointPresident with GuildSetJobPostData.
    /// </summary>
    public static IEnumerator cancelAppointPresident (MonoBehaviour mono, GuildSetJobPostData postData, HttpRequest<GuildAdministrationReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildAdministrationReturnData> http = new HttpRequest<GuildAdministrationReturnData>(httpResonse, GuildAdministrationConstant.cancelAppointPresident, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildAdministrationReturnData>(http));
    }
    /// <summary>
    /// Sends GuildAdministrationConstant.transferPresident with GuildSetJobPostData.
    /// </summary>
    public static IEnumerator transferPresident (MonoBehaviour mono, GuildSetJobPostData postData, HttpRequest<GuildAdministrationReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildAdministrationReturnData> http = new HttpRequest<GuildAdministrationReturnData>(httpResonse, GuildAdministrationConstant.transferPresident, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildAdministrationReturnData>(http));
    }
    /// <summary>
    /// Sends GuildAdministrationConstant.adviseGuild with GuildSetJobPostData.
    /// </summary>
    public static IEnumerator adviseGuild (MonoBehaviour mono, GuildSetJobPostData postData, HttpRequest<GuildAdministrationReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildAdministrationReturnData> http = new HttpRequest<GuildAdministrationReturnData>(httpResonse, GuildAdministrationConstant.adviseGuild, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildAdministrationReturnData>(http));
    }

    /// <summary>
    /// Sends GuildAdministrationConstant.sendGuildEmail with GuildSendEmailPostData. It is a
    /// separate path from the mail helpers and their GetMailReturnData.
    /// </summary>
    public static IEnumerator sendGuildEmail (MonoBehaviour mono, GuildSendEmailPostData postData, HttpRequest<GuildAdministrationReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildAdministrationReturnData> http = new HttpRequest<GuildAdministrationReturnData>(httpResonse, GuildAdministrationConstant.sendGuildEmail, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildAdministrationReturnData>(http));
    }

    /// <summary>
    /// Sends GuildAdministrationConstant.dissolution with GuildDissolutionPostData.
    /// </summary>
    public static IEnumerator dissolution(MonoBehaviour mono, GuildDissolutionPostData postData, HttpRequest<GuildAdministrationReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildAdministrationReturnData> http = new HttpRequest<GuildAdministrationReturnData>(httpResonse, GuildAdministrationConstant.dissolution, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildAdministrationReturnData>(http));
    }

    /// <summary>
    /// Sends GuildAdministrationConstant.quitGuild with the general administration post type.
    /// </summary>
    public static IEnumerator quitGuild(MonoBehaviour mono, GuildAdministrationPostData postData, HttpRequest<GuildAdministrationReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildAdministrationReturnData> http = new HttpRequest<GuildAdministrationReturnData>(httpResonse, GuildAdministrationConstant.quitGuild, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildAdministrationReturnData>(http));
    }

    /// <summary>
    /// The guild instance helpers from here to guildInstanceReward all build with
    /// GuildInstanceReturnData. This one sends GuildInstanceConstant.getInfo with
    /// GuildInstancePostData.
    /// </summary>
    public static IEnumerator gotoGuildInstance(MonoBehaviour mono, GuildInstancePostData postData, HttpRequest<GuildInstanceReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildInstanceReturnData> http = new HttpRequest<GuildInstanceReturnData>(httpResonse, GuildInstanceConstant.getInfo, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildInstanceReturnData>(http));
    }
    /// <summary>
    /// Takes GuildInstanceInfoPostData and sends GuildInstanceConstant.getInstanceInfo. It also
    /// shares that post type with openGuildInstance, guildInstanceFightStar and guildInstanceFight.
    /// </summary>
    public static IEnumerator getGuildInstanceInfo(MonoBehaviour mono, GuildInstanceInfoPostData postData, HttpRequest<GuildInstanceReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildInstanceReturnData> http = new HttpRequest<GuildInstanceReturnData>(httpResonse, GuildInstanceConstant.getInstanceInfo, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildInstanceReturnData>(http));
    }
    /// <summary>
    /// damageRanking and damageHistoryRanking share GuildInstancePostData; only the command picks
    /// current or historical ranking.
    /// </summary>
    public static IEnumerator damageRanking(MonoBehaviour mono, GuildInstancePostData postData, HttpRequest<GuildInstanceReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildInstanceReturnData> http = new HttpRequest<GuildInstanceReturnData>(httpResonse, GuildInstanceConstant.damageRanking, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildInstanceReturnData>(http));
    }
    /// <summary>
    /// Sends GuildInstanceConstant.damageHistoryRanking with GuildInstancePostData.
    /// </summary>
    public static IEnumerator damageHistoryRanking(MonoBehaviour mono, GuildInstancePostData postData, HttpRequest<GuildInstanceReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildInstanceReturnData> http = new HttpRequest<GuildInstanceReturnData>(httpResonse, GuildInstanceConstant.damageHistoryRanking, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildInstanceReturnData>(http));
    }
    /// <summary>
    /// Sends GuildInstanceConstant.openGuildInstance with GuildInstanceInfoPostData.
    /// </summary>
    public static IEnumerator openGuildInstance(MonoBehaviour mono, GuildInstanceInfoPostData postData, HttpRequest<GuildInstanceReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildInstanceReturnData> http = new HttpRequest<GuildInstanceReturnData>(httpResonse, GuildInstanceConstant.openGuildInstance, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildInstanceReturnData>(http));
    }
    /// <summary>
    /// Sends GuildInstanceConstant.fightStart; the method name is spelled guildInstanceFightStar.
    /// </summary>
    public static IEnumerator guildInstanceFightStar(MonoBehaviour mono, GuildInstanceInfoPostData postData, HttpRequest<GuildInstanceReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildInstanceReturnData> http = new HttpRequest<GuildInstanceReturnData>(httpResonse, GuildInstanceConstant.fightStart, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildInstanceReturnData>(http));
    }
    /// <summary>
    /// Sends GuildInstanceConstant.fight with the same post type fightStart uses.
    /// </summary>
    public static IEnumerator guildInstanceFight(MonoBehaviour mono, GuildInstanceInfoPostData postData, HttpRequest<GuildInstanceReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildInstanceReturnData> http = new HttpRequest<GuildInstanceReturnData>(httpResonse, GuildInstanceConstant.fight, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildInstanceReturnData>(http));
    }

    /// <summary>
    /// The only guild instance fight helper that takes GuildInstanceFightEndPostData, so a fight
    /// end request needs its own post object.
    /// </summary>
    public static IEnumerator guildInstanceFightEnd(MonoBehaviour mono, GuildInstanceFightEndPostData postData, HttpRequest<GuildInstanceReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildInstanceReturnData> http = new HttpRequest<GuildInstanceReturnData>(httpResonse, GuildInstanceConstant.fightEnd, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildInstanceReturnData>(http));
    }
    /// <summary>
    /// Sends GuildInstanceConstant.instanceReward with GuildInstanceRewardsPostData.
    /// </summary>
    public static IEnumerator guildInstanceReward(MonoBehaviour mono, GuildInstanceRewardsPostData postData, HttpRequest<GuildInstanceReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<GuildInstanceReturnData> http = new HttpRequest<GuildInstanceReturnData>(httpResonse, GuildInstanceConstant.instanceReward, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<GuildInstanceReturnData>(http));
    }

    /// <summary>
    /// The tower helpers build with TowerReturnData. towerList, towerQuickFight and towerFight take
    /// TowerPostData, while levelDetail takes TowerInfoPostData.
    /// </summary>
    public static IEnumerator towerList(MonoBehaviour mono, TowerPostData postData, HttpRequest<TowerReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<TowerReturnData> http = new HttpRequest<TowerReturnData>(httpResonse, TowerConstant.towerList, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<TowerReturnData>(http));
    }

    /// <summary>
    /// Sends TowerConstant.levelDetail with TowerInfoPostData.
    /// </summary>
    public static IEnumerator levelDetail(MonoBehaviour mono, TowerInfoPostData postData, HttpRequest<TowerReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<TowerReturnData> http = new HttpRequest<TowerReturnData>(httpResonse, TowerConstant.levelDetail, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<TowerReturnData>(http));
    }
    /// <summary>
    /// Sends TowerConstant.quickFight, a constant separate from InstanceConstant.quickFight.
    /// </summary>
    public static IEnumerator towerQuickFight(MonoBehaviour mono, TowerPostData postData, HttpRequest<TowerReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<TowerReturnData> http = new HttpRequest<TowerReturnData>(httpResonse, TowerConstant.quickFight, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<TowerReturnData>(http));
    }
    /// <summary>
    /// Sends TowerConstant.towerFight with TowerPostData.
    /// </summary>
    public static IEnumerator towerFight(MonoBehaviour mono, TowerPostData postData, HttpRequest<TowerReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<TowerReturnData> http = new HttpRequest<TowerReturnData>(httpResonse, TowerConstant.towerFight, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<TowerReturnData>(http));
    }


    /// <summary>
    /// The point race helpers take commands from PointRaceConstant. Most build with
    /// PointRaceReturnData, but pointRaceFight builds with PointRaceFightReturnData, so its
    /// callback needs that type.
    /// </summary>
    public static IEnumerator prepareInfo(MonoBehaviour mono, PointRacePostData postData, HttpRequest<PointRaceReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<PointRaceReturnData> http = new HttpRequest<PointRaceReturnData>(httpResonse, PointRaceConstant.prepareInfo, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<PointRaceReturnData>(http));
    }
    /// <summary>
    /// Sends PointRaceConstant.main with PointRacePostData.
    /// </summary>
    public static IEnumerator pointRaceMain(MonoBehaviour mono, PointRacePostData postData, HttpRequest<PointRaceReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<PointRaceReturnData> http = new HttpRequest<PointRaceReturnData>(httpResonse, PointRaceConstant.main, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<PointRaceReturnData>(http));
    }
    /// <summary>
    /// Takes PointRaceTeamPostData for the formation command, not the plain PointRacePostData.
    /// </summary>
    public static IEnumerator pointRaceFormation(MonoBehaviour mono, PointRaceTeamPostData postData, HttpRequest<PointRaceReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<PointRaceReturnData> http = new HttpRequest<PointRaceReturnData>(httpResonse, PointRaceConstant.formation, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<PointRaceReturnData>(http));
    }
    /// <summary>
    /// Takes PointRacePostData but builds with PointRaceFightReturnData, unlike the other point
    /// race helpers.
    /// </summary>
    public static IEnumerator pointRaceFight(MonoBehaviour mono, PointRacePostData postData, HttpRequest<PointRaceFightReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<PointRaceFightReturnData> http = new HttpRequest<PointRaceFightReturnData>(httpResonse, PointRaceConstant.fight, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<PointRaceFightReturnData>(http));
    }
    /// <summary>
    /// Reuses the pvp record types from showPvpRecords under PvpRecordsConstant.getRecords.
    /// </summary>
    public static IEnumerator pointRaceGetRecords(MonoBehaviour mono, PvpRecordsPostData postData, HttpRequest<PvpRecordsReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<PvpRecordsReturnData> http = new HttpRequest<PvpRecordsReturnData>(httpResonse, PvpRecordsConstant.getRecords, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<PvpRecordsReturnData>(http));
    }
    /// <summary>
    /// Sends PvpShowFightConstant.watchRecord and builds with ReturnDataX, the reply type
    /// fight_watchRecord also uses under a different command. Any PostBaseData is accepted.
    /// </summary>
    public static IEnumerator pointRaceWatchRecord(MonoBehaviour mono, PostBaseData postData, HttpRequest<Com.Belveza.Sgyy.Fight.ReturnDataX>.HttpResponse httpResonse)
    {
        HttpRequest<Com.Belveza.Sgyy.Fight.ReturnDataX> http = new HttpRequest<Com.Belveza.Sgyy.Fight.ReturnDataX>(httpResonse, PvpShowFightConstant.watchRecord, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<Com.Belveza.Sgyy.Fight.ReturnDataX>(http));
    }
    /// <summary>
    /// pointRaceRank and historyRanking share PointRaceRankPostData and PointRaceReturnData; the
    /// command chooses current or historical ranking.
    /// </summary>
    public static IEnumerator pointRaceRank(MonoBehaviour mono, PointRaceRankPostData postData, HttpRequest<PointRaceReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<PointRaceReturnData> http = new HttpRequest<PointRaceReturnData>(httpResonse, PointRaceConstant.ranking, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<PointRaceReturnData>(http));
    }
    /// <summary>
    /// Sends PointRaceConstant.historyRanking with PointRaceRankPostData.
    /// </summary>
    public static IEnumerator historyRanking(MonoBehaviour mono, PointRaceRankPostData postData, HttpRequest<PointRaceReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<PointRaceReturnData> http = new HttpRequest<PointRaceReturnData>(httpResonse, PointRaceConstant.historyRanking, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<PointRaceReturnData>(http));
    }
    /// <summary>
    /// Each of the four helpers from here to testUseProps takes its own nested PostData and
    /// ReturnData types and a command from Constant.
    /// </summary>
    public static IEnumerator entryInstance(MonoBehaviour mono, Nortadex.Www.EntryInstance.PostData postData, HttpRequest<Nortadex.Www.EntryInstance.ReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<Nortadex.Www.EntryInstance.ReturnData> http = new HttpRequest<Nortadex.Www.EntryInstance.ReturnData>(httpResonse, Constant.entryInstance, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<Nortadex.Www.EntryInstance.ReturnData>(http));
    }
    /// <summary>
    /// Sends Constant.exitInstance. Nothing here checks that entryInstance was sent earlier.
    /// </summary>
    public static IEnumerator exitInstance (MonoBehaviour mono, Nortadex.Www.ExitInstance.PostData postData, HttpRequest<Nortadex.Www.ExitInstance.ReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<Nortadex.Www.ExitInstance.ReturnData> http = new HttpRequest<Nortadex.Www.ExitInstance.ReturnData>(httpResonse, Constant.exitInstance, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<Nortadex.Www.ExitInstance.ReturnData>(http));
    }
    /// <summary>
    /// Sends Constant.testGetProps with its own nested PostData and ReturnData types.
    /// </summary>
    public static IEnumerator testGetProps(MonoBehaviour mono, Nortadex.Www.TestGetProps.PostData postData, HttpRequest<Nortadex.Www.TestGetProps.ReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<Nortadex.Www.TestGetProps.ReturnData> http = new HttpRequest<Nortadex.Www.TestGetProps.ReturnData>(httpResonse, Constant.testGetProps, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<Nortadex.Www.TestGetProps.ReturnData>(http));
    }
    /// <summary>
    /// Sends Constant.testUseProps with its own nested PostData and ReturnData types.
    /// </summary>
    public static IEnumerator testUseProps(MonoBehaviour mono, Nortadex.Www.TestUseProps.PostData postData, HttpRequest<Nortadex.Www.TestUseProps.ReturnData>.HttpResponse httpResonse)
    {
        HttpRequest<Nortadex.Www.TestUseProps.ReturnData> http = new HttpRequest<Nortadex.Www.TestUseProps.ReturnData>(httpResonse, Constant.testUseProps, postData);
        yield return mono.StartCoroutine(NetManager.instance.sendRequestData<Nortadex.Www.TestUseProps.ReturnData>(http));
    }
    /// <summary>
    /// Returns void and starts the request at once, so it cannot be yielded on, and a caller cannot
    /// learn when it ends except through the callback. The constraint T : ReturnBaseData limits the
    /// reply type. Passing a bare null as postData is ambiguous between this overload and the
    /// string one, so the compiler rejects it unless the null is cast.
    /// </summary>
    public static void commonRequest<T> (MonoBehaviour mono, String command, PostBaseData postData, HttpRequest<T>.HttpResponse httpResonse) where T : ReturnBaseData
    {
        HttpRequest<T> http = new HttpRequest<T>(httpResonse, command, postData);
        // The Coroutine handle from StartCoroutine is dropped, so the caller cannot stop this
        // request on its own. Stopping all coroutines on mono still ends it.
        mono.StartCoroutine(NetManager.instance.sendRequestData<T>(http));
    }

    /// <summary>
    /// 给服务器发送自定义的字符串;
    /// </summary>
    public static void commonRequest<T>(MonoBehaviour mono, String command, String postData, HttpRequest<T>.HttpResponse httpResonse) where T : ReturnBaseData
    {
        // Differs from the previous overload only in handing a string body to the string-taking
        // HttpRequest constructor, the same route testFight_GetHeros takes with a cast null.
        HttpRequest<T> http = new HttpRequest<T>(httpResonse, command, postData);
        // Starts immediately and returns nothing to wait on. As with the other overload, the
        // request runs on mono and ends if mono stops its coroutines.
        mono.StartCoroutine(NetManager.instance.sendRequestData<T>(http));
    }
}
