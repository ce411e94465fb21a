/*
 * Shows a congratulations folder popup where the baby's name, or both names for twins, is entered.
 * The folder slides in on start. On cancel or confirm it slides back out, passes the names to
 * UIManager and, in the maternity dress-up scene, moves to the next scene. When the slide-out
 * ends, the names are stored again and the popup destroys itself.
 */
using UnityEngine;


public class PopUpCarpetaNombres : MonoBehaviour
{

    private float positionInitial;
    private float positionFinish;

    public GameObject carpeta;
    public GameObject field1;
    public GameObject field2;

    public UILabel textCongra;
    public UILabel TextYouHave;

    public GameObject bg;
    private UIManager uiManager;

    void Awake ()
    {
        // This is the target y for the slide-in; the starting y is kept so that touchCancel can
        // slide the folder back to it.
        positionFinish = -130.0f;
        positionInitial = carpeta.transform.localPosition.y;

        uiManager = GameObject.Find("UI Root").GetComponent<UIManager>();
        
        
        textCongra.text = LocalizationManager.getInstance().GetText("congratulations");
        if (uiManager.getIsTwin())
        {
            TextYouHave.text = LocalizationManager.getInstance().GetText("text_twins_babe");
        }
        else
        {
            TextYouHave.text = LocalizationManager.getInstance().GetText("text_a_babe");
               // Without twins the second field is destroyed, and later code treats a missing
               // field2 as an empty second name.
               Destroy(field2);
        }
        uiManager.setCarpetaPhoto();
        
        
        
    }
    void Start()
    {
        entrar();
    }

    public void entrar ()
    {
        iTween.MoveTo (carpeta,iTween.Hash("y",positionFinish,
                                            "time",0.7f,
                                            "islocal",true,
                                            "easetype","easeOutBack"));
        // The sound is delayed so that it plays after the 0.7 s slide has finished.
        this.gameObject.GetComponent<AudioSource>().PlayDelayed (1.5f);
    }
   protected virtual void touchCancel()
    {
        // When this 0.5 s slide-out ends, iTween calls destroyObject on this popup.
        iTween.MoveTo (carpeta,iTween.Hash("y",positionInitial,
                                           "time",0.5f,
                                            "islocal",true,
                                            "easetype","easeInBack",
                                            "oncomplete","destroyObject",
                                            "oncompletetarget",gameObject));
        this.gameObject.GetComponent<AudioSource>().Play ();
        
        string text2 = string.Empty;

        if(field2 != null)
       {
          text2 =  field2.GetComponent<NameLabel>().emailField.text ;
       }
        uiManager.setNames(field1.GetComponent<NameLabel>().emailField.text,text2);
        if (Application.loadedLevel == ScenesConstants.SCENE_MATERNITY_DRESS_UP)
        {
            GameObject go = GameObject.Find("UI Root");
            UIRootScene3c uiRootScene3c = go.GetComponent<UIRootScene3c>();
            uiRootScene3c.pasarEscena = true;
            uiRootScene3c.goNextScene();
        }
    }
    
   protected virtual void destroyObject()
    {
        string text2 = string.Empty;
        
        if(field2 != null)
        {
            text2 =  field2.GetComponent<NameLabel>().emailField.text ;
        }
        uiManager.setNames(field1.GetComponent<NameLabel>().emailField.text,text2);
        Debug.Log ("EL OBJETO DESTRUIDO ES :" + gameObject.name );
        Destroy(gameObject);
    }
   protected virtual void  touchConfirm()
    {
            // Confirming does exactly what cancelling does.
            touchCancel();

    }
}
