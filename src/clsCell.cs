using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using LitJson;
using Ionic.Zlib;

/// <summary>
/// One square grid cell turned into flat triangles by its cut type; a cell covers
/// columnNumber..columnNumber+1 by RowNo..RowNo+1 in ScaleValue units, and corners and edge
/// midpoints are the only vertices used.
/// </summary>
[System.Serializable]
public class clsCell
{
    public int RowNo = 0;
    public int columnNumber = 0;
    /// <summary>
    /// Defaults to 15, which C15 builds as the full square.
    /// </summary>
    public int cellType = 15;
    public float ScaleValue = 1;
    /// <summary>
    /// Vertices of the flat shape; indices in _tries point into this list, three per triangle.
    /// </summary>
    public List<Vector3> _verties = new List<Vector3>();
    public List<int> _tries = new List<int>();
    /// <summary>
    /// Filled only by GenerateExtrudeMesh, so only a type 15 cell gets side walls here.
    /// </summary>
    public List<Vector3> _vertiesDepth = new List<Vector3>();
    public List<int> _TriesDepth = new List<int>();
    /// <summary>
    /// Fields are set before setDataPoint so the vertices use this cell's row, column and scale.
    /// </summary>
    public clsCell(int _RowNo, int _ColumNo,int CellType, float _ScaleValue)
    {
        ScaleValue = _ScaleValue;
        RowNo = _RowNo;
        columnNumber = _ColumNo;
        cellType = CellType;
        setDataPoint();
        
    }
    /// <summary>
    /// Parameterless constructor builds no geometry; setDataPoint or ChangeCellType must run before
    /// the lists are read.
    /// </summary>
    public clsCell()
    {

    }

