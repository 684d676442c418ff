/*
 * Menu buttons that open the store listing or quit the application.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

    public void RateUsBtn()
    {
        Application.OpenURL("market://details?id=com.Pelnorex.ColorSelect");
    }

    public void ExitButton()
    {
        Application.Quit();
    }
}
