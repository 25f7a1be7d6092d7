/*
 * Lazily creates one shared instance on first access. The null check is repeated inside the lock
 * so that a thread that waited on the lock does not create a second instance.
 */
using System;

public class Singleton
{
    private static Singleton instance;

    private Singleton()
    {

    }

    private static object syncRoot = new Object();

    public static Singleton Instance
    {
        get
        {
            if (instance == null)
            {
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new Singleton();
                    }
                }
            }

            return instance;
        }
    }
}
