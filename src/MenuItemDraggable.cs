/*
 * Base behaviour for draggable menu tools. On drag start the item is lifted to the UI root with
 * physics enabled, and by its object name it tells UIManager to enable the colliders of the
 * targets it can act on. On release it snaps back to its original parent and position and disables
 * those colliders. In the medical care scene it also hides the scene's bascula, ecografo or
 * tensiometro and activates the matching dragged clone. Subclasses override both drag hooks and
 * call the base versions.
 */
using UnityEngine;

public class MenuItemDraggable : UIDragDropItem
{
	/// <summary>
	/// Captured in Awake, before any drag, so that release can return the item to its starting
	/// slot.
	/// </summary>
	private Vector3 itemOriginalPosition;
	private GameObject uiRoot;
	private Transform itemParent;
    private Rigidbody rigidBody;
    [HideInInspector]
    public BoxCollider boxCollider;
	private UIManager uiManager;
	private GameObject bascula;
	private GameObject ecografo;
	private GameObject tensiometro;
	//Secuenciador en analitica

	private BasculaDraggable basculaScript;
	private EcografiaDraggable ecografiaScript;
	private TensiometroDraggable tensiometroScript;
	private AnalyticsTimerItem analyticsTI;
	private AnalyticsItemSelectable analyticsIS;
	private AnalyticsExcluyentChecker analyticsEC;

    #region Monobehavior
    void Awake ()
	{
		uiRoot = GameObject.Find("UI Root");
		uiManager = uiRoot.GetComponent<UIManager>();
		
		// Parent and local position must be read here, because OnDragDropStart later reparents the
		// item to the UI root.
		itemParent = this.transform.parent;
		itemOriginalPosition = this.transform.localPosition;

		rigidBody = this.gameObject.GetComponent<Rigidbody>();
		boxCollider = this.gameObject.GetComponent<BoxCollider>();

        this.rigidbody.isKinematic = true;

		analyticsIS = this.gameObject.GetComponent<AnalyticsItemSelectable>();
		analyticsEC = this.gameObject.GetComponent<AnalyticsExcluyentChecker>();
	}
	#endregion

