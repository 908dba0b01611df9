/*
 * Turns the Escape key, which is the Android back key, into either an application quit or a call
 * to BackButtonListeners, depending on operation. fireEvent is public so a UI button can take the
 * same path.
 */
using UnityEngine;
using UnityEngine.Events; // Unity events

public class BackButtonControl : MonoBehaviour
{
    public enum BackButtonOperation {
        QUIT,
        CALL_LISTENERS
    };

    public BackButtonOperation operation;

    public UnityEvent BackButtonListeners;

    void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            fireEvent();
        }
    }

    public void Quit ()
    {
        Application.Quit();
    }

    public void fireEvent()
    {
        if (operation == BackButtonOperation.QUIT)
        {
            Quit();
        }
        else
        {
            if (BackButtonListeners != null)
                BackButtonListeners.Invoke();
        }
    }

    /// <summary>
    /// Flips the given object's active state, so the same listener can both open and close a panel.
    /// </summary>
    public void ToggleActiveState(GameObject go)
    {
        go.SetActive(!go.activeSelf);
    }
}
