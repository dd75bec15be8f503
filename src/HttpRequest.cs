/// <summary>
/// Pairs a command with a callback that takes a T, plus one payload. The first constructor sets
/// postObject and the second sets postMsg, which defaults to null; the payload not set stays null.
/// </summary>
public class HttpRequest<T>  {

    public HttpRequest(HttpResponse response, string command,Nortadex.Www.System.PostBaseData obj)
    {
        this.response =response;
        this.command = command;
        this.postObject = obj;
    }

    public HttpRequest(HttpResponse response, string command, string postMsg = null)
    {
        this.response = response;
        this.command = command;
        this.postMsg = postMsg;
    }
    public HttpResponse response=null ;

    public string command;

    public Nortadex.Www.System.PostBaseData postObject;
    public string postMsg;
    public delegate void HttpResponse(T data);

}
