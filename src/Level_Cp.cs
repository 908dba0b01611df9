using UnityEngine.SceneManagement;
using UnityEngine;

public class Level_Cp : MonoBehaviour
{
    public GameObject loading;
    public string levelName;

    public static int selectedLeveL_cp = -1;// CP sceneinde secilen level, henuz bir level secilmemis oldugu icin -1

    int rnd;
    void Start()
    {
        Menu.free = false;

        selectedLeveL_cp= -1;//CP sceneinde secilen level, henuz bir level secilmemis oldugu icin -1

        rnd = Random.Range(0, 4);
        if (rnd == 2)
        {
            StartApp.StartAppWrapper.showAd();
            StartApp.StartAppWrapper.loadAd();
        }
	}
	public void Bas()
    {
        levelName = gameObject.name;//levelName degeri. Level isimleri direk sayi karsiliklari. Mesela 1. level ismi "1"
        int level;
        if (int.TryParse(levelName, out level))
        {
            selectedLeveL_cp = level - 1;//Secilen Level'in numarasi
        }
        loading.SetActive(true);
        SceneManager.LoadScene(4);
        
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene(0);
        }
    }
}
