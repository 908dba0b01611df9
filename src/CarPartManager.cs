/*
 * Drives one car's visible parts: all four wheel slots show the same wheel choice, the body
 * material takes the chosen color, and the brake lamps switch together, while the signal lamp
 * arrays are held here for GameController to blink.
 */
using UnityEngine;

public class CarPartManager : MonoBehaviour
{
    public PartActivater Wheel_FL;
    public PartActivater Wheel_RL;
    public PartActivater Wheel_FR;
    public PartActivater Wheel_RR;

    public GameObject[] FrenLambalari;
    public GameObject[] SolSinyalLambalari;
    public GameObject[] SagSinyalLambalari;

    public Material BodyMaterial;
    public string BodyColorShaderName = "_DiffuseColor";

    private void Start()
    {
        // Lamps start off until a brake event arrives.
        FrendeDurum(false);
    }

    public void SelectWheel(int index)
    {
        if (null != Wheel_FL)
            Wheel_FL.ActivateAt(index);
        if (null != Wheel_RL)
            Wheel_RL.ActivateAt(index);
        if (null != Wheel_FR)
            Wheel_FR.ActivateAt(index);
        if (null != Wheel_RR)
            Wheel_RR.ActivateAt(index);
    }

    public void SetCarColor(Color color)
    {
        // Writes the shader color property named by BodyColorShaderName, so that name must match
        // the material's shader.
        BodyMaterial.SetColor(BodyColorShaderName, color);
    }

    public void FreneBasiliyor()
    {
        FrendeDurum(true);
    }

    public void FrendeBasilmiyor()
    {
        FrendeDurum(false);
    }

    public void FrendeDurum(bool active)
    {
        if (FrenLambalari == null)
        {
            return;
        }

        foreach (GameObject go in FrenLambalari)
        {
            if (null == go)
            {
                continue;
            }
            go.SetActive(active);
        }
    }

}
