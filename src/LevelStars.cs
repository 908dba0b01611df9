using UnityEngine;
using UnityEngine.UI;


public class LevelStars : MonoBehaviour {


	// how it works
	// each level button will have this script attatched with them
	// when we change the string key, the stars changes for sure.
	// the key is the level button's number less one, as GameManager stores the stars

	public Image theImage;
	public string lvl;
	public string levelName;

	public Sprite[] starTex;
	private int i;
	private int str_i;



	// Use this for initialization
    //karar => Objelerin isimlerini sayı olarak algılamak, Mesela ilk level butonu case 1 olarak algılanması
	void Start () {

		levelName = transform.parent.name;


		if (!int.TryParse (levelName, out i)) {
			 print ("parsing failed");
		}


		lvl = "p_" + (i - 1);

		str_i = PlayerPrefs.GetInt(lvl,0);

		theImage.sprite = starTex[str_i];
	
	}
	


}
