/*
 * Bundles GameObject and tk2dUIItem references into one [Serializable] class so Unity can
 * serialize them together as one field.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelSelectData
{
    public GameObject levelsRoot;
    public GameObject levelButtonPrefab;
    public tk2dUIItem[] levelItems;
    public tk2dUIItem backItem;
}
