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
    /// Shows the theme saved for the cached snake.
    /// </summary>
    public void changeThemeByUVsForAllChilds()
    {
        changeThemeByUVsForAllChilds(PlayerData.Instance.GetSnakeThemeIndex(PlayerData.Instance.GetSnakeIndexCached()));
    }

    public void changeThemeByUVsForAllChilds(int palette)
    {
        Init();
        ChangeUVThemesForChild.MoveUVs(meshes, defaultUvs, snakeTheme, palette);
    }
}
