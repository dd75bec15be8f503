/*
 * Chat model with a World or SerGroup chat type and a message list that starts empty.
 */
using System.Collections.Generic;

using mmvc.model;
using Com.Belveza.Sgyy.JsonEntity;

public class ChatModel : Model {

    public enum ChatType
    {
        World,
        SerGroup
    }

    private List<Msg> chatMsgList = new List<Msg>();

    public ChatModel(PlayerPvp data)
    {

    }

}
