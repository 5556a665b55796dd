/*
 * Holds only a public list of menu GameObjects, empty at start.
 */
using System.Collections.Generic;
using UnityEngine;

public class PauseSystem : MonoBehaviour
{
    public List<GameObject> listofActiveMenus = new List<GameObject>();
}
