using UnityEngine;

public class GameManager : MonoBehaviour
{
    // The GameManager of the loaded scene.
    public static GameManager Instance;

    public GameObject _PlatFormSpawn;

    void Awake()
    {
        Instance = this;
    }
}
