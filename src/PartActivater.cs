/*
 * Keeps at most one object in Parts active. ActivateAt turns every part off, then turns on only
 * the one at a valid index, so an out-of-range index leaves all parts off. SetActive skips null
 * entries.
 */
using UnityEngine;

public class PartActivater : MonoBehaviour
{
    public GameObject[] Parts;
    
    
    
    public void ActivateAt(int index)
    {
        SetActiveAll(false);

        if (index < 0 || index >= Parts.Length)
            return;

        SetActive(Parts[index], true);
    }

    public void SetActiveAll(bool active)
    {
        foreach(GameObject obj in Parts)
        {
            SetActive(obj, active);
        }
    }

    public static void SetActive(GameObject item, bool active)
    {
        if (null == item)
            return;

        item.SetActive(active);
    }

    


     
}
