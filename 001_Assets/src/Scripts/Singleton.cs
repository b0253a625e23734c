using UnityEngine;

// One shared component of type T: the registered one, else one found in the scene, else a new one.
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;
    bool initDone;

    public static T Instance
    {
        get
        {
            if (instance == null)   // also after the object was destroyed
            {
                instance = FindObjectOfType(typeof(T)) as T;
                if (instance == null)
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance;
        }
    }

    protected void InitInstance()
    {
        if (initDone) return;
        initDone = true;
        instance = this as T;
        AfterInitInstance();
    }

    public virtual void AfterInitInstance()
    {
    }
}
