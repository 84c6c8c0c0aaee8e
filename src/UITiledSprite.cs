using UnityEngine;

/// <summary>
/// Inherits from the sliced sprite but always reports Tiled as its draw type.
/// </summary>
[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite
{
	/// <summary>
	/// Determine how the widget will be drawn.
	/// </summary>

	override public Type type { get { return Type.Tiled; } }
}
