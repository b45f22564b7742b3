using UnityEngine;

public enum SolnoLioWebDataStoreType 
{
    NONE,
    ICLOUD,
    GARVARO,
    GPGS,
    KINDLE
}
