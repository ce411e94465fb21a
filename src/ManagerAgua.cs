/*
 * Overlay that mojar shows at full alpha and cleanAgua fades out in steps.
 */
using UnityEngine;

public class ManagerAgua : MonoBehaviour
{

    private UI2DSprite aguaSprite;
    private bool isShowing;
    public Animator animatorBebe;

    void Awake() {
        this.isShowing = false;
        this.aguaSprite = this.gameObject.GetComponent<UI2DSprite>();
    }
    public void mojar()
    {
        if (!this.isShowing)
        {
            this.aguaSprite.alpha = 1f;
            this.isShowing = true;
        }
    }

    public void cleanAgua()
    {
        if (this.isShowing)
        {
            float currentAlpha = this.aguaSprite.alpha;
            // Each call removes 0.25 alpha: from 1 it goes to 0.75, then 0.5, then 0.25, then 0.
            // So four calls clear it, and mojar can then show it again.
            this.aguaSprite.alpha = currentAlpha - 0.25f;
            if (this.aguaSprite.alpha < 0.25f)
            {
                this.aguaSprite.alpha = 0f;
                this.isShowing = false;
            }
        }
    }

}
