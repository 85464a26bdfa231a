/*
 * Switches between the main menu and in-app panels: Start shows the menu, and each public method
 * shows one panel while hiding the other.
 */
using UnityEngine;
using UnityEngine.UI;
public class gameStartPoint : MonoBehaviour
{
    public GameObject MainMenu;
    public GameObject InApp;

    // Use this for initialization
    void Start()
    {
        MainMenu.SetActive(true);
        InApp.SetActive(false);
    }

    public void gotoMainMenu()
    {
        InApp.SetActive(false);
        MainMenu.SetActive(true);
    }
    public void gotoInApp()
    {
        MainMenu.SetActive(false);
        InApp.SetActive(true);
    }
}
