/*
 * Locks menu buttons behind player requirements from the TextData/uimenu config, which is loaded
 * once into a static table keyed by GameObject name. When the system manager enables this control
 * and this object's entry is open, Start swaps each listed button's onClick list for one delegate.
 * That delegate runs checkAtt and only then executes the original list. Start also records a
 * callback that puts the original list back, and OnDestroy runs those callbacks, so the buttons
 * work without the check once this component is gone.
 */
using System;
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using Com.Belveza.Sgyy.JsonEntity;
using System.Reflection;

/// <summary>
/// 功能开启控制类
/// </summary>
public class FunctionController : ManagerFinder
{
    private Dictionary<GameObject, EventDelegate.Callback> objectResumeEvents;

    public FunctionRoot root;

    /// <summary>
    /// Static, so the first Awake that gets config text fills it for every instance. With empty
    /// text it stays null, getFunctionRoot returns null for all names, and later Awake calls try
    /// again.
    /// </summary>
    private static Dictionary<string, FunctionRoot> functionRoots = null;

    public FunctionRoot getFunctionRoot(string name)
    {
        if (functionRoots != null && functionRoots.ContainsKey(name))
        {
            return functionRoots[name];
        }
        return null;
    }

    void Awake()
    {
        if (functionRoots == null)
        {
            string configContent = ResourceLoader.textLoad("TextData/uimenu");
            if (!string.IsNullOrEmpty(configContent))
            {
                functionRoots = JsonMapper.ToObject<Dictionary<string, FunctionRoot>>(configContent);
            }
        }
    }


    void Start()
    {
        if (!SystemManagerController.instance.openFunContorl)
        {
            return;
        }
        root = getFunctionRoot(gameObject.name);
        if (root != null)
        {
            objectResumeEvents = new Dictionary<GameObject, EventDelegate.Callback>();
            if (root.open && root.menus != null && root.menus.Length > 0)
            {
                foreach (Function fun in root.menus)
                {
                    Transform tt = MyUtil.findChild(transform, fun.menu);
                    if (tt != null)
                    {
                        UIButton btn = tt.GetComponent<UIButton>();
                        fun.btn = btn;
                        if (btn != null)
                        {
                            List<EventDelegate> btnclick = btn.onClick;
                            List<EventDelegate> btnclick_temp = new List<EventDelegate>();
                            btnclick_temp.Add(new EventDelegate(() =>
                            {
                                if (checkAtt(btn.gameObject))
                                {
                                    if (btnclick != null)
                                        EventDelegate.Execute(btnclick);
                                }
                                return;
                            }));
                            btn.onClick = btnclick_temp;
                            // Add throws if two menus resolve to the same button object.
                            objectResumeEvents.Add(btn.gameObject, () => 
                            {
                                btn.onClick = btnclick;
                                return;
                            });
                        }
                    }
                }
            }
        }
    }

    void OnDestroy()
    {
        if (objectResumeEvents != null)
        {
            foreach (EventDelegate.Callback method in objectResumeEvents.Values)
            {
                method.Invoke();
            }
        }
    }

    bool checkAtt(GameObject go)
    {
        Function func = null;
        // Matches the pressed object's name against menu. No match lets the click through, and an
        // entry without att always shows msg and blocks.
        foreach (Function fun in root.menus)
        {
            if (fun.menu.Equals(go.name))
            {
                func = fun;
                break;
            }
        }
        if (func == null)
        {
            return true;
        }
        if (func.att == null)
        {
            CommonDialog.showTipDialog(func.msg);
            return false;
        }
        Player player = dataManager.player;
        Type type = player.GetType();
        // att.name must name a public Player property holding an int: GetProperty returns null for
        // an unknown name, and the cast fails on any other boxed type. A null value counts as 0;
        // for example a value of 8 against att.value 10 blocks the click.
        PropertyInfo property = type.GetProperty(func.att.name);
        object obj = property.GetValue(player, null);
        int attValue = obj == null ? 0 : ((int)(property.GetValue(player, null)));

        if (attValue < func.att.value)
        {
            CommonDialog.showTipDialog(func.msg);
            return false;
        }
        return true;
    }

    public class Att
    {
        public string name;
        public int value;
    }

    /// <summary>
    /// menu is the child name searched for and matched on click, msg is the tip text, btn is filled
    /// in Start, and openInfo is not read here.
    /// </summary>
    public class Function
    {
        public string menu;
        public string msg;
        public Att att;
        public UIButton btn;
        public string openInfo;
    }

    public class FunctionRoot
    {
        public bool open;
        public Function[] menus;
    }
}
