/*
 * Builds one flat mesh on this object from the clsCell list, where each cell holds its own local
 * vertices and triangles, and lets input carve cells away. UpdateMeshRingle joins every cell's
 * geometry into one vertex list and one triangle list, remapping local indices to global ones,
 * then hands the arrays to UpdateMesh, which swaps both the MeshFilter mesh and the MeshCollider
 * mesh. Update and DrillGrid turn a position into a row and column. ChangeCell then retypes that
 * cell and its eight neighbours and rebuilds the mesh. GenerateGrid refills Cells from RowNumber
 * and ColumnNumbers before the first build.
 */
using UnityEngine;

public class MeshCreater : MonoBehaviour 
{
	public bool isNotTouch;			//录像测试用
	public GameObject testball;		//录像测试用

	[HideInInspector]
	public GameObject backCollider;	//背景碰撞体
	
	/// <summary>
	/// Grid coordinate maths uses width as the cell size on both axes, while height is read only
	/// for UVs and the single quad.
	/// </summary>
	public float width = 1f;
	public float height = 1f;
	//矩阵大小
	public int RowNumber = 1;
	public int	ColumnNumbers = 1;
	//地面顶点集
	public System.Collections.Generic.List<Vector3> verties = new System.Collections.Generic.List<Vector3>();
	//绘制三角面集合
	public System.Collections.Generic.List<int> Tries = new System.Collections.Generic.List<int>();
	//法线
	public System.Collections.Generic.List<Vector3> Normals = new System.Collections.Generic.List<Vector3>();
	//UV
	public System.Collections.Generic.List<Vector2> UVs = new System.Collections.Generic.List<Vector2>();

	//地形格子
	public System.Collections.Generic.List<clsCell> Cells = new System.Collections.Generic.List<clsCell>();

	//碰撞体物体
	[HideInInspector]
	public GameObject ColliderGameObject;			
	//碰撞体格子
	public System.Collections.Generic.List<Vector3> collistionVerties = new System.Collections.Generic.List<Vector3>();
	public System.Collections.Generic.List<int> collistionTries = new System.Collections.Generic.List<int>();


	public bool startRecoed;		


	void Start () 
	{
		UpdateMeshRingle();
	}

	/// <summary>
	/// Rebuilds verties and Tries from scratch on every call, so a cell's geometry appears in the
	/// same order as Cells.
	/// </summary>
	public void UpdateMeshRingle()
	{
		verties.Clear();
		Tries.Clear();

		foreach (clsCell cell in Cells)
		{
			//当前格子中顶点起始序号
			int _index = 0;
			//当前格子中三角面
			System.Collections.Generic.List<int> _tries = new System.Collections.Generic.List<int>();

			//复制三角面数据
			foreach (int _i in cell._tries)	_tries.Add(_i);


			//循环格子顶点添加
			if (cell._verties.Count != 0)
				foreach (Vector3 _vertex in cell._verties)
				{
					verties.Add(_vertex);

					// The test reads cell._tries, the untouched original, not _tries. A remapped
					// global value can equal a later local index, so matching it again would
					// corrupt the triangle. Example: verties holds 10 vertices and a cell has
					// three vertices with triangles [0,2,1]. They land at 10, 11 and 12, and the
					// triangle becomes [10,12,11].
					for (int i = 0;i < _tries.Count;i ++)
					{
						// After this vertex is appended its global position is Count - 1, so every
						// triangle entry whose local index is _index points here.
						if (cell._tries[i] == _index)		_tries[i] = verties.Count - 1;	//修改当前格子三角面顶点序号指针重新对应新开启当前顶点序号
					}

					_index ++;
				}

			if (_tries.Count != 0)
				foreach (int _t in _tries)
				{
					Tries.Add(_t);
				}


		}

		// Every vertex gets the same normal along -Z because the whole terrain lies in the XY
		// plane.
		Vector3[] _normals = new Vector3[verties.Count];
		for (int i = 0;i < _normals.Length;i ++)
		{
			_normals[i] = -Vector3.forward;
		}
		Vector2[] _uvs = new Vector2[verties.Count];
		for (int i = 0;i < _uvs.Length;i ++)
		{
			// UVs stretch one texture over the whole grid. With width 1 and ColumnNumbers 10, a
			// vertex at x = 5 gets u = 0.5.
			_uvs[i] = new Vector2(verties[i].x / (width * ColumnNumbers),verties[i].y / (height * RowNumber));
		}
		UpdateMesh(verties.ToArray(),Tries.ToArray(),_normals,_uvs);
	}

