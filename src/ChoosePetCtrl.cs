/*
 * Pet1 to Pet3 toggle among three pets, with -1 meaning none, and SetPet shows only the selected
 * one. OnPlay starts free without a pet, or charges coins[nowPet] and stores the pet in Main. If
 * coins fall short, it opens a dialog that offers the shop.
 */
using UnityEngine;

public class ChoosePetCtrl : MonoBehaviour 
{
	public Transform[] pets;
	public int[] coins;
	public int nowPet;

	private void Start()
	{

	}

	private void SetPet()
	{         
		// pets needs at least three entries, and every pet is hidden before the selected one is
		// shown.
		pets[0].localScale = Vector3.zero;
		pets[1].localScale = Vector3.zero;
		pets[2].localScale = Vector3.zero;
		if(nowPet >= 0)
			pets[nowPet].localScale = Vector3.one;
	}

	private void OnPlay()
	{
		if(nowPet == -1)
		{			
			Main.Sington().pet = -1;
			Garage.single.PlayGame();
			return;
		}

		if(Main.Sington().coins >= coins[nowPet])
		{
			Main.Sington().ChangeCoin(-coins[nowPet]);
			Main.Sington().pet = nowPet;
			Garage.single.PlayGame();
		}
		else
		{
			// "Onshop" names the handler on this gameObject that the dialog's confirm calls.
			Dialog.AddCenterInfo(gameObject, "Not enough coins.\nDo you want to buy some?", "Onshop", 0.22f, false, string.Empty);
		}
	}

	private void Onshop()
	{
		OnBack();
		Garage.single.ShowCoins();
	}

	private void OnBack()
	{
		UITweenCtrl.SingTon().Hide("Pet");
	}

	private void Pet1()
	{
		// Choosing the pet that is already selected deselects it.
		if(nowPet == 0)
			nowPet = -1;
		else
			nowPet = 0;
		SetPet();
	}

	private void Pet2()
	{
		if(nowPet == 1)
			nowPet = -1;
		else
			nowPet = 1;
		SetPet();
	}

	private void Pet3()
	{
		if(nowPet == 2)
			nowPet = -1;
		else
			nowPet = 2;
		SetPet();
	}
}
