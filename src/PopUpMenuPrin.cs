/*
 * Closes the main menu pop-up by playing its "MenuPop_Out" animation through a stoppable
 * coroutine. When the animation finishes, it re-enables the optional activador object and destroys
 * itself. Awake takes the Animator from the scene's "popUp" object and the UIManager from "UI
 * Root". touchCancel clears the manager's menuPopActivo flag as soon as the close starts.
 */
using System.Collections;
using UnityEngine;

public class PopUpMenuPrin : MonoBehaviour
{
	private float positionInitial;

    private float positionFinish;

    private GameObject rubia;

    private GameObject pelirroja;

    private GameObject negra;

    private GameObject uiRoot;

    private UIManager uiManager;

    private GameObject popUp;

    public GameObject activador = null;

    private Animator animator;

	private StoppableCoroutine stoppable;

    void Awake()
	{
        uiRoot = GameObject.Find("UI Root");
        uiManager = uiRoot.GetComponent<UIManager>();
        positionFinish = 100F;

		popUp = GameObject.Find("popUp"); 
        animator = popUp.GetComponent<Animator>();

		positionInitial = popUp.transform.localPosition.y;
		
		uiManager.setSound();
    }
	
	void Start ()
	{
	}
	
	void  Update (){}

	public virtual void touchCancel()
	{
		// Any close already in progress is stopped first, so a repeated cancel restarts the out
		// animation rather than running two at once.
		if (stoppable != null)
		{
			stoppable.Stop();
			stoppable = null;
		}
		
		
		IEnumerator closePopUp =  animator.Play("MenuPop_Out", OnFinishAnimation);
		stoppable = closePopUp.MakeStoppable();
		
		StartCoroutine(stoppable);

		uiManager.menuPopActivo = false;

    }


    private void OnFinishAnimation()
    {
        if (activador != null)
        {
           activador.SetActive(true);
           
        }
        Debug.Log("EL OBJETO DESTRUIDO ES :" + gameObject.name);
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