    /// <summary>
    /// Rebuilds the geometry for the new type; a type with no case leaves the old vertices and
    /// triangles in place.
    /// </summary>
    public void ChangeCellType(int _cellType)
    {
        cellType = _cellType;
        setDataPoint();
    }
    /// <summary>
    /// Maps cellType 0..15 to one shape builder; each builder replaces _verties and _tries
    /// outright.
    /// </summary>
    public void setDataPoint()
    {
        
        switch (cellType)
        {
            // Type 0 empties the flat shape but leaves _vertiesDepth and _TriesDepth as they were.
            case 0:
                {
                    _verties.Clear();
                    _tries.Clear();
                    break;
                }
            case 1:
                {
                    C1();
                    break;
                }
            case 2:
                {
                    C2();
                    break;
                }
            case 3:
                {
                    C3();
                    break;
                }
            case 4:
                {
                    C4();
                    break;
                }
            case 5:
                {
                    C5();
                    break;
                }
            case 6:
                {
                    C6();
                    break;
                }
            case 7:
                {
                    C7();
                    break;
                }
            case 8:
                {
                    C8();
                    break;
                }
            case 9:
                {
                    C9();
                    break;
                }
            case 10:
                {
                    C10();
                    break;
                }
            case 11:
                {
                    C11();
                    break;
                }
            case 12:
                {
                    C12();
                    break;
                }
            case 13:
                {
                    C13();
                    break;
                }
            case 14:
                {
                    C14();
                    break;
                }
            case 15:
                {
                    C15();
                    break;

                }
            // Unknown types change nothing, so the previous shape stays.
            default:
                {
                    break;
                }
        }
    }
    /// <summary>
    /// Single corner triangle; with ScaleValue 2, column 1 and row 0 the points are (2,1), (2,2)
    /// and (3,2).
    /// </summary>
    void C1()
    {

        //A = ScaleValue * columnNumber, ScaleValue/2 + ScaleValue * RowNo, 0,
        //B = ScaleValue * columnNumber, ScaleValue + ScaleValue * RowNo, 0,
        //C = ScaleValue/2 + ScaleValue * columnNumber, ScaleValue + ScaleValue * RowNo, 0,

        Vector3[] vertss = new Vector3[]{

        new Vector3 (ScaleValue * columnNumber,ScaleValue/2 + ScaleValue * RowNo,0),
        new Vector3 (ScaleValue * columnNumber,ScaleValue + ScaleValue * RowNo,0),
        new Vector3 (ScaleValue/2 + ScaleValue * columnNumber,ScaleValue + ScaleValue * RowNo,0),
        };
        int[] tries = new int[] { 0, 1, 2, };
        _verties = vertss.ToList();
        _tries = tries.ToList();
    }
    void C2()
    {
        //A = ScaleValue + ScaleValue * columnNumber, ScaleValue/2+ScaleValue*RowNo, 0,
        //B = ScaleValue / 2 + ScaleValue * columnNumber, ScaleValue + ScaleValue * RowNo, 0,
        //C = ScaleValue + ScaleValue*columnNumber, ScaleValue + ScaleValue*RowNo, 0,
        Vector3[] vertss = new Vector3[]{

        new Vector3 (ScaleValue + ScaleValue * columnNumber,ScaleValue/2 + ScaleValue * RowNo,0),
        new Vector3 (ScaleValue/2 + ScaleValue * columnNumber,ScaleValue + ScaleValue * RowNo,0),
        new Vector3 (ScaleValue + ScaleValue * columnNumber,ScaleValue + ScaleValue * RowNo,0),
        };
        int[] tries = new int[] { 0, 1, 2, };
        _verties = vertss.ToList();
        _tries = tries.ToList();
    }
    void C3()
    {
        //A = ScaleValue * columnNumber, ScaleValue / 2 + ScaleValue * RowNo, 0,
        //C = ScaleValue + ScaleValue * columnNumber, ScaleValue/2+ScaleValue*RowNo, 0,
        //B = ScaleValue * columnNumber, ScaleValue + ScaleValue * RowNo, 0,
        //D = ScaleValue + ScaleValue * columnNumber, ScaleValue + ScaleValue * RowNo, 0,

        Vector3[] vertss = new Vector3[]{

        new Vector3 (ScaleValue * columnNumber,ScaleValue/2 + ScaleValue * RowNo,0),
        new Vector3 (ScaleValue + ScaleValue * columnNumber,ScaleValue/2 + ScaleValue * RowNo,0),
        new Vector3 (ScaleValue * columnNumber,ScaleValue + ScaleValue * RowNo,0),
        new Vector3 (ScaleValue + ScaleValue * columnNumber,ScaleValue + ScaleValue * RowNo,0),
        };
        // Two triangles A-B-C and B-D-C span the half of the cell from the mid row to the top row.
        int[] tries = new int[] { 0,2,1,2,3,1 };
        _verties = vertss.ToList();
        _tries = tries.ToList();

    }
    void C4()
    {
        //A = ScaleValue / 2 + ScaleValue * columnNumber,ScaleValue * RowNo, 0,
        // B = ScaleValue + ScaleValue * columnNumber, ScaleValue * RowNo, 0,
        // C = ScaleValue + ScaleValue * columnNumber, ScaleValue / 2 + ScaleValue * RowNo, 0,
        Vector3[] vertss = new Vector3[]{

        new Vector3 (ScaleValue/2 + ScaleValue * columnNumber,ScaleValue * RowNo,0),
        new Vector3 (ScaleValue + ScaleValue * columnNumber, ScaleValue * RowNo,0),
        new Vector3 (ScaleValue + ScaleValue * columnNumber, ScaleValue/2 + ScaleValue * RowNo,0),
        
        };
        int[] tries = new int[] { 0, 2, 1 };
        _verties = vertss.ToList();
        _tries = tries.ToList();
    }
    void C5()
    {

        //A = ScaleValue/2 + ScaleValue * columnNumber, ScaleValue * RowNo, 0,
        //B = ScaleValue + ScaleValue * columnNumber, ScaleValue * RowNo, 0,
        //C = ScaleValue * columnNumber, ScaleValue/2 + ScaleValue * RowNo, 0,
        //D = ScaleValue + ScaleValue * columnNumber, ScaleValue / 2 + ScaleValue * RowNo, 0,
        //E = ScaleValue * columnNumber, ScaleValue + ScaleValue * RowNo, 0,
        //F = ScaleValue / 2 + ScaleValue * columnNumber, ScaleValue + ScaleValue * RowNo, 0,
        Vector3[] vertss = new Vector3[]{

        new Vector3 (ScaleValue/2 + ScaleValue * columnNumber,ScaleValue * RowNo,0),
        new Vector3 (ScaleValue + ScaleValue * columnNumber, ScaleValue * RowNo,0),
        new Vector3 (ScaleValue * columnNumber,ScaleValue/2 + ScaleValue * RowNo,0),
        new Vector3 (ScaleValue + ScaleValue * columnNumber,ScaleValue/2 + ScaleValue * RowNo,0),
        new Vector3 (ScaleValue * columnNumber,ScaleValue + ScaleValue * RowNo,0),
        new Vector3 (ScaleValue/2 + ScaleValue * columnNumber,ScaleValue + ScaleValue * RowNo,0),
        
        };
        // Four triangles fill a six-sided shape that leaves two opposite corner triangles
        // uncovered.
        int[] tries = new int[] { 0, 3, 1,
                                            2, 3, 0,
                                            2, 4, 5,
                                            2, 5, 3
        };
        _verties = vertss.ToList();
        _tries = tries.ToList();


    }
    void C6()
    {
        //A = ScaleValue/2 + ScaleValue * columnNumber, ScaleValue * RowNo, 0,
        //B = ScaleValue + ScaleValue * columnNumber, ScaleValue * RowNo, 0,  
        //C = ScaleValue /2 + ScaleValue*columnNumber,ScaleValue+ScaleValue*RowNo,0,
        //D = ScaleValue+ScaleValue*columnNumber,ScaleValue+ScaleValue*RowNo,

        Vector3[] vertss = new Vector3[]{
        new Vector3 (ScaleValue/2 + ScaleValue * columnNumber,ScaleValue * RowNo,0),
        new Vector3 (ScaleValue + ScaleValue * columnNumber, ScaleValue * RowNo,0),
        new Vector3 (ScaleValue /2 + ScaleValue*columnNumber,ScaleValue+ScaleValue*RowNo,0),
        new Vector3 (ScaleValue+ScaleValue*columnNumber,ScaleValue+ScaleValue*RowNo),

        };
        int[] tries = new int[] { 0, 2, 1,
                                       2, 3, 1
        };
        _verties = vertss.ToList();
        _tries = tries.ToList();

    }
    void C7()
    {
        //A = ScaleValue / 2 + ScaleValue * columnNumber, ScaleValue * RowNo, 0,
        //B = ScaleValue + ScaleValue * columnNumber, ScaleValue * RowNo, 0,
        //C = ScaleValue * columnNumber, ScaleValue / 2 + ScaleValue * RowNo, 0,
        //D = ScaleValue * columnNumber, ScaleValue + ScaleValue * RowNo, 0,
        //E = ScaleValue + ScaleValue * columnNumber, ScaleValue + ScaleValue * RowNo,

        Vector3[] vertss = new Vector3[]{
        new Vector3 (ScaleValue/2 + ScaleValue * columnNumber,ScaleValue * RowNo,0),
        new Vector3 (ScaleValue + ScaleValue * columnNumber, ScaleValue * RowNo,0),
        new Vector3 (ScaleValue * columnNumber,ScaleValue/2 + ScaleValue * RowNo,0),
        new Vector3 (ScaleValue * columnNumber,ScaleValue + ScaleValue * RowNo,0),
        new Vector3 (ScaleValue+ScaleValue * columnNumber,ScaleValue+ScaleValue * RowNo)

        };
        int[] tries = new int[] { 0, 4, 1,
                                       2,4, 0,
                                       2, 3, 4
        };
        _verties = vertss.ToList();
        _tries = tries.ToList();


    }
    void C8()
    {
        //A = ScaleValue * columnNumber ,ScaleValue * RowNo, 0,
        //B = ScaleValue/2 +ScaleValue*columnNumber,ScaleValue*RowNo,0
        //C = ScaleValue * columnNumber, ScaleValue / 2 + ScaleValue * RowNo,0,

        Vector3[] vertss = new Vector3[]{
        new Vector3 (ScaleValue * columnNumber,ScaleValue * RowNo,0),
        new Vector3 (ScaleValue/2 +ScaleValue*columnNumber,ScaleValue*RowNo,0),
        new Vector3 (ScaleValue * columnNumber, ScaleValue / 2 + ScaleValue * RowNo,0),
        };
        int[] tries = new int[] { 0, 2, 1};
        _verties = vertss.ToList();
        _tries = tries.ToList();

    }
    void C9()
    {

        //A = ScaleValue * columnNumber, ScaleValue * RowNo, 0,
        //B = ScaleValue / 2 + ScaleValue * columnNumber, ScaleValue * RowNo, 0,
        //C = ScaleValue * columnNumber, ScaleValue + ScaleValue * RowNo,0,
        //D = ScaleValue / 2 + ScaleValue * columnNumber, ScaleValue + ScaleValue * RowNo,

        Vector3[] vertss = new Vector3[]{
        new Vector3 (ScaleValue * columnNumber,ScaleValue * RowNo,0),
        new Vector3 (ScaleValue /2 + ScaleValue * columnNumber,ScaleValue * RowNo,0),
        new Vector3 (ScaleValue * columnNumber,ScaleValue + ScaleValue * RowNo,0),
        new Vector3 (ScaleValue/2 + ScaleValue * columnNumber,ScaleValue + ScaleValue * RowNo)
        };
        int[] tries = new int[] { 0,2,1,2,3,1
        };
        _verties = vertss.ToList();
        _tries = tries.ToList();
    }
    void C10()
    {
        //A = ScaleValue * columnNumber, ScaleValue * RowNo, 0,
        //B = ScaleValue / 2 + ScaleValue * columnNumber, ScaleValue * RowNo, 0,        //C = ScaleValue *columnNumber, ScaleValue /2 + ScaleValue*RowNo,0,        //D = ScaleValue + ScaleValue * columnNumber,ScaleValue /2 + ScaleValue*RowNo,0,        //E = ScaleValue/2 + ScaleValue*columnNumber,ScaleValue + ScaleValue*RowNo,0,        //F = ScaleValue + ScaleValue*columnNumber, ScaleValue + ScaleValue*RowNo,0,
        Vector3[] vertss = new Vector3[]{
        new Vector3 (ScaleValue  *columnNumber,       ScaleValue  *RowNo,0),
        new Vector3 (ScaleValue/2+ScaleValue*columnNumber,ScaleValue*RowNo,0),
        new Vector3 (ScaleValue*columnNumber,ScaleValue/2+ ScaleValue*RowNo,0),
        new Vector3 (ScaleValue + ScaleValue * columnNumber,ScaleValue/2 + ScaleValue*RowNo,0),
        new Vector3 (ScaleValue/2 + ScaleValue*columnNumber,ScaleValue + ScaleValue*RowNo,0),
        new Vector3 (ScaleValue + ScaleValue*columnNumber, ScaleValue + ScaleValue*RowNo,0),
        };
        // Four triangles fill the cell minus the two corner triangles cut at the edge midpoints.
        int[] tries = new int[] { 0,2,1,
            2,3,1,
            2,4,3,
            4,5,3
        };
        _verties = vertss.ToList();
        _tries = tries.ToList();
    }

