/*
 * Builds a graph from a level's buttons and uses backtracking to search for a path that visits
 * every button once, starting from the first button. Start maps each button's local position to a
 * cell of a 9×7 grid and numbers occupied cells by sibling index plus one. It counts those cells
 * into n and fills the adjacency matrix A from four-way neighbours. KhoiTao seeds the path with
 * vertex D, then GGTT runs Try. Try is capped at numerTry calls and logs the first complete path,
 * or the partial path where the cap is hit, as a dash-separated hint.
 */
using System.Collections.Generic;
using UnityEngine;

public class TT : MonoBehaviour
{
    private int D;
    private int n;
    private int countTT;
    private int[] DanhDau;
    private int[] L;

    public int indexLevelChoose;
    public Transform transGrid;

    /// <summary>
    /// Adjacency matrix over 0-based vertex numbers: A[u, v] is 1 when the two cells sit side by
    /// side, and both cells set their entry, so it is symmetric.
    /// </summary>
    int[,] A;
    /// <summary>
    /// A cell's value is its button's sibling index plus one, so 0 marks an empty cell.
    /// </summary>
    private int[,] A_Start = new int[9, 7];
    int indexB;
    /// <summary>
    /// Begins with the start vertex 0 because the path log only appends positions 1 onward; a path
    /// 0, 2, 1 yields "0-2-1-".
    /// </summary>
    string hint = "0-";
    int Dem;
    bool isInFirst = false;

    /// <summary>
    /// Budget of Try calls; once countTT exceeds it, every further call logs and returns without
    /// searching.
    /// </summary>
    public int numerTry;

    public Transform transBtn;

    public List<GameObject> TransBtnArray = new List<GameObject>();

    public int[,] InputMath = new int[9, 7];
    public GameObject[,] InputObjMath=new GameObject[9,7];

    private Info info;
    /// <summary>
    /// Scratch grid coordinates, overwritten by each position conversion.
    /// </summary>
    public struct Info
    {
        public int iIndex;
        public int jIndex;
        public int value;
    }

    void Start()
    {
        GameObject obj = Instantiate(Manager.Instance.objLevel[indexLevelChoose - 1], transBtn.position, Quaternion.identity, transGrid);

        for (int i = 0; i < transBtn.GetChild(0).childCount; i++)
        {
            TransBtnArray.Add(transBtn.GetChild(0).GetChild(i).gameObject);
        }

        for (int i = 0; i < TransBtnArray.Count; i++)
        {
            ConvertPositionToArray(TransBtnArray[i].transform.localPosition.x, TransBtnArray[i].transform.localPosition.y, TransBtnArray[i]);
        }

        //--------------Ket noi-------------//

        for (int i = 0; i < InputObjMath.GetLength(0); i++)
        {
            for (int j = 0; j < InputObjMath.GetLength(1); j++)
            {
                if (InputObjMath[i, j] != null)
                {
                    // Assumes each button lands in its own cell, so values run from 1 to n and fit
                    // A after subtracting one.
                    A_Start[i, j] = InputObjMath[i, j].transform.GetSiblingIndex() + 1;
                }
            }
        }

        for (int i = 0; i < A_Start.GetLength(0); i++)
        {
            for (int j = 0; j < A_Start.GetLength(1); j++)
            {
                if(A_Start[i,j]!=0)
                    n++;
            }
        }

        // The search starts at vertex 0, the button with sibling index 0.
        D = 0;
        A = new int[n, n];
      
        SetNumerFor_A_Start_To_A();
        KhoiTao();
        GGTT();
    }
    

    #region Thuat toan

    public void GGTT()
    {
        
        Try(1);
        // Dem stays 0 only when the search finished within the budget without a full path, because
        // hitting the cap also logs and counts.
        if(Dem==0)
            Debug.Log("KC");
    }

    void SetNumerFor_A_Start_To_A()
    {
        for (int i = 0; i < A_Start.GetLength(0); i++)
        {
            for (int j = 0; j < A_Start.GetLength(1); j++)
            {
                if (A_Start[i, j] != 0)
                {
                    //up                   
                    indexB = CheckElementUp(i, j);
                    // indexB is the neighbour's 1-based number; subtracting one on both sides
                    // gives matrix indices.
                    if (indexB != -1)
                        A[A_Start[i, j] - 1, indexB - 1] = 1;
                    //down
                    indexB = CheckElementDown(i, j);
                    if (indexB != -1)
                        A[A_Start[i, j] - 1, indexB - 1] = 1;

                    //left
                    indexB = CheckElementLeft(i, j);
                    if (indexB != -1)
                        A[A_Start[i, j] - 1, indexB - 1] = 1;

                    //right                  
                    indexB = CheckElementRight(i, j);
                    if (indexB != -1)
                        A[A_Start[i, j] - 1, indexB - 1] = 1;

                }
            }
        }
    }

    /// <summary>
    /// Returns the left neighbour's 1-based number, or -1 when that cell is off the grid or empty;
    /// the other three checks do the same for their direction.
    /// </summary>
    int CheckElementLeft(int i, int j)
    {
        int index = -1;
        if (j - 1 >= 0 && A_Start[i, j - 1] != 0)
        {
            index = A_Start[i, j - 1];
        }
        
        return index;
    }

