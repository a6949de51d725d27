using UnityEngine;

/// <summary>
/// Base of a scene's single manager: I finds it in the scene on first use, and again once the
/// scene that held it is gone.
/// </summary>
public class ALRORIOSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _I;
    public static T I
    {
        get
        {
            if (_I == null)
                _I = FindObjectOfType<T>();

            return _I;
        }
    }
}
