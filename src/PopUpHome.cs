/*
 * Slides a pop-up panel into view with iTween as soon as the object starts, and slides it back out
 * before destroying itself. Awake finds the UIManager on "UI Root". When that manager's
 * menuPopActivo flag is set, Awake also finds the "pop" panel and records its current height so
 * the exit tween can return it there. entrar raises the child "popUp" to local y 100 and pushes
 * "pop" down to -2530. touchCancel reverses both moves, and each finished tween calls
 * destroyObject on this object; touchConfirm loads the home scene instead.
 */
using UnityEngine;

public class PopUpHome : MonoBehaviour
{
	private float positionInitial;

    private float positionInitial2;
	
	private float positionFinish;

    private float positionFinish2;

    private GameObject rubia;

    private GameObject pelirroja;

    private GameObject negra;

    private GameObject uiRoot;

    private UIManager uiManager;

    private GameObject popUp;

    private GameObject popUpPrin;

	void Awake()
	{
        uiRoot = GameObject.Find("UI Root");
        uiManager = uiRoot.GetComponent<UIManager>();
        positionFinish = 100f;
		popUp = GameObject.Find("popUpHome"); 
        // The child named "popUp" overwrites the result of the scene-wide lookup on the previous
        // line, so only this child is animated.
        popUp = gameObject.transform.FindChild("popUp").gameObject;
		positionInitial = 2530f;
		
        if(uiManager.menuPopActivo)
        {
            	positionFinish2 = -2530f;
    		    popUpPrin = GameObject.Find("pop"); 
    		    positionInitial2 = popUpPrin.transform.localPosition.y;
        }
        uiManager.setSound();
    }
	
	void Start ()
	{
		entrar();
	}
	
	void Update ()
	{
	}
	
	private void entrar()
	{
        Debug.Log("EL POPUP PRINCIPIAL ES :"+popUpPrin);
		iTween.MoveTo(popUp, iTween.Hash("y", positionFinish, "time", 0.9f, "islocal", true, "easetype", "easeOutBack"));
        if(uiManager.menuPopActivo)
        {
        iTween.MoveTo(popUpPrin, iTween.Hash("y", positionFinish2, "time", 0.7f, "islocal", true, "easetype", "easeOutBack"));
        }
			
	}

	protected virtual void touchCancel()
	{
		iTween.MoveTo(popUp, iTween.Hash("y", positionInitial, "time", 0.5f, "islocal", true, "easetype", "easeInBack", "oncomplete", "destroyObject", "oncompletetarget", gameObject));		
        if(uiManager.menuPopActivo){
            iTween.MoveTo(popUpPrin, iTween.Hash("y", positionInitial2, "time", 0.7f, "islocal", true, "easetype", "easeInBack", "oncomplete", "destroyObject", "oncompletetarget", gameObject));
        }
	}

	protected virtual void destroyObject()
	{
		Debug.Log("EL OBJETO DESTRUIDO ES :"+gameObject.name);
		Destroy(gameObject);
	}

	protected virtual void touchConfirm()
	{
		Application.LoadLevel (ScenesConstants.SCENE_HOME);
	}

	private void setText(string newText)
	{
		gameObject.transform.FindChild("popUp/text").GetComponent<UILabel>().text = newText;
	}
}