	//生成碰撞体格子
	private void UpdateCollistionCollider()
	{
		// Follows the same index remapping as UpdateMeshRingle, but it reads each cell's depth
		// vertex and triangle lists and writes to separate lists.
		collistionVerties.Clear();
		collistionTries.Clear();
		
		foreach (clsCell cell in Cells)
		{
			//当前格子中顶点起始序号
			int _index = 0;
			//当前格子中三角面
			System.Collections.Generic.List<int> _tries = new System.Collections.Generic.List<int>();
			
			//复制三角面数据
			foreach (int _i in cell._TriesDepth)	_tries.Add(_i);
			
			
			//循环格子顶点添加
			if (cell._vertiesDepth.Count != 0)
				foreach (Vector3 _vertex in cell._vertiesDepth)
				{
					collistionVerties.Add(_vertex);
					
					for (int i = 0;i < _tries.Count;i ++)
					{
						if (cell._TriesDepth[i] == _index)		_tries[i] = collistionVerties.Count - 1;	//修改当前格子三角面顶点序号指针重新对应新开启当前顶点序号
					}
					
					_index ++;
				}
			
			if (_tries.Count != 0)
				foreach (int _t in _tries)
				{
					collistionTries.Add(_t);
				}
		}

		// The collider object is created once, at this object's position, and is reused on later
		// calls.
		if (ColliderGameObject == null)
		{
			ColliderGameObject = new GameObject();
			ColliderGameObject.transform.position = transform.position;
		}
		MeshFilter MF = ColliderGameObject.AddComponent<MeshFilter>();
		Mesh me = new Mesh();
		me.vertices = collistionVerties.ToArray();
		me.triangles = collistionTries.ToArray();
		MF.mesh = me;
		MeshCollider MC = ColliderGameObject.AddComponent<MeshCollider>();
		MC.sharedMesh = me;
	}

	void OnGUI()
	{
		// The button only spawns a copy of testball at world (2,10,0); it leaves Cells unchanged.
		if (GUILayout.Button("RemoveCell"))
		{
			Instantiate(testball,new Vector3(2,10,0),Quaternion.identity);
		} 
	}

