/*
 * Switches 2D screens by activating only the object at the slot matching the enum value.
 */
using UnityEngine;

public class UI2DManager : SingletonMono<UI2DManager>
{
    public enum UI2D
    {
        MENU,
        ARCADE,
        VERSUS,
        SHOP,
        SELECTMODE
    };
    public GameObject[] UIList;

    public void ShowUI(UI2D ui)
    {
        int numUI = UIList.Length;
        // UIList order must match enum order; SHOP is slot 3.
        int index = (int)ui;
        for (int i = 0; i < numUI; i++)
        {
            UIList[i].SetActive(i == index);
        }
    }
}
