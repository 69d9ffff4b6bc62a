using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Recolours a snake: the UVs of every child mesh, skinned or not, move to a palette's cell of the
/// theme texture, from the UVs the meshes had at first.
/// </summary>
public class ChangeUVThemesSnakeSkinnedMesh : MonoBehaviour
{
    /// <summary>
    /// The snake's own theme, counted from 1 like a level's own theme. GameController reads it from
    /// each snake prefab. The meshes' UVs start in its cell.
    /// </summary>
    public int snakeTheme = 1;

    // Layout of the theme texture, as PlayerData.InitSkyFogColors reads it: 2048 px, cells 400 px
    // wide and 198 px tall, 5 a row from the top.
    private const float textureSize = 2048f;
    private const float cellWidth = 400f;
    private const float cellHeight = 198f;
    private const int cellsInRow = 5;

    private List<Mesh> meshes;
    private List<Vector2[]> defaultUvs;

    private void Init()
    {
        if (meshes != null)
            return;

        meshes = new List<Mesh>();
        defaultUvs = new List<Vector2[]>();

        foreach (SkinnedMeshRenderer skinned in GetComponentsInChildren<SkinnedMeshRenderer>(true))
        {
            if (skinned.sharedMesh == null)
                continue;
            // A copy of its own, so the prefab's mesh and the other snakes keep their UVs.
            skinned.sharedMesh = Instantiate(skinned.sharedMesh);
            AddMesh(skinned.sharedMesh);
        }

        foreach (MeshFilter meshFilter in GetComponentsInChildren<MeshFilter>(true))
        {
            AddMesh(meshFilter.mesh);
        }
    }

    private void AddMesh(Mesh mesh)
    {
        meshes.Add(mesh);
        defaultUvs.Add(mesh.uv);
    }

    /// <summary>
    /// Puts the UVs back on the object's own theme.
    /// </summary>
    public void changeThemeByUVsForAllChilds()
    {
        changeThemeByUVsForAllChilds(snakeTheme - 1);
    }

    /// <summary>
    /// Moves the UVs from the own theme's cell to the palette's cell, e.g. palette 6 is column 1 of
    /// row 1.
    /// </summary>
    public void changeThemeByUVsForAllChilds(int palette)
    {
        Init();

        int ownCell = snakeTheme - 1;
        Vector2 shift = new Vector2(
            (palette % cellsInRow - ownCell % cellsInRow) * cellWidth / textureSize,
            -(palette / cellsInRow - ownCell / cellsInRow) * cellHeight / textureSize);

        for (int i = 0; i < meshes.Count; i++)
        {
            Vector2[] uvs = new Vector2[defaultUvs[i].Length];
            for (int j = 0; j < uvs.Length; j++)
            {
                uvs[j] = defaultUvs[i][j] + shift;
            }
            meshes[i].uv = uvs;
        }
    }
}
