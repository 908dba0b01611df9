/*
 * Career level-select screen. On start it clears the free-mode flag and the chosen career level.
 * It also shows and then reloads an ad one time in four, because Random.Range(0, 4) gives 0 to 3.
 * A level button's Bas stores the button's zero-based level index and loads scene 4.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class Level_Career : MonoBehaviour
{
    public GameObject loading;
    public string levelName;
    int rnd;
    public static int selectedLeveL_career = -1;
    void Start()
    {
        Menu.free = false;

        selectedLeveL_career = -1;//Kariyer sceneinde secilen level, henuz bir level secilmemis oldugu icin -1

        rnd = Random.Range(0, 4);
        if (rnd == 2)
        {
            StartApp.StartAppWrapper.showAd();
            StartApp.StartAppWrapper.loadAd();
        }
    }

    public void Bas()
    {
        levelName = gameObject.name;
        int level;
        // Button names are read as one-based numbers, so "3" becomes index 2. A name that is not a
        // number leaves the selection at -1, but the scene still loads.
        if(int.TryParse(levelName,out level))
        {
            selectedLeveL_career = level - 1;//Secilen Level'in numarasi
        }

        loading.SetActive(true);
        SceneManager.LoadScene(4);
    }

    void Update()
    {
        // Escape leaves the level list and returns to scene 0.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene(0);
        }
    }
}