    int CheckElementRight(int i, int j)
    {
        int index = -1;
        if (j+1 < A_Start.GetLength(1) && A_Start[i, j + 1] != 0)
        {
            index = A_Start[i, j + 1];
        }
        return index;
    }

    int CheckElementUp(int i, int j)
    {
        int index = -1;
        if (i - 1 >= 0 && A_Start[i-1, j] != 0)
        {
            index = A_Start[i-1 , j ];
        }
        return index;
    }

    int CheckElementDown(int i, int j)
    {
        int index = -1;
        if (i + 1 < A_Start.GetLength(0) && A_Start[ i + 1, j] != 0)
        {
            index = A_Start[ i + 1, j ];
        }
        return index;
    }

    void KhoiTao()
    {
        DanhDau = new int[n];
        L = new int[n];
        for(int i = 0; i < n; i++)
        {
            // canh chua duoc danh dau
            DanhDau[i] = 0;

            // khoi gan nhan cho moi dinh la so 0
            L[i] = 0;
        }
        // duyet dinh D nen dinh da duoc danh dau
        DanhDau[D] = 1;

        // cho luon dinh D nam o dinh trong duong di
        L[0] = D;

    }

    #endregion

    #region In
    void InDuongDi(int Dinh)
    {
        // Only the first call builds and logs the hint, so later complete paths are not recorded.
        if(!isInFirst)
        {
            isInFirst = true;
            Dem++;
            for (int i = 1; i < Dinh; i++)
            {
                hint += L[i] + "-";
            }
            Debug.Log(hint);
        }

        // Early warning: with numerTry 10000 it fires once countTT passes 9500.
        if(countTT>numerTry-500)
        {
            Debug.Log("xxx___"+countTT);
            Debug.Log("Thêm số Try ngay");
        }
        else
        {
            Debug.Log("xxx___" + countTT);
        }
                
    }

    #endregion

    #region Quay_Lui
    /// <summary>
    /// Dinh is how many vertices L already holds; L[0..Dinh-1] is the current path and DanhDau
    /// marks them. Dinh == n means every vertex is placed. The search does not stop at the first
    /// full path and keeps exploring until all branches are tried or the budget is spent.
    /// </summary>
    void Try(int Dinh)
    {
        
        countTT++;
        if (countTT > numerTry)
        {
            InDuongDi(Dinh);
            return;
        }

        // tim 1 dinh de di tiep
        if (Dinh == n)
        {
            // in duong di
            InDuongDi(Dinh);
        }
        else
        {
            for (int i = 0; i < n; i++)
            {
                // tu dinh L[Dinh - 1], xem dinh j
                // neu co duong di va canh ma chua danh dau
                if ((A[L[Dinh - 1], i] > 0) && DanhDau[i] == 0)
                {
                    // danh dau dinh nay
                    L[Dinh] = i;
                    // danh dau la da di qua dinh j
                    DanhDau[i] = 1;
                    Try(Dinh + 1);
                    // quay lui
                    L[Dinh] = 0;
                    DanhDau[i] = 0;
                }
            }
        }

    }
#endregion

    void ConvertPositionToArray(float x, float y, GameObject obj)
    {
        // Truncation maps local x from -3 to 3 and y from 4.5 down to -3.5 onto column and row:
        // (0, 0) gives row 4, column 3, and (3, -3.5) gives row 8, column 6. Positions that map
        // past row 8 or column 6 throw on the 9×7 arrays.
        info.iIndex = (int)Mathf.Abs(4.5f - y);
        info.jIndex = (int)Mathf.Abs(-3 - x);
        // A second button in the same cell overwrites the first.
        InputMath[info.iIndex, info.jIndex] = 1;
        InputObjMath[info.iIndex, info.jIndex] = obj;
    }

    /// <summary>
    /// Returns the direction code of the neighbour cell holding obj, or -1 if none. Checks run
    /// left, right, up, down and each later match overrides the earlier ones, so down wins when
    /// several match.
    /// </summary>
    int CheckElement4Beside(float x, float y, GameObject obj)
    {
        int index = -1;
        info.iIndex = (int)Mathf.Abs(4.5f - y);
        info.jIndex = (int)Mathf.Abs(-3 - x);

        if (info.jIndex - 1 >= 0 && InputObjMath[info.iIndex, info.jIndex - 1] == obj)
        {
            index = 0; //left
        }

        if (info.jIndex + 1 <= 6 && InputObjMath[info.iIndex, info.jIndex + 1] == obj)
        {
            index = 1; //right
        }

        if (info.iIndex - 1 >= 0 && InputObjMath[info.iIndex - 1, info.jIndex] == obj)
        {
            index = 2; //up
        }
        if (info.iIndex + 1 <= 8 && InputObjMath[info.iIndex + 1, info.jIndex] == obj)
        {
            index = 3; //down
        }

        return index;
    }
}
