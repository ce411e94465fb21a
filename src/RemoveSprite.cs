/*
 * When destroyed while enabled, unloads the texture and sprite assets of every UI2DSprite under
 * this object, inactive children included, releasing them from memory.
 */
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
		if (enabled)
		{
			UI2DSprite[] sprites = GetComponentsInChildren<UI2DSprite>(true);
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
