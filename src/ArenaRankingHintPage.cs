/*
 * Fills the arena ranking hint popup according to a record type string: "preRank", "leftRank",
 * "upRank" or "record", and any other value changes no label. The three rank variants keep
 * modifyLabel visible and hide recordLabel. "record" instead hides every rank label and shows only
 * the received-record count.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Init;
using Nortadex.Www.System;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Http;

public class ArenaRankingHintPage : HintBase {

    public UILabel currPlayerRank;
    public UILabel historyPlayerRance;
    public UILabel playerReceivedRecord;

    public UILabel modifyLabel;
    public UILabel recordLabel;
    public UILabel commLabel;
    public UILabel ruleLabel;
    public UILabel upLoadLabel;

    public void ShowAll(string recordType)
    {
         
        // The branches are separate ifs, but each compares against a different literal, so at most
        // one of them runs per call.
        if (recordType == "preRank")
        {
            currPlayerRank.gameObject.SetActive(true);
            modifyLabel.gameObject.SetActive(true);
            recordLabel.gameObject.SetActive(false);
            UpdatePlayer uPlayer = new UpdatePlayer();
            uPlayer.UpdateData(gameManager.upLoadJson);
            currPlayerRank.text = gameManager.upLoadJson.rank + "";
            // Both ranks must be equal and non-zero, so a player with topRank 0 and nowRank 0 gets
            // empty text, while topRank 3 with nowRank 3 gets the message.
            if (dataManager.player.topRank == dataManager.player.nowRank && (dataManager.player.topRank != 0))
            {
                modifyLabel.text = "本周封神，美女随便调戏！";
                upLoadLabel.text = "";
                recordLabel.text = "";
                
            }
            else
            {
                modifyLabel.text = "";
                upLoadLabel.text = "";
                recordLabel.text = "";
            }
        }
       

        if(recordType == "leftRank")
        {
            modifyLabel.gameObject.SetActive(true);
            modifyLabel.text = "";
            currPlayerRank.text = "";
            recordLabel.gameObject.SetActive(false);

            commLabel.text = "";
            ruleLabel.text = "";
            upLoadLabel.text = "";
        }

        if(recordType == "upRank")
        {
            modifyLabel.gameObject.SetActive(true);
            currPlayerRank.text = "";
            // "upRank" applies the upload data the same way as "preRank", but it shows a fixed
            // message instead of the rank number.
            UpdatePlayer uPlayer = new UpdatePlayer();
            uPlayer.UpdateData(gameManager.upLoadJson);
            modifyLabel.text = "恭喜竞技排名进步";
            commLabel.text = "";
            ruleLabel.text = "";
            upLoadLabel.text = "";
            recordLabel.gameObject.SetActive(false);
        }

        if (recordType == "record")
        {
            currPlayerRank.gameObject.SetActive(false);
            modifyLabel.gameObject.SetActive(false);
            commLabel.gameObject.SetActive(false);
            ruleLabel.gameObject.SetActive(false);
            upLoadLabel.gameObject.SetActive(false);
            recordLabel.gameObject.SetActive(true);
            // With receivedRecord 5, the label text ends in X5.
            recordLabel.text = "您收到的记录" + "X" + dataManager.player.receivedRecord;
        }
    }
}
