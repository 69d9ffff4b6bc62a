using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Recolours a level preview: every child mesh's UVs move to a palette's cell of the theme texture,
/// from the UVs the meshes had at first.
/// </summary>
public class ChangeUVThemesForChild : MonoBehaviour
{
    /// <summary>
    /// The level's own theme, counted from 1 as PlayerData's level themes are. The meshes' UVs start
    /// in its cell.
    /// </summary>
    public int levelTheme = 1;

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
        foreach (MeshFilter meshFilter in GetComponentsInChildren<MeshFilter>(true))
        {
            meshes.Add(meshFilter.mesh);
            defaultUvs.Add(meshFilter.mesh.uv);
        }
    }

    /// <summary>
    /// Shows the theme saved for the cached level.
    /// </summary>
    public void changeThemeByUVsForAllChilds()
    {
        changeThemeByUVsForAllChilds(PlayerData.Instance.GetLevelThemeIndex(PlayerData.Instance.GetLevelIndexCached()));
    }

    public void changeThemeByUVsForAllChilds(int palette)
    {
        Init();
        MoveUVs(meshes, defaultUvs, levelTheme, palette);
    }

    /// <summary>
    /// Moves the meshes' UVs from the own theme's cell to the palette's cell, e.g. palette 6 is
    /// column 1 of row 1. A palette of PlayerData.IntNotSet (no theme saved) is the own theme.
    /// </summary>
    public static void MoveUVs(List<Mesh> meshes, List<Vector2[]> defaultUvs, int ownTheme, int palette)
    {
        int ownCell = ownTheme - 1;
        if (palette == PlayerData.IntNotSet)
            palette = ownCell;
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
