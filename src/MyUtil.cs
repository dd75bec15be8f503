using System;
using UnityEngine;

/// <summary>
/// Shared helpers for placing prefab copies, finding children, formatting and the request dialogs.
/// </summary>
public static class MyUtil
{
    /// <summary>
    /// Puts obj under father at pos with scale one, on father's layer.
    /// </summary>
    public static void initOneObject(this GameObject obj, GameObject father, Vector3 pos)
    {
        obj.transform.parent = father.transform;
        obj.transform.localPosition = pos;
        obj.transform.localScale = Vector3.one;
        obj.layer = father.layer;
    }

    public static void initOneObject(this GameObject obj, GameObject father)
    {
        initOneObject(obj, father, Vector3.zero);
    }

    /// <summary>
    /// Depth-first search of transform's descendants for the first one named name, or null.
    /// </summary>
    public static Transform findChild(Transform transform, string name)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.name == name)
            {
                return child;
            }
            Transform found = findChild(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// How long ago a time in milliseconds since 1970 was, e.g. "3分钟前".
    /// </summary>
    public static string getBeforeTimeString(long time)
    {
        TimeSpan span = DateTimeOffset.UtcNow - DateTimeOffset.FromUnixTimeMilliseconds(time);
        if (span.TotalDays >= 1)
        {
            return (int)span.TotalDays + "天前";
        }
        if (span.TotalHours >= 1)
        {
            return (int)span.TotalHours + "小时前";
        }
        if (span.TotalMinutes >= 1)
        {
            return (int)span.TotalMinutes + "分钟前";
        }
        return "刚刚";
    }

    /// <summary>
    /// At most one decimal place: 1.2345 gives "1.2", 2.0 gives "2".
    /// </summary>
    public static string getFormatFloatString(float value)
    {
        return value.ToString("0.#");
    }

    private static GameObject showOnCamera(string prefab)
    {
        GameObject obj = UnityEngine.Object.Instantiate(Resources.Load(prefab)) as GameObject;
        initOneObject(obj, GameObject.FindGameObjectWithTag(ConstantController.MainCameraTag));
        return obj;
    }

    public static GameObject showHttpRequestMask()
    {
        return showOnCamera("Prefabs/httpRequestMask");
    }

    public static GameObject showHttpRequestWaitingDialog()
    {
        return showOnCamera("Prefabs/httpRequestWaitingDialog");
    }

    /// <summary>
    /// A null content or btnText keeps the prefab's own text.
    /// </summary>
    public static GameObject showRedoRequestDialog(System.Action onClose, string content, string btnText)
    {
        GameObject obj = showOnCamera("Prefabs/redoHttpRequestDialog");
        RedoHttpRequestDialog dialog = obj.GetComponent<RedoHttpRequestDialog>();
        dialog.onClose = new EventDelegate.Callback(onClose);
        if (content != null)
        {
            dialog.labelContent.text = content;
        }
        if (btnText != null)
        {
            dialog.labelBtn.text = btnText;
        }
        return obj;
    }

    public static GameObject showTip(string tip, GameManagerController gameManager)
    {
        GameObject prompt = gameManager.uiController.showPopup("Prefabs/page/prompt");
        prompt.GetComponent<PromptShow>().ShowAll(tip, true);
        return prompt;
    }
}
