// Replacement for the 2D Toolkit sprite (tk2dSprite, tk2dSpriteDefinition), written from the game's calls:
// it keeps the sprite name SetSprite gave, the sprite id and the tint colour; nothing is drawn.
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dSprite : MonoBehaviour
{
	// Kept as a string, not a shared definition object, so a copy made by Instantiate has its own name.
	[SerializeField] private string spriteName;
	[SerializeField] private int _spriteId;
	[SerializeField] private Color _color = Color.white;

	public int spriteId
	{
		get { return _spriteId; }
		set { _spriteId = value; }
	}

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	public tk2dSpriteDefinition CurrentSprite
	{
		get { return GetCurrentSpriteDef(); }
	}

	public void SetSprite(string spriteName)
	{
		this.spriteName = spriteName;
	}

	public tk2dSpriteDefinition GetCurrentSpriteDef()
	{
		return new tk2dSpriteDefinition { name = spriteName };
	}
}
