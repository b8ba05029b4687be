/*
 * Shows a menu of three stacked buttons, redrawn on every GUI pass, each loading one demo scene by
 * name when clicked.
 */
using UnityEngine;
namespace Umeng
{
    public class Entry : MonoBehaviour
    {

        private void OnGUI()
        {
            // Rect is x, y, width, height, so the buttons sit 200 pixels apart.
            if (GUI.Button(new Rect(150, 100, 500, 100), "AnalyticsEntry"))
            {
                Application.LoadLevel("AnalyticsEntry");
            }

            if (GUI.Button(new Rect(150, 300, 500, 100), "Push"))
            {
                Application.LoadLevel("PushDemo");
            }

            if (GUI.Button(new Rect(150, 500, 500, 100), "Social"))
            {
                Application.LoadLevel("SocialDemo");
            }

        }
    }
}
