using UnityEngine;

/// <summary>
/// On the loading overlay object. Any script shows or hides the overlay through show() and hide().
/// </summary>
public class LoadingScreen46 : MonoBehaviour
{
    private static LoadingScreen46 screen;

    void Awake()
    {
        screen = this;
    }

    public static void show()
    {
        screen.gameObject.SetActive(true);
    }

    public static void hide()
    {
        screen.gameObject.SetActive(false);
    }
}
