/*
 * Keeps a despeinado level from 0 to 2 for a hair sprite. Each Despeinado change raises it and
 * shows the sprite. Each Peinado change lowers it and hides the sprite at 0. While the level is
 * above 0, the sprite is swapped for the one whose name ends in the level digit.
 */
using UnityEngine;

public class ManagerPelo : MonoBehaviour
{
	public enum PeloStates
	{
		Peinado = 0,
		Despeinado = 1
	}
	
	private UI2DSprite ui2DSpriteComponent;
	
	private PeloStates currentState;
	private int despeinadoLevel;
	
	public Animator animatorBebe;

	void Awake()
	{
		currentState = PeloStates.Peinado;
		ui2DSpriteComponent = gameObject.GetComponent<UI2DSprite>();
	}
	
	public void changePelo(PeloStates newState)
	{
		if (newState == PeloStates.Despeinado)
		{
			incrementDespeinadoLevel();
			ui2DSpriteComponent.alpha = 1;
		}
		else
		{
			decrementDespeinadoLevel();
			if (despeinadoLevel == 0)
				ui2DSpriteComponent.alpha = 0;
		}
		
		if (despeinadoLevel > 0)
		{
			refreshDespeinadoTexture();
		}
		
		currentState = newState;
	}
	
	private void incrementDespeinadoLevel()
	{
		// Capped at 2, so further Despeinado changes only reload the same sprite.
		if (despeinadoLevel < 2)
			despeinadoLevel++;
	}
	
	private void decrementDespeinadoLevel()
	{
		if (despeinadoLevel > 0)
			despeinadoLevel--;
	}
	
	private void refreshDespeinadoTexture()
	{
		string oldName = ui2DSpriteComponent.sprite2D.name;
		// Drops the last character of the current sprite name and appends the level. For example,
		// a sprite named p1 at level 2 loads Sprites/bebes/p2, so names must end in one digit.
		oldName = oldName.Substring(0,oldName.Length - 1);
		
		string newName = oldName + despeinadoLevel;
		
		Sprite newSprite = Resources.Load<Sprite>("Sprites/bebes/" + newName);
		
		ui2DSpriteComponent.sprite2D = newSprite;
		ui2DSpriteComponent.MakePixelPerfect();
	}
	void OnCollisionEnter (Collision collision)
	{
		string itemName = collision.gameObject.name;
		// Touching with 3_talco makes the baby smile unless its estornudando flag is set.
		if (itemName.Equals("3_talco") && !animatorBebe.GetBool("estornudando"))
		    animatorBebe.Play ("bebe_sonrie");
	}
}
