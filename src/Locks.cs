using UnityEngine;
using UnityEngine.UI;

public class Locks : MonoBehaviour
{
    public string str;                    // the string key prefix
    
    private string levelName;             // Name of the Level button on which this script is attatched with
    
    private string lvl;                  // the level_number will be concatenated with str key

    private int i;

    public Button go;

    void Start()
    {
        levelName = transform.parent.name;    // Store the name of the level button

        i = int.Parse(levelName) - 2;       // we are reducing 2, because, solved level checking wont be checked till third level

        lvl = str + i;                        // Make a key

        if (PlayerPrefs.GetInt(lvl, 0) != 0)  // Check if the previous level is solved
        {
            Destroy(gameObject);              // if it is then destroy
        }
        else
        {
            go = transform.parent.gameObject.GetComponent<Button>();                      
            go.interactable = false;           // if not then make that button uninteractable
        }
    }

	
	
	
}
