// Stand-in for NGUI (Tasharen): widget state only, no rendering (UIWidget, UI2DSprite, UITexture, UILabel).
using UnityEngine;

/// <summary>A widget keeps its colour (alpha in it), size and texture; nothing is drawn.</summary>
public class UIWidget : MonoBehaviour
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int width
	{
		get { return mWidth; }
		set { mWidth = value; }
	}

	public int height
	{
		get { return mHeight; }
		set { mHeight = value; }
	}

	/// <summary>Width and height in the widget's local units.</summary>
	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	public virtual Texture mainTexture
	{
		get { return null; }
		set { }
	}

	/// <summary>Takes the size of the texture, when there is one with a size.</summary>
	public virtual void MakePixelPerfect()
	{
		Texture tex = mainTexture;
		if (tex != null && tex.width > 0 && tex.height > 0)
		{
			mWidth = tex.width;
			mHeight = tex.height;
		}
	}
}

public class UI2DSprite : UIWidget
{
	[SerializeField] Sprite mSprite;

	public Sprite sprite2D
	{
		get { return mSprite; }
		set { mSprite = value; }
	}

	/// <summary>The sprite's texture; read only, as in NGUI.</summary>
	public override Texture mainTexture
	{
		get { return mSprite != null ? mSprite.texture : null; }
	}

	/// <summary>Takes the size of the sprite's rectangle (else of its texture).</summary>
	public override void MakePixelPerfect()
	{
		if (mSprite != null && mSprite.rect.width > 0f && mSprite.rect.height > 0f)
		{
			mWidth = Mathf.RoundToInt(mSprite.rect.width);
			mHeight = Mathf.RoundToInt(mSprite.rect.height);
		}
		else base.MakePixelPerfect();
	}
}

public class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;

	public override Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value; }
	}
}
