using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the gameplay, win and game-over menus and their labels, and shows or hides a menu.
/// </summary>
public class MenuHandlerGameplay : ALRORIOSingleton<MenuHandlerGameplay>
{
    public static MenuHandlerGameplay Instance => I;

    public GameObject gameplayCanvas;
    public GameObject gamewinCanvas;
    public GameObject gameoverCanvas;
    public Text coinsNumberLabel;
    public Text ringsNumberLabel;
    public AnalyticsManager analytics;

    public void EnableMenu(GameObject menu)
    {
        menu.SetActive(true);
    }

    public void DisableMenu(GameObject menu)
    {
        menu.SetActive(false);
    }
}
