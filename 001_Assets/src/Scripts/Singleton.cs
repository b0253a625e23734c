using UnityEngine;

// One shared component of type T: the one that registered itself in Awake, else the one in the scene.
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)   // also after the object was destroyed
                instance = FindObjectOfType(typeof(T)) as T;
            return instance;
        }
    }

    protected void InitInstance()
    {
        instance = this as T;
        AfterInitInstance();
    }

    public virtual void AfterInitInstance()
    {
    }
}
