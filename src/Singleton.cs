/*
 * Keeps one lazily created shared object holding a previous-scene value, two flags and an
 * append-only list of wear and color pairs.
 */
using System;
using System.Collections.Generic;

public class Singleton
{
    protected static Singleton instance;

    public struct TPrenda
    {
        public String wear;
        public String color;
    }

    public bool isPrev = false;
    public int prevScene;
    public bool hasInternet = false;
    public List<TPrenda> list = new List<TPrenda>();
    public bool NoMoreBalloon = false;

    public Singleton() { }

    public static Singleton GetInstance()
    {
        if (instance == null)
        {
            instance = new Singleton();
            // Set here and not in the constructor, so a Singleton made with new keeps prevScene at
            // 0.
            instance.prevScene = -1;
            instance.hasInternet = false;
        }

        return instance;
    }

    public void insertWear(String _wear, String _color) {

        list.Add(new TPrenda() { wear = _wear, color = _color });

    }

    public List<TPrenda> getWears() {

        // Returns the live list, so a caller's changes alter the shared state.
        return list;
    }

}
