using UnityEngine;

/// <summary>
/// This subclass always reports Filled as its draw type.
/// </summary>
[ExecuteInEditMode]
public class UIFilledSprite : UISprite
{
	/// <summary>
	/// Determine how the widget will be drawn.
	/// </summary>

	override public Type type { get { return Type.Filled; } }
}
