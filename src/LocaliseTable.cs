/*
 * Serializable pairing of a word key with its array of text variations.
 */
using UnityEngine;

[System.Serializable]
public class LocaliseTable
{
    public string key;
    public string[] param;

    public LocaliseTable(string wordkey, string[] variations)
    {
        this.key = wordkey;
        this.param = variations;
    }
}
