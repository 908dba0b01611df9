using UnityEngine.SceneManagement;
using UnityEngine;

public class Level_Park : MonoBehaviour
{
    public GameObject loading;
    public string levelName;

    public static int selectedLeveL_park = -1;//PARK sceneinde secilen level, henuz bir level secilmemis oldugu icin -1

    void Start()
    {
        Menu.free = false;

        selectedLeveL_park = -1;//Park sceneinde secilen level, henuz bir level secilmemis oldugu icin -1
    }

	public void Bas()
    {
        levelName = gameObject.name;//levelName degeri. Parktaki level isimleri direk sayi karsiliklari. Mesela 1. level ismi "1"
        int level;
        if (int.TryParse(levelName, out level))
        {
            selectedLeveL_park = level -1;//Secilen Level'in numarasi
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
