/*
 * Confirmation dialog for decomposing one hero. ShowAll(str, heroCode) looks up and stores the
 * hero's player-hero id and hooks OnClickConfirm to the confirm button. Confirming sends a
 * decompose request, and decompositionFromWWW applies the returned player data, redraws the hero
 * list and pops up any rewards. ShowAll with a non-empty code must run before OnClickConfirm,
 * because the request sends the stored id.
 */
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using UnityEngine;

public class ConfirmHeroDecomposition : ConfirmFather
{
    private int playerHeroId;

    public void ShowAll(string str,string heroCode)
    {


        if (!string.IsNullOrEmpty(heroCode))
        {
            ShowAll(str);
            // The dictionary indexer throws if the code is not a key, and .Value throws if the
            // stored id is null, so the code must belong to a loaded player hero.
            playerHeroId = gameManager.dataManager.playerHeros[heroCode].playerHeroId.Value;

            EventDelegate ED = new EventDelegate(this, "OnClickConfirm");
            base.Confirm.onClick.Add(ED);
        }
        else
        {
            // A null or empty code closes the dialog at once, and no confirm handler is added.
            OnClose();
        }

        

    }

    public void OnClickConfirm()
    {
        HeroUpgradeStarPostData postData = new HeroUpgradeStarPostData();
        postData.playerId = gameManager.dataManager.player.playerId.ToString();
        postData.playerHeroId = playerHeroId.ToString();
        // The request reuses the star-upgrade post and return types. Its reply arrives in
        // decompositionFromWWW.
        StartCoroutine(HttpHelper.heroDecompose(this, postData, decompositionFromWWW));
    }

    private void decompositionFromWWW(HeroUpgradeStarReturnData returnData)
    {
        UpdatePlayer my_updatePlayer = new UpdatePlayer();
        // Player data is applied before showHeroList runs, so the redrawn list can see the result
        // of the decomposition.
        my_updatePlayer.UpdateData(returnData.data);
        gameManager.uiController.showHeroList();
        // Rewards pop up only when changeInfo exists and holds at least one reward.
        if (returnData.data.changeInfo != null && returnData.data.changeInfo.rewards != null && returnData.data.changeInfo.rewards.Count>0)
        {
            RewardsShowInBG.ShowAllRewardS(returnData.data.changeInfo, gameManager, null);
        }
    }
}
