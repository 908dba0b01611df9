/*
 * Main menu and garage for a single car. It slides panels in and out with iTween, starts game
 * modes by loading scenes, and lets the player choose rims, body and glass color, spoiler,
 * suspension, plate text, sound level and control scheme. Each choice is written to PlayerPrefs
 * under keys such as "jant", "renk", "renkCam", "spoyler", "sus_on", "sus_arka", "sound",
 * "control" and "plaka". Start reads these keys back to rebuild the car's look and the settings
 * widgets. Start also resets the three level-select statics to -1. The static free flag is raised
 * by Free and cleared by each level-select screen's Start.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
    /// <summary>
    /// Static so it survives scene loads. Free sets it before loading scene 4, the same scene the
    /// level buttons load.
    /// </summary>
    public static bool free = false;

    /// <summary>
    /// Opened in the browser by Facebook, More and youtube through Application.OpenURL.
    /// </summary>
    string face = "https://social.example/studio-page/";
    string more = "https://store.example/developer/studio";
    string tube = "https://video.example/channel/studio-channel";

    public GameObject ana_menu;
    public GameObject modes;
    public GameObject garage;
    public GameObject settings;
    public GameObject loading;

    public RectTransform[] konum;
    /// <summary>
    /// Indexed by the saved "control" value, so there must be an entry for each value from 0 to 3.
    /// Start moves kutu_ to the entry's local position.
    /// </summary>
    public RectTransform[] kutu;
   
    public GameObject kutu_;

    public GameObject[] j_0;
    public GameObject[] j_1;
    public GameObject[] j_2;
    public GameObject[] j_3;
    public GameObject[] j_4;
    public GameObject[] spoyler;

    public Material mat;
    public Material mat2;
    public Material mat3;

    /// <summary>
    /// Saved indexes read in Start. They pick which rim set, body color, glass color and spoiler to
    /// restore.
    /// </summary>
    int jant_str;
    int spoyler_str;
    int renk_str;
    int camRenk_str;

    public GameObject Jant_btn;
    public GameObject Renk_btn;
    public GameObject Spoyler_btn;
    public GameObject Cam_btn;
    public GameObject Suspansiyon_btn;
    public GameObject Plaka_btn;

    public Slider slid_left, slid_right, sound;

    public InputField plakaField;

    public TextMesh plakaText;

    /// <summary>
    /// Slider_Left writes indexes 0 and 1 and Slider_Right writes 2 and 3, so four colliders are
    /// expected.
    /// </summary>
    public WheelCollider[] wheelCol;

    void Start()
    {
        renk_str = PlayerPrefs.GetInt("renk", 0);
        // No default is given here, but GetInt still returns 0 when the key is missing, just like
        // the calls with an explicit 0.
        camRenk_str = PlayerPrefs.GetInt("renkCam");
        jant_str = PlayerPrefs.GetInt("jant", 0);
        spoyler_str = PlayerPrefs.GetInt("spoyler", 0);

        // On first run, front and rear suspension both start at 0.15 and sound at 0.5. Start only
        // sets the slider values; the collider distances are written by Slider_Left and
        // Slider_Right.
        slid_left.value = PlayerPrefs.GetFloat("sus_on",0.15f);
        slid_right.value = PlayerPrefs.GetFloat("sus_arka", 0.15f);
        sound.value = PlayerPrefs.GetFloat("sound", 0.5f);

        // Moves the selection box kutu_ over the saved control's entry in one second, using that
        // entry's local x and y with z set to 0.
        iTween.MoveTo(kutu_, iTween.Hash("islocal", true,
                                         "position", new Vector3(kutu[PlayerPrefs.GetInt("control", 0)].localPosition.x, kutu[PlayerPrefs.GetInt("control", 0)].localPosition.y, 0),
                                         "time", 1f));

        // All rims are hidden first, because SetJant only turns objects on.
        ResetJant();

        Debug.Log(sound.value);

        // A saved value outside 0 to 4 falls back to set 0. Because SetJant writes its index back
        // to "jant", a bad stored value is replaced by 0 here.
        switch (jant_str)
        {
            case 0:
                SetJant(j_0, 0);
                break;
            case 1:
                SetJant(j_1, 1);
                break;
            case 2:
                SetJant(j_2, 2);
                break;
            case 3:
                SetJant(j_3, 3);
                break;
            case 4:
                SetJant(j_4, 4);
                break;
            default:
                SetJant(j_0, 0);
                break;
        }

        // Each body color goes on both mat and mat2, and the case numbers match R_0 to R_6. An
        // unknown value falls back to white and rewrites "renk" as 0.
        switch (renk_str)
        {
            case 0:
                SetColor(0, mat, 255, 255, 255, 255);
                SetColor(0, mat2, 255, 255, 255, 255);
                break;
            case 1:
                SetColor(1, mat, 50, 50, 50, 255);
                SetColor(1, mat2, 50, 50, 50, 255);
                break;
            case 2:
                SetColor(2, mat, 255, 0, 0, 255);
                SetColor(2, mat2, 255, 0, 0, 255);
                break;
            case 3:
                SetColor(3, mat, 0, 200, 0, 255);
                SetColor(3, mat2, 0, 200, 0, 255);
                break;
            case 4:
                SetColor(4, mat, 0, 120, 200, 255);
                SetColor(4, mat2, 0, 120, 200, 255);
                break;
            case 5:
                SetColor(5, mat, 255, 240, 0, 255);
                SetColor(5, mat2, 255, 240, 0, 255);
                break;
            case 6:
                SetColor(6, mat, 0, 160, 140, 255);
                SetColor(6, mat2, 0, 160, 140, 255);
                break;
            default:
                SetColor(0, mat, 255, 255, 255, 255);
                SetColor(0, mat2, 255, 255, 255, 255);
                break;
        }
        // Glass colors go on mat3, each with its own alpha. For example, case 2 is 0,0,0 at alpha
        // 150. An unknown value falls back to case 0 and rewrites "renkCam".
        switch (camRenk_str)
        {
            case 0:
                SetCamColor(0, mat3, 255, 255, 255, 50);
                break;
            case 1:
                SetCamColor(1, mat3, 100, 100, 100, 80);
                break;
            case 2:
                SetCamColor(2, mat3, 0, 0, 0, 150);
                break;
            case 3:
                SetCamColor(3, mat3, 255, 255, 130, 50);
                break;
            case 4:
                SetCamColor(4, mat3, 255, 100, 100, 60);
                break;
            case 5:
                SetCamColor(5, mat3, 90, 75, 255, 60);
                break;
            case 6:
                SetCamColor(6, mat3, 0, 160, 140, 100);
                break;
            default:
                SetCamColor(0, mat3, 255, 255, 255, 50);
                break;
        }
        // Unlike the rim and color switches, there is no fallback here: spoyler_str is used
        // directly as an index, so it must lie within spoyler.
        for (int i = 0; i < spoyler.Length; i++)
        {
            spoyler[i].SetActive(false);
        }
        spoyler[spoyler_str].SetActive(true);

        // Clears any level chosen in an earlier visit so that no selection carries over after
        // coming back to the menu.
        Level_Cp.selectedLeveL_cp = -1;
        Level_Park.selectedLeveL_park = -1;
        Level_Career.selectedLeveL_career = -1;
    }

    //////ANA MENÜ//////

    public void Play()
    {
        // Forward navigation slides the current panel out to the left and brings the target panel
        // to the center.
        Move(ana_menu, modes);
    }

    public void Garage()
    {
        Move(ana_menu, garage);
    }

    public void Facebook()
    {
        Application.OpenURL(face);
    }

    public void youtube()
    {
        Application.OpenURL(tube);
    }

    public void Settings()
    {
        Move(ana_menu, settings);
    }

    public void Settings_back()
    {
        // Brings ana_menu back to the center and sends settings off to the right.
        MoveBack(ana_menu, settings);
    }

    public void Quit()
    {
        Application.Quit();
    }

    //////ANA MENÜ//////

    public void More()
    {
        Application.OpenURL(more);
    }

    public void SteeringLeft()
    {
        // Only the pref is written here. Start reads it as an index into kutu, and
        // MainMenuUIController maps it to a highlighted image.
        PlayerPrefs.SetInt("control", 0);
    }

    public void SteeringRight()
    {
        PlayerPrefs.SetInt("control", 1);
    }

    public void Ok()
    {
        PlayerPrefs.SetInt("control", 2);
    }

    public void Tilt()
    {
        PlayerPrefs.SetInt("control", 3);
    }

    public void Slider_sound()
    {
        // Saves the slider's current value as the sound level.
        PlayerPrefs.SetFloat("sound", sound.value);
    }

    public void PlakaField()
    {
        // The typed plate is stored, then read back for the 3D text. The "PLATE 01" default only
        // applies when the key is missing, which cannot be the case right after SetString.
        PlayerPrefs.SetString("plaka", plakaField.text);
        plakaText.text = PlayerPrefs.GetString("plaka","PLATE 01");
    }

    public void Modes_back()
    {
        MoveBack(ana_menu, modes);
    }

    public void Garage_back()
    {
        MoveBack(ana_menu, garage);
    }

    public void Free()
    {
        loading.SetActive(true);
        // Free play uses scene 4, the same scene the level buttons load; the free flag tells the
        // two apart.
        free = true;
        SceneManager.LoadScene(4);
    }

    public void Career()
    {
        loading.SetActive(true);
        // The loading object is shown before each mode's scene is opened: 3 for career, 2 for
        // parking and 1 for checkpoint.
        SceneManager.LoadScene(3);
    }

    public void Parking()
    {
        loading.SetActive(true);
        SceneManager.LoadScene(2);
    }

    public void Checkpoint()
    {
        loading.SetActive(true);
        SceneManager.LoadScene(1);
    }

    ////////GARAGE SET///////////////

    public void Renk()
    {
        // Garage sub-panels use the same slide as the main menu, with garage as the panel that
        // moves out.
        Move(garage, Renk_btn);
    }

    public void Renk_back()
    {
        MoveBack(garage, Renk_btn);
    }

    public void Jant()
    {
        Move(garage, Jant_btn);
    }

    public void Jant_back()
    {
        MoveBack(garage, Jant_btn);
    }

    public void Spoyler()
    {
        Move(garage, Spoyler_btn);
    }

    public void Spoyler_back()
    {
        MoveBack(garage, Spoyler_btn);
    }

    public void Cam()
    {
        Move(garage, Cam_btn);
    }

    public void Cam_back()
    {
        MoveBack(garage, Cam_btn);
    }

    public void Suspansiyon()
    {
        Move(garage, Suspansiyon_btn);
    }

    public void Suspansiyon_back()
    {
        MoveBack(garage, Suspansiyon_btn);
    }

    public void Plaka()
    {
        Move(garage, Plaka_btn);
    }

    public void Plaka_back()
    {
        MoveBack(garage, Plaka_btn);
    }

    //////RENKLER///////

    public void R_0()
    {
       // Each R_n matches case n of Start's body-color switch. The values must be kept the same in
       // both places so that a restart restores the same color.
       SetColor(0, mat, 255, 255, 255, 255);
       SetColor(0, mat2, 255, 255, 255, 255);
    }

    public void R_1()
    {
        SetColor(1, mat, 50, 50, 50, 255);
        SetColor(1, mat2, 50, 50, 50, 255);
    }

    public void R_2()
    {
        SetColor(2, mat, 255, 0, 0, 255);
        SetColor(2, mat2, 255, 0, 0, 255);
    }

    public void R_3()
    {
        SetColor(3, mat, 0, 200, 0, 255);
        SetColor(3, mat2, 0, 200, 0, 255);
    }

    public void R_4()
    {
        SetColor(4, mat, 0, 120, 200, 255);
        SetColor(4, mat2, 0, 120, 200, 255);
    }

    public void R_5()
    {
        SetColor(5, mat, 255, 240, 0, 255);
        SetColor(5, mat2, 255, 240, 0, 255);
    }
    public void R_6()
    {
        SetColor(6, mat, 0,160, 140, 255);
        SetColor(6, mat2, 0, 160, 140, 255);
    }

    ////////JANTLAR////////////

    public void J_0()
    {
        // Switching rims hides all five sets, then turns on one set and saves its index.
        ResetJant();

        SetJant(j_0,0);
    }

    public void J_1()
    {
        ResetJant();

        SetJant(j_1, 1);
    }

    public void J_2()
    {
        ResetJant();

        SetJant(j_2, 2);
    }

    public void J_3()
    {
        ResetJant();

        SetJant(j_3, 3);
    }

    public void J_4()
    {
        ResetJant();

        SetJant(j_4, 4);
    }

    /////////SPOYLERLER//////

    public void S_0()
    {
        // Each S_n hides every spoiler, shows entry n and saves n, so spoyler must have at least
        // n+1 entries.
        ResetArray(spoyler);

        spoyler[0].SetActive(true);

        PlayerPrefs.SetInt("spoyler", 0);
    }

    public void S_1()
    {
        ResetArray(spoyler);
        spoyler[1].SetActive(true);
        PlayerPrefs.SetInt("spoyler", 1);
    }

    public void S_2()
    {
        ResetArray(spoyler);
        spoyler[2].SetActive(true);
        PlayerPrefs.SetInt("spoyler", 2);
    }
    public void S_3()
    {
        ResetArray(spoyler);
        spoyler[3].SetActive(true);
        PlayerPrefs.SetInt("spoyler", 3);
    }

    public void S_4()
    {
        ResetArray(spoyler);
        spoyler[4].SetActive(true);
        PlayerPrefs.SetInt("spoyler", 4);
    }

    /////////CAM RENKLERI////

    public void Cam_0()
    {
        // Each Cam_n matches case n of Start's glass-color switch.
        SetCamColor(0, mat3, 255, 255, 255 , 50);
    }

    public void Cam_1()
    {
        SetCamColor(1, mat3, 100, 100, 100 , 80);
    }
    public void Cam_2()
    {
        SetCamColor(2, mat3, 0, 0,0, 150);
    }
    public void Cam_3()
    {
        SetCamColor(3, mat3, 255, 255, 130, 50);
    }
    public void Cam_4()
    {
        SetCamColor(4, mat3, 255, 100, 100, 60);
    }
    public void Cam_5()
    {
        SetCamColor(5, mat3, 90, 75, 255, 60);
    }
    public void Cam_6()
    {
        SetCamColor(6, mat3, 0, 160, 140, 100);
    }

    ///////SUSPANSIYON////////

    public void Slider_Left()
    {
        // The front value drives colliders 0 and 1 and is saved as "sus_on". It takes effect at
        // once.
        wheelCol[0].suspensionDistance = slid_left.value;
        wheelCol[1].suspensionDistance = slid_left.value;

        PlayerPrefs.SetFloat("sus_on", slid_left.value);
    }

    public void Slider_Right()
    {
        // The rear value drives colliders 2 and 3 and is saved as "sus_arka".
        wheelCol[2].suspensionDistance = slid_right.value;
        wheelCol[3].suspensionDistance = slid_right.value;

        PlayerPrefs.SetFloat("sus_arka", slid_right.value);
    }

    //////FONKSIYONLAR///////////////

    private void ResetJant()
    {
        // Uses a fixed count of 4 instead of the array length. Each rim array must have at least
        // four entries, and any entries after the fourth are not hidden here.
        for (int i = 0; i < 4; i++)
        {
            j_0[i].SetActive(false);
            j_1[i].SetActive(false);
            j_2[i].SetActive(false);
            j_3[i].SetActive(false);
            j_4[i].SetActive(false);
        }
    }

    /// <summary>
    /// Turns on every object in j and stores i under "jant". Callers pass matching pairs such as
    /// (j_2, 2).
    /// </summary>
    private void SetJant(GameObject[] j,int i)
    {
        for (int a = 0; a < j.Length; a++)
        {
            j[a].SetActive(true);
        }
        PlayerPrefs.SetInt("jant", i);
    }

    private void ResetArray(GameObject[] arr)
    {
        for(int i = 0; i < arr.Length;i++)
        {
            arr[i].SetActive(false);
        }
    }

    /// <summary>
    /// Sets the material's "_DiffuseColor" and saves i under "renk". Color32 bytes from 0 to 255
    /// become floats from 0 to 1; for example, 50 becomes about 0.196.
    /// </summary>
    private void SetColor(int i, Material mat,byte i1, byte i2, byte i3, byte i4)
    {
        mat.SetColor("_DiffuseColor", new Color32(i1, i2, i3, i4));
        PlayerPrefs.SetInt("renk", i);
    }

    /// <summary>
    /// Works like SetColor, but writes "_Color" and saves i under "renkCam". Alpha varies per
    /// choice; for example, 150 becomes about 0.59.
    /// </summary>
    private void SetCamColor(int i, Material mat, byte i1, byte i2, byte i3, byte i4)
    {
        mat.SetColor("_Color", new Color32(i1, i2, i3, i4));
        PlayerPrefs.SetInt("renkCam", i);
    }

    /// <summary>
    /// Sends left to local x -1000 and center to the origin, both over one second with
    /// easeInOutExpo.
    /// </summary>
    private void Move(GameObject left, GameObject center)
    {
        iTween.MoveTo(left, iTween.Hash("islocal", true,
                                        "position", new Vector3(-1000f, 0, 0),
                                        "time", 1f,
                                        "easeType", "easeInOutExpo"));

        iTween.MoveTo(center, iTween.Hash("islocal", true,
                                        "position", new Vector3(0f,0,0),
                                        "time", 1f,
                                        "easeType", "easeInOutExpo"));
    }

    /// <summary>
    /// Reverse of Move: center returns to the origin while right is sent to local x 1000, over the
    /// same one-second ease.
    /// </summary>
    private void MoveBack(GameObject center, GameObject right)
    {
        iTween.MoveTo(center, iTween.Hash("islocal", true,
                                        "position", new Vector3(0, 0, 0),
                                        "time", 1f,
                                        "easeType", "easeInOutExpo"));

        iTween.MoveTo(right, iTween.Hash("islocal", true,
                                        "position", new Vector3(1000f, 0, 0),
                                        "time", 1f,
                                        "easeType", "easeInOutExpo"));
    }
}
