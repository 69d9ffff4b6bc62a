/*
 * Serializable record holding one name, editable in the Unity Inspector.
 */
using UnityEngine;

[System.Serializable]
public class LevelEmenets
{
    public string name;
}
