// Stand-in for the UnityMainThreadDispatcher script (outside code): the one live dispatcher, kept
// across scenes. The game only asks whether it exists.
using UnityEngine;

public class UnityMainThreadDispatcher : MonoBehaviour
{
    private static UnityMainThreadDispatcher s_instance;

    // The live dispatcher, or null before one exists.
    public static UnityMainThreadDispatcher Instance()
    {
        return s_instance == null ? null : s_instance;
    }

    void Awake()
    {
        s_instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
