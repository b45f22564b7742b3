using UnityEngine;

public delegate void SolnoLioSimpleDelegate();
