/*
 * Forwards clicks on the six equipment cells to the HeroAttribute on heroInfo, passing slot
 * numbers 1 to 6 in the order weapon, armor, helmet, ornament, book, horse.
 */
using UnityEngine;

public class DisplayEquipment : ManagerFinder {
	public bool isEquip;
	public GameObject heroInfo;

	public void OnWeaponCellClick()
	{
		Debug.Log(heroInfo);
		// These slot numbers follow the order in which HeroAttribute.GetBodyEquip lists worn
		// equipment.
		heroInfo.GetComponent<HeroAttribute> ().ShowEquipChange (1);
	}

	public void OnArmorCellClick()
	{
		heroInfo.GetComponent<HeroAttribute> ().ShowEquipChange (2);
	}

	public void OnHelmetCellClick()
	{
		heroInfo.GetComponent<HeroAttribute> ().ShowEquipChange (3);
	}

	public void OnOrnamentsCellClick()
	{
		heroInfo.GetComponent<HeroAttribute> ().ShowEquipChange (4);
	}

	public void OnBookCellClick()
	{
		heroInfo.GetComponent<HeroAttribute> ().ShowEquipChange (5);
	}

	public void OnhorseCellClick()
	{
		heroInfo.GetComponent<HeroAttribute> ().ShowEquipChange (6);
	}
}
