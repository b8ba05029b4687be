using UnityEngine;

public class canvasManager : MonoBehaviour
{
    // Set for an app-store review build: no recommended games are fetched.
    public static bool isAudit;
}
