/*
 * Lazily creates one shared instance of T on the first read of Instance, using double-checked
 * locking so that concurrent first calls create only one.
 */
using UnityEngine;
using System;


//单例模板类
public class XcSingleton<T> where T : class,new()
{
    private static object m_syncobj = new System.Object();
    /// <summary>
    /// Marked volatile so a thread that checks it outside the lock sees the fully assigned
    /// reference.
    /// </summary>
    private static volatile T m_instance = null;

    public static T Instance
    {
        get
        {
            if (m_instance == null)
            {
                lock (m_syncobj)
                {
                    if (m_instance == null)
                    {
                        m_instance = Activator.CreateInstance<T>();
                    }
                }
            }

            return m_instance;
        }
    }

}
