// Stand-in for CameraFade, a script that fades the screen through a colour. Nothing is drawn
// here, so a fade does nothing.
using UnityEngine;

public class CameraFade : MonoBehaviour
{
    public static void StartAlphaFade(Color color, bool fadeIn, float duration, float delay)
    {
    }
}
