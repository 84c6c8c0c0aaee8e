/*
 * Enumerations shared by the game code; grid cells store CellType as an int and code compares it
 * by casting, so changing these numbers changes which cells count as Empty.
 */
using UnityEngine;
using System.Xml.Serialization;
#region EnumObjectsRegeion

namespace EnumObjects
{
    public enum ScreenViewMode { FourView = 3, SideView = 2, FrontView = 1 }
    public enum GameMode { CreateNCustomize = 3, CreateNTestPlay = 2, Play = 1 }
    public enum EditorObjectMode { NoEditor = 0, Object = 1, FourView = 2 }
    public enum SelectionType { All = 0, SingleSelection = 1, MultiSelection = 2 }

    public enum CellType { Empty = 0, Obstacle = 1 }
    public enum ActiveMode { Inactice = 0, EnableInSpawnMode = 1, EnableInVeementMode = 2, EnebleInBothMode = 3 }
}
#endregion
