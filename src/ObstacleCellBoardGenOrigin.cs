/*
 * Editor tool, run from Odin inspector buttons, that builds a grid board. A new parent named
 * BoardName holds a "Cells" container with CreateRows by CreateColumns kinematic copies of the
 * Cell prefab, each named Cellname plus a running index. Cells are laid out from the world origin,
 * and only after the container is parented is the board moved to BoardGenPos, carrying the whole
 * grid with it. CreateBoardCell sizes cells from CellSize, while CreateCustomBoardCell fits them
 * into BoardWidth with a gap set by ObsInterval.
 */
using UnityEngine;
using Sirenix.OdinInspector;
public class ObstacleCellBoardGenOrigin : MonoBehaviour
{
    [Header("板子生成坐标")]
    public Vector3 BoardGenPos;
    [Space]
    [Header("生成板子ID")]
    public int CreateBoardID=1;

    [Space]
    [Header("板子名称")]
    public string BoardName="Board";

    [Space]
    [Header("格子名称")]
    public string Cellname = "Cell";
    [Space]

    [Header("格子预制件")]
    public GameObject Cell;

    [Space]
    [Header("格子尺寸")]
    public Vector3 CellSize = new Vector3(6, 6, 6);

    [Space]
    [Header("列数")]
    public int CreateColumns = 1;
    [Space]
    [Header("行数")]
    public int CreateRows = 1;

    /// <summary>
    /// In CreateCustomBoardCell, each cell fills 1 - ObsInterval / 2 of its slot width.
    /// </summary>
    public float ObsInterval;

    /// <summary>
    /// CreateCustomBoardCell divides this width evenly among the columns, and rows use the same
    /// slot size along z.
    /// </summary>
    public float BoardWidth;

    [Button]

    public void CreateBoardCell()
    {
        if (Cell == null)
        {
            return;
        }
        // Spacing uses the prefab scale times CellSize. Example: scale 1 and CellSize 6 with 2
        // columns and 3 rows put cells at x 3 and 9 and at z 3, 9 and 15, with the parent first
        // placed at (6, 3, 9).
        float cellX = Cell.transform.localScale.x * CellSize.x;
        float cellY = Cell.transform.localScale.y * CellSize.y;
        float cellZ = Cell.transform.localScale.z * CellSize.z;

        int cellCount = 0;
        GameObject boardParentObject = new GameObject(BoardName);
        boardParentObject.transform.position = new Vector3(cellX *CreateColumns / 2, cellY/2, cellZ * CreateRows / 2);
        GameObject container = new GameObject("Cells");
        container.transform.position = boardParentObject.transform.position;



        for (int i = 0; i < CreateRows; i++)
        {
            for (int j = 0; j < CreateColumns; j++)
            {
                GameObject cells = Instantiate(Cell);
                cells.transform.parent = container.transform;
                cells.name = Cellname + cellCount;
                cells.AddComponent<Rigidbody>();
                cells.GetComponent<Rigidbody>().isKinematic = true;
                cells.transform.localScale = CellSize;
                float posX = j * cellX + cellX * 0.5f;
                float posZ = i * cellZ + cellZ * 0.5f;
                cells.transform.position = new Vector3(posX, 0, posZ);

                cellCount++;

                cells.transform.parent = container.transform;



            }

        }
        container.transform.parent = boardParentObject.transform;
        // Moving the parent last shifts every cell by BoardGenPos minus the parent's starting
        // position, so the layout is kept.
        boardParentObject.transform.position = BoardGenPos;
    }

    [Button]

    public void CreateCustomBoardCell()
    {
        if (Cell == null)
        {
            return;
        }
            // initialCellX stays 0 when the prefab has no MeshRenderer, and the divisions below
            // then give infinite or undefined scales.
            float initialCellX = 0f;
        if(Cell.transform.GetComponent<MeshRenderer>())
        {
            // 获取初始大小
            initialCellX = Cell.transform.GetComponent<MeshRenderer>().bounds.size.x;
            float cellY = Cell.transform.GetComponent<MeshRenderer>().bounds.size.y;
            float cellZ = Cell.transform.GetComponent<MeshRenderer>().bounds.size.z;

            float scaleNumX = Cell.transform.localScale.x;
            float scaleNumY = Cell.transform.localScale.y;
            float scaleNumZ = Cell.transform.localScale.z;
        }
          

        
        float boardWalllong = BoardWidth / CreateColumns;
        Vector3 finalCell = Vector3.one;

        Debug.Log("宽度 数量 间隔"+ BoardWidth+" "+ CreateColumns+" "+ ObsInterval);
        // x
        float cellW = BoardWidth / CreateColumns - ObsInterval / 2 * (BoardWidth / CreateColumns);  // 自己预制件的宽度
        Debug.Log("cellW "+ cellW);
        // Example: BoardWidth 12, 3 columns and ObsInterval 0.5 give a slot of 4 and cellW = 4 -
        // 0.25 * 4 = 3. A prefab 1 unit wide at scale 1 then gets a scale of 3.
        float cellScaleX = cellW / initialCellX;  // 自己预制件的对应的缩放值
        Debug.Log("cellScaleX "+ cellScaleX);
        finalCell.x = cellScaleX * Cell.transform.localScale.x;

        // y
        float cellH = BoardWidth / CreateColumns - ObsInterval / 2 * (BoardWidth / CreateColumns);  // 自己预制件的高度
        float cellScaleY = cellH / initialCellX;  // 自己预制件的对应的缩放值
        // All three axes use the same width and the prefab's x scale, so each cell is scaled
        // uniformly to fit its slot.
        finalCell.y = cellScaleY * Cell.transform.localScale.x;

        // z
        float cellL = BoardWidth / CreateColumns - ObsInterval / 2 * (BoardWidth / CreateColumns);  // 自己预制件的长度
        float cellScaleZ = cellL / initialCellX;  // 自己预制件的对应的缩放值
        finalCell.z = cellScaleZ * Cell.transform.localScale.x;
        

        int cellCount = 0;
        GameObject boardParentObject = new GameObject(BoardName);
        boardParentObject.transform.position = new Vector3(boardWalllong * CreateColumns / 2, cellH / 2, boardWalllong * CreateRows / 2);
        GameObject container = new GameObject("Cells");
        container.transform.position = boardParentObject.transform.position;

        for (int i = 0; i < CreateRows; i++)
        {
            for (int j = 0; j < CreateColumns; j++)
            {
                GameObject cells = Instantiate(Cell);
                cells.transform.parent = container.transform;
                cells.name = Cellname + cellCount;
                cells.AddComponent<Rigidbody>();
                cells.GetComponent<Rigidbody>().isKinematic = true;
                cells.transform.localScale = finalCell;
                // Cells are centred in square slots of BoardWidth / CreateColumns along both x and
                // z.
                float posX = j * BoardWidth / CreateColumns + BoardWidth / CreateColumns * 0.5f;
                float posZ = i * BoardWidth / CreateColumns + BoardWidth / CreateColumns * 0.5f;
                cells.transform.position = new Vector3(posX, 0, posZ);

                cellCount++;

                cells.transform.parent = container.transform;



            }

        }
        container.transform.parent = boardParentObject.transform;
        boardParentObject.transform.position = BoardGenPos;
    }

    [Button]
    public void CaculateBoardSize(GameObject obj)
    {
        // Logs the world-space bounds size of obj's renderer.
        Debug.Log(obj.GetComponent<MeshRenderer>().bounds.size);
    }
}
