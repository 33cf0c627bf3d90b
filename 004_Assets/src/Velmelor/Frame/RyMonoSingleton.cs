/*
 * Gives each MonoBehaviour subclass one instance per thread, found in the scene or created on
 * first read.
 */
using System;
using UnityEngine;

namespace Velmelor.Frame
{
    /// <summary>
    /// Mono单例：场景中没有时自动创建挂载该组件的对象
    /// </summary>
    public abstract class RyMonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        [ThreadStatic]
        private static T _instance;

        public static T Instance
        {
            get
            {
                // Unity's overloaded == treats a destroyed component as null, so the lookup runs
                // again after destruction; a new object is made only when FindObjectOfType finds
                // none, and it survives scene loads.
                if (_instance == null)
                {
                    _instance = FindObjectOfType(typeof(T)) as T;
                    if (_instance == null)
                    {
                        GameObject go = new GameObject(typeof(T).Name);
                        DontDestroyOnLoad(go);
                        _instance = go.AddComponent<T>();
                    }
                }
                return _instance;
            }
        }
    }
}
