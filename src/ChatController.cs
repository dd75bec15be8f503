/*
 * Chat version of the arena controller. It hands the ChatModel to the base Controller, keeps it
 * for getArenaModel, and casts the page given to setPage to ChatPage.
 */
using mmvc.controller;
using mmvc.view;
using mmvc.model;
using mmvc.model.eventdelegate;
using Com.Belveza.Sgyy.JsonEntity;

public class ChatController : Controller {
    public const string Event_ArenaRank_Update = "Event_Chat_Add";

    private ChatPage chatPage;

    private ChatModel chatModel;

    public ChatController(ChatModel chatModel)
        : base(chatModel)
    {
        this.chatModel = chatModel;
    }

    public override void setPage(Page page)
    {
        base.setPage(page);
    chatPage=page as ChatPage;
}

public ChatModel getArenaModel () {
    return chatModel;
}

}
