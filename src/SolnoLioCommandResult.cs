using UnityEngine;
public delegate void SolnoLioCommandResult(bool finishOk, string error);
