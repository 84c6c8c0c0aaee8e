using UnityEngine;

/// <summary>
/// This subclass always reports Sliced as its draw type.
/// </summary>
[ExecuteInEditMode]
public class UISlicedSprite : UISprite
{
	/// <summary>
	/// Determine how the widget will be drawn.
	/// </summary>

	override public Type type { get { return Type.Sliced; } }
}
