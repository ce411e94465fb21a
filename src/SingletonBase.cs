/*
 * Lazy generic singleton: Instance builds T on first read, and DestroyInstance runs the subclass
 * cleanup and then clears the field so the next read builds a fresh T.
 */
using UnityEngine;

public abstract class SingletonBase<T> where T:class, new()
{
    #region Members
    protected static T singleton;
    #endregion Members

    #region SingletonBase implementation

    public static T Instance
    {
        get
        {
            if(singleton == null)
            {
                singleton = new T();
            }
            
            return singleton;
        }
    }

    public static void DestroyInstance()
    {
        // Null when T does not derive from this class or none exists yet; cleanup is then skipped
        // but the field is still cleared.
        var instance = singleton as SingletonBase<T>;
        
        if(instance != null)
        {
            instance.OnDestroySingletonBase();
        }
        
        singleton = null;
    }
    
    protected abstract void OnDestroySingletonBase();
    
    #endregion SingletonBase implementation
}