	//改变地形
	public void ChangeCell(int RoNo,int ColNo)
	{
		// Each Find scans the whole Cells list, so one call makes nine linear scans.
		clsCell cell = Cells.Find
			(
				delegate(clsCell m)
				{
				return m.columnNumber == ColNo && m.RowNo == RoNo;
				} 
			);

		if (cell == null)	return;
		// Returning early here also skips the mesh rebuild, so clicking an already carved cell
		// costs no geometry work.
		if (cell.cellType == (int)enumCellType.Center)	return;			//无法进行移除操作

		cell.ChangeCellType((int)enumCellType.Center);					//修改当前地形

		
		//上方地形格子
		clsCell UpCell = Cells.Find
			(
			delegate(clsCell m)
			{
				return m.columnNumber == ColNo && m.RowNo == RoNo + 1;
			} 
			);
		// Rows grow upward and columns grow rightward. The direction passed says where the
		// neighbour sits relative to the carved cell, and OutPut.GetIndex combines it with the
		// neighbour's current type to give its new type.
		if (UpCell != null)	UpCell.ChangeCellType(OutPut.GetIndex(UpCell.cellType,(int)enumCellType.Up));
		//右上方格子
		clsCell RightUpCell = Cells.Find
			(
			delegate(clsCell m)
			{
				return m.columnNumber == ColNo + 1 && m.RowNo == RoNo + 1;
			} 
			);
		if (RightUpCell != null)	RightUpCell.ChangeCellType(OutPut.GetIndex(RightUpCell.cellType,(int)enumCellType.RightUp));
		//右方格子
		clsCell RightCell = Cells.Find
			(
			delegate(clsCell m)
			{
				return m.columnNumber == ColNo + 1 && m.RowNo == RoNo;
			} 
			);
		if (RightCell != null)	RightCell.ChangeCellType(OutPut.GetIndex(RightCell.cellType,(int)enumCellType.Right));
		//右下方格子
		clsCell RightDownCell = Cells.Find
			(
			delegate(clsCell m)
			{
				return m.columnNumber == ColNo + 1 && m.RowNo == RoNo - 1;
			} 
			);
		if (RightDownCell != null)	RightDownCell.ChangeCellType(OutPut.GetIndex(RightDownCell.cellType,(int)enumCellType.RightDw));
		//下方方格子
		clsCell DownCell = Cells.Find
			(
			delegate(clsCell m)
			{
				return m.columnNumber == ColNo && m.RowNo == RoNo - 1;
			} 
			);
		if (DownCell != null)	DownCell.ChangeCellType(OutPut.GetIndex(DownCell.cellType,(int)enumCellType.Dw));
		//左下方格子
		clsCell LeftDownCell = Cells.Find
			(
			delegate(clsCell m)
			{
				return m.columnNumber == ColNo - 1 && m.RowNo == RoNo - 1;
			} 
			);
		if (LeftDownCell != null)	LeftDownCell.ChangeCellType(OutPut.GetIndex(LeftDownCell.cellType,(int)enumCellType.LefDw));
		//左方格子
		clsCell LeftCell = Cells.Find
			(
			delegate(clsCell m)
			{
				return m.columnNumber == ColNo - 1 && m.RowNo == RoNo;
			} 
			);
		if (LeftCell != null)	LeftCell.ChangeCellType(OutPut.GetIndex(LeftCell.cellType,(int)enumCellType.Left));
		//左上方格子
		clsCell LeftUpCell = Cells.Find
			(
			delegate(clsCell m)
			{
				return m.columnNumber == ColNo - 1 && m.RowNo == RoNo + 1;
			} 
			);
		if (LeftUpCell != null)	LeftUpCell.ChangeCellType(OutPut.GetIndex(LeftUpCell.cellType,(int)enumCellType.LefUp));


		// The mesh is rebuilt once, after all nine cells have their new types.
		UpdateMeshRingle();
	}

	public void DrillGrid(Vector3 pos)
	{
		int RowNo = 0;
		int ColNo = 0;
		// GetGridCordinate takes column then row, while ChangeCell takes row then column.
		GetGridCordinate(pos,ref ColNo,ref RowNo);
		ChangeCell(RowNo,ColNo);
	}

	/// <summary>
	/// Builds a single width-by-height quad split into two triangles, with full 0 to 1 UVs and no
	/// collider.
	/// </summary>
	private void CreateMesh()
	{
		//顶点
		Vector3[] _verties = new Vector3[4]
		{
			new Vector3(0,0,0),
			new Vector3(width,0,0),
			new Vector3(0,height,0),
			new Vector3(width,height,0)
		};
		
		//三角面
		int[] _tries = new int[6]
		{
			0,2,1,
			2,3,1
		};
		
		//法线
		Vector3[] _normals = new Vector3[4]
		{
			-Vector3.forward,
			-Vector3.forward,
			-Vector3.forward,
			-Vector3.forward
		};
		
		//uv
		Vector2[] _uv = new Vector2[4]
		{
			new Vector2(0,0),
			new Vector2(1,0),
			new Vector2(0,1),
			new Vector2(1,1)
		};

		MeshFilter filter = gameObject.GetComponent<MeshFilter>();
		Mesh mesh = new Mesh();
		if (filter == null)
		{
			filter = gameObject.AddComponent<MeshFilter>();
		}
		MeshRenderer mrenderer = gameObject.GetComponent<MeshRenderer>();
		if (mrenderer == null)
		{
			mrenderer = gameObject.AddComponent<MeshRenderer>();
		}
		
		mesh.vertices = _verties;
		mesh.triangles = _tries;
		mesh.normals = _normals;
		mesh.uv = _uv;
		filter.mesh = mesh;
	}

