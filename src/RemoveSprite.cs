using UnityEngine;

public class RemoveSprite : MonoBehaviour
{
	private void Awake()
	{
	}
	
	private void Start()
	{
	}
	private void OnDestroy()
	{
		if (base.enabled)
		{
			UI2DSprite[] componentsInChildren = base.GetComponentsInChildren<UI2DSprite>(true);
			UI2DSprite[] sprites = componentsInChildren;
			for (int i = 0; i < sprites.Length; i++)
			{
				UI2DSprite sprite = sprites[i];
				
				if (sprite != null)
				{
					
					Resources.UnloadAsset(sprite.mainTexture);
					Resources.UnloadAsset(sprite.sprite2D);
				}
			}
		}
	}
}