	#region UIDragDropItem
	protected override void OnDragDropStart()
	{
		base.OnDragDropStart();
        // Reparenting to the UI root lets the item move over the whole screen. A non-kinematic
        // body with an enabled collider lets it take part in physics collisions while dragged.
        this.transform.parent = uiRoot.transform;

        rigidBody.isKinematic = false;
        boxCollider.enabled = true;

        // Dragged instances in this scene are clones: the original object in the scene is hidden
        // and the clone's own script is activated.
        if(Application.loadedLevel == ScenesConstants.SCENE_MOMMY_MEDICAL_CARE)
        {
	        bascula = GameObject.Find("m_bascula");
			ecografo = GameObject.Find("m_ecografo");
			tensiometro = GameObject.Find("m_tensiometro");

			if(this.transform.name == "m_bascula(Clone)")
			{
				bascula.GetComponent<Animator>().Play("HideNow");
				GameObject go = GameObject.Find("m_bascula(Clone)");
				basculaScript = go.GetComponent<BasculaDraggable>();
				basculaScript.ActivarBascula();
			}
			else if(this.transform.name == "m_ecografo(Clone)")
			{
				ecografo.GetComponent<Animator>().Play("HideNow");
				GameObject go = GameObject.Find("m_ecografo(Clone)");
				ecografiaScript = go.GetComponent<EcografiaDraggable>();
				ecografiaScript.ActivarEcografo();
			}
			else if(this.transform.name == "m_tensiometro(Clone)")
			{
				tensiometro.GetComponent<Animator>().Play("HideNow");
				GameObject go = GameObject.Find("m_tensiometro(Clone)");
				tensiometroScript = go.GetComponent<TensiometroDraggable>();
				tensiometroScript.ActivarTensiometro();
			}
        }

        Debug.Log( (this.transform.name == this.transform.name) );

        /* NOMBRES DEL SPRITE */

		//Simepre activo el de la toalla
		if (this.transform.name == "1_toalla")
		{
			// The target collider names enabled here must match the ones disabled in
			// OnDragDropRelease, or a target stays active after release.
			uiManager.setBoolActiveCollider("agua", true);
			uiManager.setBoolActiveCollider("suciedad", true);
			uiManager.setBoolActiveCollider("jabon", true);
		}
		else if(this.transform.name == "2_esponja_pez")
		{
			
			uiManager.setBoolActiveCollider("zonaJabonosa", true);
			uiManager.setBoolActiveCollider("suciedad", true);
		}
		else if(this.transform.name == "2_ducha_padre")
		{
			
			uiManager.setBoolActiveCollider("suciedad", true);
			
			uiManager.setBoolActiveCollider("agua", true);
			
			uiManager.setBoolActiveCollider("jabon", true);
		}
		else if(this.transform.name == "1_panal" || this.transform.name == "3_panal")
		{
			uiRoot.GetComponent<UIRootScene4>().dragHerramientaPanal();
		}
		else if (this.transform.name == "3_esponja_estrella")
		{
			uiManager.setBoolActiveCollider("crema",true);
		}
		else if(this.transform.name == "1_chupete" || this.transform.name == "batidora_cuchara" || this.transform.name == "papilla_cuchara")
		{
			uiManager.setBoolActiveCollider("boca_nino",true);
		}
		else if(this.transform.name == "1_sonajero")
		{
			uiManager.setBoolActiveCollider("mano_bebe",true);
		}
		else if(this.transform.name == "bascula")
		{
			uiManager.setBoolActiveCollider("bascula", true);
		}


		//Secuenciador de items con analitica

		if(analyticsEC != null && analyticsIS == null)
		{
			// The exclusive checker is used only when no selectable component is present;
			// otherwise the selectable component takes the call.
			analyticsEC.selectItem();
		}

		if(analyticsIS != null)
		{
			analyticsIS.selectItem();
		}
	}
	
	protected override void OnDragDropRelease(GameObject surface)
	{
		base.OnDragDropRelease(surface);
		// Reverses the drag start: the item goes back under its original parent at the captured
		// position, and physics is made kinematic again, while the collider is left enabled.
		this.transform.parent = itemParent;
		this.transform.localPosition = itemOriginalPosition;
		rigidBody.isKinematic = true;
		
		if(this.transform.name =="1_toalla")
		{
			uiManager.setBoolActiveCollider("agua",false);
			uiManager.setBoolActiveCollider("suciedad",false);
			uiManager.setBoolActiveCollider("jabon",false);
		}
		else if(this.transform.name =="2_esponja_pez")
		{
			uiManager.setBoolActiveCollider("zonaJabonosa",false);
			uiManager.setBoolActiveCollider("suciedad",false);
		}
		else if(this.transform.name == "2_ducha_padre")
		{
			uiManager.setBoolActiveCollider("suciedad",false);
			uiManager.setBoolActiveCollider("agua",false);
			uiManager.setBoolActiveCollider("jabon",false);
		}
		else if(this.transform.name == "1_panal"  || 
				this.transform.name == "3_esponja_estrella")
		{
			if(this.transform.name == "3_esponja_estrella")
			{
				uiManager.setBoolActiveCollider("crema",false);
			}
		}
		else if(this.transform.name == "1_chupete" || this.transform.name == "batidora_cuchara" || this.transform.name == "papilla_cuchara")
		{
			uiManager.setBoolActiveCollider("boca_nino",false);
		}
		
		else if(this.transform.name == "1_sonajero")
		{
			uiManager.setBoolActiveCollider("mano_bebe",false);
		}
		
		else if(this.transform.name == "bascula")
		{
			uiManager.setBoolActiveCollider("bascula", false);
		}
	}

	public void forceOnDragRelease(GameObject surface)
	{
		// Lets other code end a drag as if the user released it. Because the call is virtual, any
		// subclass override runs too.
		OnDragDropRelease(surface);
	}
	
	#endregion
}