	private void UpdateMesh(Vector3[] verties,int[] tries,Vector3[] normals,Vector2[] UV)
	{
		
		MeshFilter filter = gameObject.GetComponent<MeshFilter>();
		Mesh mesh = new Mesh();
		if (filter == null)
		{
			filter = gameObject.AddComponent<MeshFilter>();
		}
		MeshRenderer mrenderer = gameObject.GetComponent<MeshRenderer>();
		if (mrenderer == null)
		{
			mrenderer = gameObject.AddComponent<MeshRenderer>();
		}
		// Components are added on demand, so the first rebuild works on a bare GameObject.
		MeshCollider mcollider = gameObject.GetComponent<MeshCollider>();
		if (mcollider == null)
		{
			mcollider = gameObject.AddComponent<MeshCollider>();
		}
		filter.mesh = null;
		mesh.vertices = verties;
		mesh.triangles = tries;
		mesh.normals = normals;
		mesh.uv = UV;
		filter.mesh = mesh;
		// The collider shares the render mesh, so the raycast in Update always tests against the
		// current carved shape.
		mcollider.sharedMesh = mesh;
	}




	public void Update () 
	{
		//录像测试
		if (isNotTouch) return;



		Vector2 InputPos;
		if (Input.GetMouseButton(0) || Input.touchCount != 0)
		{
			// A touch position takes priority over the mouse position.
			if (Input.touchCount != 0)
			InputPos = Input.GetTouch(0).position;
			else
			InputPos = Input.mousePosition;
		}
		else
		{
			return;
		}
		
		//检查是否点击到地形
		Ray _ray = Camera.mainCamera.ScreenPointToRay(InputPos);
		RaycastHit _outInfo;
		// Only this object's own collider is tested, so other colliders in the scene cannot block
		// or absorb the pick.
		if (this.collider.Raycast(_ray,out _outInfo,Mathf.Infinity))
		{
			Vector3 cor = _outInfo.point - transform.position;
			int ColNo = Mathf.FloorToInt(cor.x/width);
			// Example: a hit offset of (2.5, 1.2) with width 1 gives column 2 and row 1. The carve
			// below still requires GetMouseButton(0).
			int RowNO = Mathf.FloorToInt(cor.y/width);
			if (Input.GetMouseButton(0))
			{
				ChangeCell(RowNO,ColNo);
			}
		}
	}


	#region 网格操作
	//获得位置所在的网格坐标
	public void GetGridCordinate(Vector3 Pos,ref int ColNo,ref int RowNo)
	{
		Vector3 cor = Pos - transform.position;
		int ConNo = Mathf.FloorToInt(cor.x/width);
		// A point left of or below the transform floors to a negative index. Such an index matches
		// no cell, so ChangeCell and GetIndex stop early.
		int RoNo = Mathf.FloorToInt(cor.y/width);
		RowNo = RoNo;
		ColNo = ConNo;
	}
	//获得指定网格的位置
	public Vector3 GetPoastion(int RowNo,int ColNo)
	{
		// Returns the world position of the cell's lower-left corner. For example, row 2, column 3
		// and width 1 give the transform position plus (3,2,0).
		Vector3 pos = new Vector3(ColNo * width,RowNo * width,0);
		
		return pos + transform.position;
	}
	//生成地形网格
	public void GenerateGrid()
	{
		Cells.Clear();
		// Cells are added row by row, so a cell's list position is row * ColumnNumbers + column.
		for (int i = 0;i < RowNumber;i ++)
		{
			for (int j = 0;j < ColumnNumbers;j ++)
			{
				// Every new cell starts with the same type value. The mesh is then rebuilt at once
				// so the new grid shows.
				clsCell cell = new clsCell(i,j,15,width);
				Cells.Add(cell);
			}
		}
		UpdateMeshRingle();
	}
	#endregion


	public int GetIndex(Vector3 pos)
	{
		int __RowNo = 0;
		int __ColNo = 0;
		GetGridCordinate(pos,ref __ColNo,ref __RowNo);
		clsCell cell = Cells.Find
			(
				delegate(clsCell m)
				{
				return m.columnNumber == __ColNo && m.RowNo == __RowNo;
				} 
			);
		// Returns -1 for a position outside the grid, which no cell's cellType is compared against
		// here.
		if (cell == null)	return -1;

		return cell.cellType;
	}
}
