using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    // Blocks picked up for the bridge.
    public static int bridgeBlockCount;
}
