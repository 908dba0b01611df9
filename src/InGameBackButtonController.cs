/*
 * Turns one back-button press into a resume, pause or return-to-menu call on the shared button_ic.
 * The choice depends on which game-mode manager object is active and which of that mode's panels
 * are showing. Event_BackButton checks the park, checkpoint and career managers in that order.
 * When none of them is active it falls back to free mode without checking gameManagerFree. Each
 * per-mode method only passes that mode's pause, complete and game-over panels to one shared
 * decision method.
 */
using UnityEngine;
using EVP;

public class InGameBackButtonController : MonoBehaviour
{
    public GameObject
        gameManagerPark,
        gameManagerCp,
        gameManagerCareer,
        gameManagerFree;

    public GameObject
        completePark,
        completeCp,
        completeCareer,
        completeFree;

    public GameObject
        pausePark,
        pauseCp,
        pauseCareer,
        pauseFree;

    public GameObject
        gameOverPark,
        gameOverCp,
        gameOverCareer,
        gameOverFree;

    public button_ic btn_ic;
    public void Event_BackButton()
    {
        if (gameManagerPark.activeSelf)
            __Event_BackButton_Park();
        else if (gameManagerCp.activeSelf)
            __Event_BackButton_Cp();
        else if (gameManagerCareer.activeSelf)
            __Event_BackButton_Career();
        else
            __Event_BackButton_Free();
    }

    /// <summary>
    /// The checks run in order: an open pause panel resumes the game, a game-over panel or a
    /// complete panel goes to the main menu, and anything else pauses. A null complete panel counts
    /// as not shown, so a mode can be set up without one.
    /// </summary>
    void __Event_BackButton_(GameObject pause, GameObject complete, GameObject gameOver)
    {
        if (pause.activeSelf)
            btn_ic.Continue();
        else
        {
            if (gameOver.activeSelf)
                btn_ic.Ana_Menu();
            else
            {
                if (null == complete)
                    btn_ic.Pause();
                else
                {
                    if (complete.activeSelf)
                        btn_ic.Ana_Menu();
                    else
                        btn_ic.Pause();
                }
            }
        }
    }

    void __Event_BackButton_Park()
    {
        __Event_BackButton_(pausePark, completePark, gameOverPark);
    }

    void __Event_BackButton_Cp()
    {
        __Event_BackButton_(pauseCp, completeCp, gameOverCp);
    }

    void __Event_BackButton_Career()
    {
        __Event_BackButton_(pauseCareer, completeCareer, gameOverCareer);
    }

    void __Event_BackButton_Free()
    {
        __Event_BackButton_(pauseFree, completeFree, gameOverFree);
    }
}
