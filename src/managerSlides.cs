/*
 * Highlights the current slide among child UI2DSprites. changeSlide enables each sprite whose name
 * contains both the page number and "on", and disables every other "on" sprite.
 */
using UnityEngine;

public class managerSlides : MonoBehaviour
{
    UI2DSprite[] childs;

    int currentPage;
	// Use this for initialization
	void Start ()
    {
        childs = GetComponentsInChildren<UI2DSprite>();
	}
    void changeSlide(int page)
    {
        // In the baby care scene the argument is ignored and UIManager.currentSceneCunitaBaby
        // supplies the page.
        if (Application.loadedLevel == ScenesConstants.SCENE_BABY_CARE)
        {
            page = UIManager.currentSceneCunitaBaby;
        }
        if (childs != null)
        {
            foreach (UI2DSprite ui in childs)
            {
                // This is a substring match, so page 1 also matches names containing 10 or 11.
                if (ui.name.Contains(page.ToString()))
                {

                    if (ui.name.Contains("on"))
                        ui.enabled = true;
                }
                else
                {

                    if (ui.name.Contains("on"))
                        ui.enabled = false;
                }

            }
        }
    }
}
