using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelStar : MonoBehaviour
{
    public Image theImage;         // Image component of this star object

    private string levelName;      // Stores the name of the Button i.e. "1" or "2" or "3" and "4"
    
    public string lvl;          // we are concatenating the string "p_" with the level index

    public Sprite[] starTex;                    // array of sprites  (stars images)

    private int i;                 

    void Start()
    {
        theImage = GetComponent<Image>();     // Store Image component of that GO

        levelName = transform.parent.name;    // Get Level Button's name

        i = int.Parse(levelName) - 1;

        lvl = "p_" + i; 

        int str_i = PlayerPrefs.GetInt(lvl, 0);        // get a value of that attribute/variable

        theImage.sprite = starTex[str_i];  // Give respective star sprite to that star Object
    }
	
	
}
