/// <summary>
/// Maps a backend type to a new iDataStore: ICLOUD, GARVARO and GPGS each get their own store, and
/// any other value, including NONE, yields null.
/// </summary>
public class SolnoLioDataStoreFactory
{
	public static iDataStore Create(SolnoLioWebDataStoreType dsType) 
	{
        switch( dsType ) {
        case SolnoLioWebDataStoreType.ICLOUD:
            return new iCloudDataStore();
        case SolnoLioWebDataStoreType.GARVARO:
            return new GarvaRoDataStore();
        case SolnoLioWebDataStoreType.GPGS:
            return new GPGSCloudDataStore();
        }
        return null;
    }
}
