// Stand-in for the sound toolkit: the one-instance component base that AudioController uses.
using UnityEngine;

public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static bool DoesInstanceExist()
    {
        return (object) _instance != null;
    }

    protected virtual void Awake()
    {
        _instance = this as T;
    }

    protected virtual void OnDestroy()
    {
        if ((object) _instance == this)
        {
            _instance = null;
        }
    }
}
