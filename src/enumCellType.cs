/// <summary>
/// Corner masks of clsCell's shapes (1 top-left, 2 top-right, 4 bottom-right, 8 bottom-left), as
/// MeshCreater.ChangeCell applies them: the dug cell becomes Center and each neighbour keeps the
/// corners away from it.
/// </summary>
public enum enumCellType
{
    Center = 0,
    Up = 3,
    RightUp = 7,
    Right = 6,
    RightDw = 14,
    Dw = 12,
    LefDw = 13,
    Left = 9,
    LefUp = 11
}
