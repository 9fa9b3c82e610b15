/*
 * Button handler that swaps panels by showing open_menu and hiding close_menu.
 */
using UnityEngine;

public class OpenMenu : MonoBehaviour
{
    public GameObject open_menu;
    public GameObject close_menu;

    public void Open_menu()
    {
        open_menu.SetActive(true);
        close_menu.SetActive(false);
    }
}