    void C11()
    {
        // A = ScaleValue * columnNumber, ScaleValue * RowNo, 0,
        // B = ScaleValue / 2 + ScaleValue * columnNumber, ScaleValue * RowNo, 0,
        // C = ScaleValue + ScaleValue * columnNumber, ScaleValue / 2 + ScaleValue * RowNo, 0,
        // D = ScaleValue * columnNumber, ScaleValue + ScaleValue * RowNo, 0,
        // E = ScaleValue + ScaleValue * columnNumber, ScaleValue + ScaleValue * RowNo,
        Vector3[] vertss = new Vector3[]{
        new Vector3 (ScaleValue * columnNumber,                  ScaleValue * RowNo,0),
        new Vector3 (ScaleValue/2 + ScaleValue * columnNumber,   ScaleValue * RowNo,0),
        new Vector3 (ScaleValue + ScaleValue * columnNumber,     ScaleValue/2 + ScaleValue * RowNo,0),
        new Vector3 (ScaleValue * columnNumber,                  ScaleValue + ScaleValue  * RowNo,0),
        new Vector3 (ScaleValue + ScaleValue * columnNumber,     ScaleValue + ScaleValue * RowNo)
        };
        int[] tries = new int[] { 0,3,1,
            3,2,1,
        3,4,2
        };
        _verties = vertss.ToList();
        _tries = tries.ToList();


    }
    void C12()
    {
        //A = ScaleValue * columnNumber, ScaleValue * RowNo, 0,
        //B = ScaleValue + ScaleValue * columnNumber, ScaleValue * RowNo, 0,
        //C = ScaleValue * columnNumber, ScaleValue / 2 + ScaleValue * RowNo, 0,
        //D = ScaleValue + ScaleValue * columnNumber, ScaleValue / 2 + ScaleValue * RowNo, 0,

        Vector3[] vertss = new Vector3[]{
        new Vector3 (ScaleValue * columnNumber,ScaleValue * RowNo,0),
        new Vector3 (ScaleValue + ScaleValue * columnNumber, ScaleValue * RowNo,0),
        new Vector3 (ScaleValue * columnNumber,ScaleValue/2 + ScaleValue * RowNo,0),
        new Vector3 (ScaleValue + ScaleValue * columnNumber,ScaleValue/2 + ScaleValue * RowNo,0)
        };
        int[] tries = new int[] { 0,2,1,
                                        2,3,1
        };
        _verties = vertss.ToList();
        _tries = tries.ToList();
    }
    void C13()
    {
        //A = ScaleValue * columnNumber, ScaleValue * RowNo, 0,
        //B = ScaleValue + ScaleValue * columnNumber, ScaleValue * RowNo,
        //C = ScaleValue + ScaleValue * columnNumber, ScaleValue / 2 + ScaleValue * RowNo, 0,
        // D = ScaleValue * columnNumber, ScaleValue + ScaleValue * RowNo, 0,
        // E = ScaleValue / 2 + ScaleValue * columnNumber, ScaleValue + ScaleValue * RowNo, 0,
        Vector3[] vertss = new Vector3[]{
        new Vector3 (ScaleValue * columnNumber,ScaleValue * RowNo,0),
        new Vector3 (ScaleValue + ScaleValue * columnNumber, ScaleValue * RowNo),
        new Vector3 (ScaleValue + ScaleValue * columnNumber,ScaleValue/2 + ScaleValue * RowNo,0),
        new Vector3 (ScaleValue * columnNumber,ScaleValue + ScaleValue * RowNo,0),
        new Vector3 (ScaleValue/2 + ScaleValue * columnNumber,ScaleValue + ScaleValue * RowNo,0)

        };
        int[] tries = new int[] { 0,2,1,
                                    2,0,4,
                                    4,0,3
        };
        _verties = vertss.ToList();
        _tries = tries.ToList();
    }
    void C14()
    {
        //A = ScaleValue * columnNumber, ScaleValue * RowNo, 0,
        //B = ScaleValue + ScaleValue * columnNumber, ScaleValue * RowNo, 0,
        //C = ScaleValue * columnNumber, ScaleValue / 2 + ScaleValue * RowNo, 0,
        //D = ScaleValue / 2 + ScaleValue * columnNumber, ScaleValue + ScaleValue * RowNo,
        //E = ScaleValue + ScaleValue * columnNumber, ScaleValue + ScaleValue * RowNo,
        Vector3[] vertss = new Vector3[]{
        new Vector3 (ScaleValue * columnNumber,ScaleValue * RowNo,0),
        new Vector3 (ScaleValue + ScaleValue * columnNumber, ScaleValue * RowNo,0),
        new Vector3 (ScaleValue * columnNumber,ScaleValue/2 + ScaleValue * RowNo,0),
        new Vector3 (ScaleValue/2 + ScaleValue * columnNumber,ScaleValue + ScaleValue * RowNo,0),
        new Vector3 (ScaleValue + ScaleValue * columnNumber,ScaleValue + ScaleValue * RowNo)
        };
        int[] tries = new int[] { 0,2,1,
                                    2,3,1,
                                    3,4,1
        };
        _verties = vertss.ToList();
        _tries = tries.ToList();
    }
    /// <summary>
    /// Full square: two triangles over all four corners, then the side walls are built.
    /// </summary>
    void C15()
    {
        //A = ScaleValue * columnNumber, ScaleValue * RowNo, 0,
        // B = ScaleValue + ScaleValue * columnNumber, ScaleValue * RowNo,0,
        // C = ScaleValue * columnNumber, ScaleValue + ScaleValue * RowNo, 0,
        // D = ScaleValue + ScaleValue * columnNumber, ScaleValue + ScaleValue * RowNo, 0,

        Vector3[] vertss = new Vector3[]{
        new Vector3 (ScaleValue * columnNumber,ScaleValue * RowNo,0),
        new Vector3 (ScaleValue + ScaleValue * columnNumber, ScaleValue * RowNo,0),
        new Vector3 (ScaleValue * columnNumber,ScaleValue + ScaleValue * RowNo,0),
        new Vector3 (ScaleValue + ScaleValue * columnNumber,ScaleValue + ScaleValue * RowNo,0)
        };
        int[] tries = new int[] { 0,2,1,
                                    2,3,1
        };
        _verties = vertss.ToList();
        _tries = tries.ToList();
        // Only this type calls GenerateExtrudeMesh, so the other types keep whatever depth data
        // they held.
        GenerateExtrudeMesh();
    }
    /// <summary>
    /// Builds side walls: a second copy of the outline is pushed 1 unit along +z, and each outer
    /// edge is joined to its copy with two triangles.
    /// </summary>
    void GenerateExtrudeMesh()
    {
        _vertiesDepth.Clear();
        _TriesDepth.Clear();
        // Index offset from a front vertex to its back copy; with 4 vertices, vertex 2 pairs with
        // vertex 6.
        int length = _verties.Count;
        foreach (Vector3 v in _verties)
        {
            _vertiesDepth.Add(v);
        }

        foreach (Vector3 v in _verties)
        {

            _vertiesDepth.Add(v + new Vector3(0, 0, 1));
        }

        // Holds directed edges as (from, to); an edge shared by two triangles shows up once in
        // each direction, so both cancel and only outline edges remain.
        List<Vector2>ints = new List<Vector2>();
        // Integer division ignores a trailing incomplete triangle.
        for (int i =0; i<_tries.Count/3; i++)
        {
            int index = i * 3;
            int v1 = _tries[index];
            int v2 = _tries[index + 1];
            int v3 = _tries[index + 2];
            Vector2 p1 = new Vector2(v1, v2);
            Vector2 p2 = new Vector2(v2, v3);
            Vector2 p3 = new Vector2(v3, v1);

            // Finding the reverse edge means an inner edge shared with a neighbouring triangle, so
            // it is dropped rather than walled.
            if (ints.Exists(m => m == new Vector2(p1.y, p1.x)))
            {
                ints.Remove(new Vector2(p1.y, p1.x));
            }
            else
            {
                ints.Add(p1);
            }
            if (ints.Exists(m => m == new Vector2(p2.y, p2.x)))
            {
                ints.Remove(new Vector2(p2.y, p2.x));
            }
            else
            {
                ints.Add(p2);
            }
            if (ints.Exists(m => m == new Vector2(p3.y, p3.x)))
            {
                ints.Remove(new Vector2(p3.y, p3.x));
            }
            else
            {
                ints.Add(p3);
            }


        }
        // Each remaining edge (x,y) becomes the quad x, y, y', x' where ' means +length, written
        // as triangles x-y-y' and y'-x'-x.
        foreach (Vector2 v in ints)
        {
            // Values are whole vertex indices held as floats, so flooring returns them unchanged.
            _TriesDepth.Add(Mathf.FloorToInt(v.x));
            _TriesDepth.Add(Mathf.FloorToInt(v.y));
            _TriesDepth.Add(Mathf.FloorToInt(v.y + length));
            _TriesDepth.Add(Mathf.FloorToInt(v.y + length));
            _TriesDepth.Add(Mathf.FloorToInt(v.x + length));
            _TriesDepth.Add(Mathf.FloorToInt(v.x));
        }


    }
}

/// <summary>
/// Deep copy of a list whose items implement ICloneable; each item is cloned, not shared.
/// </summary>
static class Extensions
{
    public static IList<T> Clone<T>(this IList<T> listToClone) where T : ICloneable
    {
        return listToClone.Select(item => (T)item.Clone()).ToList();
    }
}
