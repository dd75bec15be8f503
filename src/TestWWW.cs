/*
 * A MonoBehaviour that builds a StartGame post object on Start. Its coroutine serializes a
 * FinishTask payload to JSON, DES-encodes it into a URL and fetches it with Unity's WWW, then logs
 * the reply or an error.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class TestWWW : MonoBehaviour {

    void Start()
    {
        test();
    }

    void Update()
    {
    }

    /// <summary>
    /// Logs only errCode from the returned data.
    /// </summary>
    void response(Nortadex.Www.StartGame.ReturnData data)
    {
        Debug.Log(data.errCode);
    }

    void test()
    {
        Nortadex.Www.StartGame.PostData a = new Nortadex.Www.StartGame.PostData();
        a.passportId = "100";
    }

    IEnumerator GetAuthStatus(bool b)
    {
        Nortadex.Www.FinishTask.PostData d = new Nortadex.Www.FinishTask.PostData();
        d.playerId = 10034;
        d.finishTask = new Nortadex.Www.FinishTask.Task();
        d.finishTask.tag = "101";
        d.finishTask.order = 1;
        List<string> newTasks = new List<string>();
        newTasks.Add("102");
        newTasks.Add("103");
        d.newTasks = null;
        Debug.Log("eyJwbGF5ZXJJZCI6MTAwMDF9");
        // Encodes a sample string and decodes it with the same key, logging both so the round trip
        // can be compared.
        string desStr = Nortadex.Util.DES.Encode("test", "YOUR_KEY");
        Debug.Log(desStr);
        Debug.Log(Nortadex.Util.DES.Decode(desStr, "YOUR_KEY"));
        // The session id goes into the path and the DES-encoded JSON of d into the str query
        // parameter.
        string url = string.Format("http://game-server.example:26782/sanguo/GameController/testLoginAfter;jsessionid={0}?str={1}", "YOUR_SESSION_ID", Nortadex.Util.DES.Encode(JsonMapper.ToJson(d), "YOUR_KEY"));
        Debug.Log(url);
        WWW www = new WWW(url);
        // Waits for the request to finish; a non-empty error ends the coroutine before the text is
        // read.
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("error");
            yield break;
        }
        Debug.Log(www.text);
    }
}
