/*
 * Runs a hospital sequence before the scene is left. The first goNextScene call moves the mother
 * into the Hospital object, swaps DressUp for Hospital and starts the hospital music; later calls
 * open the names folder pop-up. The base scene change happens only once pasarEscena is true.
 * goPrevScene sets both flags and goes back, but only before the hospital step.
 */
using UnityEngine;

public class UIRootScene3c : UIRootScene5 {

	bool animationHospital = false;
	public GameObject carpetaNombres;
	public Animator madreAnimator;

	public bool pasarEscena = false;
	
	public GameObject crossPromotionButton;

	public void goNextScene(){

		if(!animationHospital){

			crossPromotionButton.SetActive(false);

			this.madreAnimator.gameObject.transform.parent = gameObject.transform.FindChild("Hospital");
			
			this.madreAnimator.gameObject.transform.localPosition = new Vector3(1385f,800f,0f);

			
			
			this.gameObject.transform.FindChild("DressUp").gameObject.SetActive(false);
			this.gameObject.transform.FindChild("Hospital").gameObject.SetActive(true);
			
			animationHospital = true;

			this.GetComponent<AudioSource>().Stop();
			this.GetComponent<AudioSource>().loop = false;
			AudioClip clip = Resources.Load("Sounds/bg_music/04_mnb2_hospital") as AudioClip;
			this.GetComponent<AudioSource>().clip = clip;
			this.GetComponent<AudioSource>().Play();
		}else if(!pasarEscena){
			
			Debug.Log("YA HA TERMINADO LA ANIMACION");
			carpetaNombres.SetActive(true);

			PopUpCarpetaNombres popUpCarpetaNombres = carpetaNombres.GetComponent<PopUpCarpetaNombres>();
			popUpCarpetaNombres.entrar();
		}

		// Inside this class only goPrevScene sets pasarEscena, so goNextScene moves on only after
		// pasarEscena has been set true from elsewhere.
		if(pasarEscena){
			Debug.Log("Pasa Sigueinte Escena");
			base.goNextScene();
		}else{
			Debug.Log("NO ENTRA EN PASAR ESCENA");
		}
	}
	
	public void goPrevScene(){
		if(!animationHospital){
			animationHospital = true;
			
			pasarEscena = true;
			base.goPrevScene();
		}
	}

	public void entrarMadreHospital(){
		madreAnimator.Play("entrarHospital_"+selectedMom);
	}


}
