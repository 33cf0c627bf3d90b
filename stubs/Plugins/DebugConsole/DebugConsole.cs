// Stand-in for the DebugConsole asset (an in-game log console): the scene's instance only reports through Debug.Log;
// log output already goes to the player's console.
using UnityEngine;

public class DebugConsole : MonoBehaviour
{
    private static DebugConsole _instance;

    private bool isActive;

    public static DebugConsole instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<DebugConsole>();
            }
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
    }

    public void Init()
    {
        Debug.Log("DebugConsole: initialised");
    }

    /// <summary>打开屏幕日志</summary>
    public void CheckActive()
    {
        if (!isActive)
        {
            isActive = true;
            Debug.Log("DebugConsole: screen log on");
        }
    }
}
