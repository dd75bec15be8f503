// Stand-in for the channel SDK's SFJSONObject: a JSON object read from a reply string (read with LitJson here).
// get gives a nested object as an SFJSONObject, any other value as its text, and null for a missing key.
using LitJson;

public class SFJSONObject
{
	JsonData data;

	public SFJSONObject (string json) : this (JsonMapper.ToObject (json))
	{
	}

	SFJSONObject (JsonData data)
	{
		this.data = data;
	}

	public object get (string key)
	{
		JsonData value = data.ContainsKey (key) ? data [key] : null;
		if (value == null)
			return null;
		return value.IsObject ? new SFJSONObject (value) : (object)value.ToString ();
	}
}
