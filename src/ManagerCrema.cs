/*
 * Overlay whose alpha rises by 0.25 on each showCrema call while below 1. Once shown, it drops by
 * 0.15 after every 2 seconds without a new increment.
 */
using UnityEngine;

public class ManagerCrema : MonoBehaviour
{

    private UI2DSprite cremaSprite;
    private bool isShowing;
    private float timeToChangeAlpha;

    void Awake()
    {
        this.isShowing = false;
        this.cremaSprite = this.gameObject.GetComponent<UI2DSprite>();
    }

    void Update()
    {
        if (isShowing)
        {
            timeToChangeAlpha += Time.deltaTime;
            if (timeToChangeAlpha > 2f)
            {
                this.decrementAlpha();
            }
        }
    }

    public void showCrema()
    {
            this.incrementAlpha();
            this.isShowing = true;
    }
    public void incrementAlpha()
    {
        float currentAlpha = this.cremaSprite.alpha;
        // Resetting the timer means each new increment delays the next decrement by a full 2
        // seconds.
        this.timeToChangeAlpha = 0f;
        if (currentAlpha < 1f)
        {
            this.cremaSprite.alpha = currentAlpha + 0.25f;
        }

    }
    public void decrementAlpha()
    {
        this.timeToChangeAlpha = 0f;
        float currentAlpha = this.cremaSprite.alpha;
        if (currentAlpha > 0f)
        {
            this.cremaSprite.alpha = currentAlpha - 0.15f;
        }
        // This check uses the alpha read before subtracting. The sprite is cleared on the call
        // after that value drops under 0.1, which also stops Update from decrementing.
        if (currentAlpha < 0.1f)
        {
            this.cremaSprite.alpha = 0f;
            this.isShowing = false;
        }
    }
}
