/*
 * Stores an item code and type on a clickable tile and, when clicked, opens the item detail popup
 * with them.
 */
using Com.Belveza.Sgyy.Init;
using UnityEngine;

public class ItemShowDetails : ManagerFinder
{
    public string code;
    public string type;

    public void ShowAll(string code, string type) {

        this.code = code;
        this.type = type;

    }


    public void OnClick_ShowInfo()
    {
      // An empty type opens nothing.
      if(!string.IsNullOrEmpty(type))
        {
            GameObject obj = gameManager.uiController.showPopup("Prefabs/page/itemDetails");
            obj.GetComponent<ItemDetails>().ShowAll(code, type);
          
        }
    }
   
}
