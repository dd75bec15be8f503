/*
 * Builds an outgoing server message from a command name and a key/value map, and serializes the
 * map to JSON with LitJson.
 */
using System;
using System.Collections.Generic;
using Com.Belveza.Sgyy.JsonEntity;
using Nortadex.Www.System;
/*给服务器端发送的消息的类型*/
public class Message
{

    private string m_command;
    private Dictionary<string, object> datalist = new Dictionary<string, object>();

    public Message(string command)
    {
        m_command = command;
    }
    public object getData(String key)
    {
        if (datalist.ContainsKey(key))
        {
            return datalist[key];
        }
       else
        {
            return null;
        }
    }

    /// <summary>
    /// Only the first value for a key is kept, so a later putData with the same key is ignored and
    /// does not overwrite it.
    /// </summary>
    public void putData(string key, object data)
    {
        if (!datalist.ContainsKey(key))
        {
            datalist.Add(key, data);
        }

    }

    /// <summary>
    /// Serializes only the data map. The command is not part of the returned JSON and is read
    /// separately through the command property.
    /// </summary>
    public String message2String()
    {
        return LitJson.JsonMapper.ToJson(datalist);
    }

    public String command
    {
        get { return m_command; }
    }
    public class Data
    {
        public string key;
        public object data;
    }

    public class PlayerUpdateData : ReturnBaseData
    {
        public BaseData data { get; set; }
        public PlayerUpdateData()
        {
        }
    }
}
