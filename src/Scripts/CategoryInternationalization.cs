/*
 * Fills the category button labels and the win and lose captions once at start. They are in Polish
 * when the stored language is PL, and in English for any other value, including none.
 */
using UnityEngine;
using UnityEngine.UI;

public class CategoryInternationalization : MonoBehaviour {

	public Text categoryAnimal;
	public Text categoryBody;
	public Text categoryClothing;
	public Text categoryEnglishCommons;
	public Text categoryFood;
	public Text categoryFurniture;
	public Text categoryIT;
	public Text categoryMusic;
	public Text categoryVehicle;
	public Text categoryWeather;
	public Text youWonText;
	public Text youLostText;

	// Use this for initialization
	void Start () {

		if(PlayerPrefs.GetString("language").Equals("PL"))
		{
			// If these Text objects are the ones passed to GameManager.ChangeCategory, each label
			// must match a category name in the loaded word file, since that text becomes the
			// dictionary key.
			categoryAnimal.text = "ZWIERZĘTA";
			categoryBody.text = "ORGANIZM";
			categoryClothing.text = "UBRANIA";
			categoryEnglishCommons.text = "RÓŻNE";
			categoryFood.text = "JEDZENIE";
			categoryFurniture.text = "MEBLE";
			categoryIT.text = "INFORMATYKA";
			categoryMusic.text = "MUZYKA";
			categoryVehicle.text = "POJAZDY";
			categoryWeather.text = "POGODA";
			youWonText.text = "WYGRAŁEŚ";
			youLostText.text = "PRÓBUJ DALEJ";
		}else
		{
			categoryAnimal.text = "ANIMAL";
			categoryBody.text = "BODY";
			categoryClothing.text = "CLOTHING";
			categoryEnglishCommons.text = "English Commons";
			categoryFood.text = "FOOD";
			categoryFurniture.text = "FURNITURE";
			categoryIT.text = "IT";
			categoryMusic.text = "MUSIC";
			categoryVehicle.text = "VEHICLE"; 
			categoryWeather.text = "WEATHER";
			youWonText.text = "YOU WIN";
			youLostText.text = "YOU LOST";

		}
	}
}
