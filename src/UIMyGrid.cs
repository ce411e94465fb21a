/*
 * NGUI container that stacks its child transforms in one vertical column, each placed below the
 * previous one by that child's sprite height plus a fixed gap. Layout runs once in Start with
 * animation forced off, and again on demand: setting repositionNow enables the component, so the
 * next Update calls Reposition and then disables it. Children are moved only when sorted is true,
 * in which case they are first ordered by name. The panel constraint and the onReposition callback
 * run in either case.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIMyGrid : UIWidgetContainer
{
    public enum Arrangement{
        Horizontal,
        Vertical,
    }
    public delegate void OnReposition();
    public Arrangement arrangement;
    public int maxPerLine;
    /// <summary>
    /// Gap in local units added to the previous child's height to get the downward step to the next
    /// child.
    /// </summary>
    public float pixelsBetweenObject = 200;
    public float cellHeight = 200;
    public bool hideInactive =  true;
    public bool animateSmoothly;
    public bool sorted;
    public bool keepWithinPanel;
    public OnReposition onReposition;
    private bool mReposition;
    private UIPanel mPanel;
	private bool mInitDone;
    /// <summary>
    /// Write-only trigger. True sets the pending flag and enables the component so Update runs on
    /// the next frame; false does nothing.
    /// </summary>
    public bool repositionNow
    {
        set
        {
            if (value)
            {
                mReposition = true;
                enabled = true;
            }
        }
    }
    /// <summary>
    /// Init caches the nearest parent UIPanel, which keepWithinPanel later uses to constrain the
    /// content.
    /// </summary>
    private void Init()
    {
        mInitDone = true;
        mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
    }
    /// <summary>
    /// Animation is switched off for this first pass so children snap straight into place, then
    /// restored for later calls. The component then disables itself until repositionNow enables it
    /// again.
    /// </summary>
    private void Start()
    {
        if (!mInitDone) Init();
        bool smooth = animateSmoothly;
        animateSmoothly = false;
        Reposition();
        animateSmoothly = smooth;
        enabled = false;
    }
    /// <summary>
    /// Update runs only while the component is enabled and disables it after one pass, so each
    /// layout request costs a single frame.
    /// </summary>
    private void Update()
    {
        if (mReposition) Reposition();
        enabled = false;
    }
    /// <summary>
    /// Uses a culture-sensitive string comparison, so "Item10" sorts before "Item2".
    /// </summary>
    public static int SortByName(Transform a, Transform b) { return string.Compare(a.name, b.name); }
    [ContextMenu("Execute")]
    public void Reposition()
    {
        // While playing, an active grid that has not run Init yet only records the request and
        // returns; Start then initialises it and lays it out.
        if (Application.isPlaying && !mInitDone && NGUITools.GetActive(this)) { mReposition = true; return; }
        if (!mInitDone) Init();

        mReposition = false;
        Transform myTrans = transform;
        int x = 0;
        int col = 0;
        if (sorted)
        {
            // Sort the list of children so that they are in order
            var list = new List<Transform>();
            // This first pass drops destroyed children and, when hideInactive is set, inactive
            // ones, so the spacing chain links only the listed items.
            for (var i = 0; i < myTrans.childCount; ++i)
            {
                var t = myTrans.GetChild(i);
                if (t)
                {
                    if (!hideInactive || NGUITools.GetActive(t.gameObject))
                    {
                        list.Add(t);
                    }
                }
            }
            list.Sort(SortByName);
            for (int i = 0, imax = list.Count; i < imax; ++i)
            {
                Transform t = list[i];
                if (!NGUITools.GetActive(t.gameObject) && hideInactive) continue;
                Vector3 pos;
                // Each child after the first is placed relative to the one before it, so every
                // listed child except the last must carry a UI2DSprite whose height is read.
                if (i > 0)
                {
                    float prevHeight = list[i - 1].GetComponent<UI2DSprite>().localSize.y;
                    Vector3 prevPosition = list[i - 1].transform.localPosition;
                    // Keeps each child's own z so its depth is left unchanged.
                    var z = t.localPosition.z;
                    // Both branches keep x at 0 and give y = prevY - h - gap: with h 100 and gap
                    // 200, 0, -300, -600.
                    if (arrangement == Arrangement.Horizontal)
                    {
                        pos = new Vector3(0, -(prevHeight + pixelsBetweenObject) + prevPosition.y, z);
                    }
                    else
                    {
                        pos = new Vector3(0, -(prevHeight + pixelsBetweenObject) + prevPosition.y, z);
                    }
                }
                else{
                    // The first child anchors the column at the grid's local origin.
                    pos = Vector3.zero;
                }

                // In smooth mode the target goes to NGUI's SpringPosition with strength 15 instead
                // of being set at once.
                if (animateSmoothly && Application.isPlaying)
                {
                    SpringPosition.Begin(t.gameObject, pos, 15f);
                }
                else
                {
                    t.localPosition = pos;
                }
              
                if (++x >= maxPerLine && maxPerLine > 0)
                {
                    x = 0;
                    ++col;
                }
            }
        }

        /// Constrain the scroll view content to be within the panel's bounds.
        
        if (keepWithinPanel && mPanel != null) mPanel.ConstrainTargetToBounds(myTrans, true);
        // Fires after the constraint step, whether or not any child was moved.
        if (onReposition != null) onReposition();
    }
}
