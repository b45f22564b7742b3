/*
 * Holds inspector-set references to a player model's parts, its conflict lists and a name subtext,
 * with no behaviour of its own.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerDummy : MonoBehaviour
{  
    public GameObject snowboard;
    public GameObject body;
    public GameObject head;
    public GameObject scarf;
    public GameObject hat;
    public List<GameObject> hatConflicted;
    public List<GameObject> scarfConflicted;

    public string playerNameSubtext;
}
