/*
 * Stores one string in Play Game Services cloud slot 0 behind the iDataStore interface and reports
 * results through a BackendRes. ReadData, WriteData and RemoveData each set a state, reset the
 * timer and check Social.localUser sign-in. Each then subscribes a handler pair to GPGManager
 * events and starts the request. Every handler clears the state, unsubscribes its own pair and
 * calls the stored callback. Update must be called each frame: after ten seconds in a non-None
 * state it calls the matching failure handler with "Time out!". The state, timer and resCallback
 * fields are shared, so only one operation is tracked at a time.
 */
using UnityEngine;

public class GPGSCloudDataStore : iDataStore {
	public GPGSCloudDataStore () {
	}
    private enum States {
        None,
        Reading,
        Writing,
        Removing,
    };
    /// <summary>
    /// Seconds an operation may stay pending before Update reports it as timed out.
    /// </summary>
    private const float TimeOut = 10;
    private BackendRes resCallback;
    private string dataToSave = string.Empty;
    private float timer;
    /// <summary>
    /// Time.time at the previous tick; the difference is added to timer, so ticks at 3.0 and 3.5
    /// add 0.5 seconds.
    /// </summary>
    private float lastTime;
    private string lastData = string.Empty;
    private bool isDataLoaded;
    private int loadCount;

    private States state = States.None;

    public void OnEnable() {
    }

    public void OnDisable() {
    }

    public void Update() {
        if ( state != States.None ) {
            // Elapsed time is measured from lastTime, which each operation sets when it starts, so
            // the count begins at the start of the request.
            timer += Time.time-lastTime;
            if ( timer >= TimeOut ) {
                switch( state ) {
                case States.Reading:
                    onLoadCloudDataFailed( "Time out!" );
                    break;
                case States.Writing:
                    onUpdateCloudDataFailed( "Time out!" );
                    break;
                case States.Removing:
                    onDeleteCloudDataFailed( "Time out!" );
                    break;
                }
                // The failure handler has already cleared state; the timer is reset here so the
                // next operation starts from zero.
                timer = 0;
                state = States.None;
            }
            lastTime = Time.time;
        }
    }
    
    public void ReadData( string username, BackendRes ber ) {

        // State is set before the sign-in check; the not-signed-in path clears it again before
        // returning.
        state = States.Reading;
        timer = 0;
        lastTime = Time.time;

        if( Social.localUser==null || !Social.localUser.authenticated ) {
            state = States.None;
            if( ber!=null ) {
                ber( false, "Google Play Game Services not logged in..." );
            }
            Debug.Log( "[GPGSCloudDataStore] User not authenticated!" );
            return;
        }

        // resCallback is replaced before subscribing, so if a second operation starts while one is
        // pending, the first result is delivered to the second caller's callback.
        resCallback = ber;
        GPGManager.loadCloudDataForKeySucceededEvent += onLoadCloudDataSuccess;
        GPGManager.loadCloudDataForKeyFailedEvent += onLoadCloudDataFailed;
        // Slot 0 is the only key this store reads, writes and deletes.
        PlayGameServices.loadCloudDataForKey( 0, true );
    }

    private void onLoadCloudDataSuccess( int arg1, string arg2 ) {
        state = States.None;
        GPGManager.loadCloudDataForKeySucceededEvent -= onLoadCloudDataSuccess;
        GPGManager.loadCloudDataForKeyFailedEvent -= onLoadCloudDataFailed;
        if( resCallback!=null ) {
            resCallback( true, arg2 );
        }
    }

    private void onLoadCloudDataFailed( string obj ) {
        state = States.None;
        GPGManager.loadCloudDataForKeySucceededEvent-= onLoadCloudDataSuccess;
        GPGManager.loadCloudDataForKeyFailedEvent-=onLoadCloudDataFailed;
        isDataLoaded = false;
        if( resCallback!=null ) {
            resCallback( false, obj );
        }
    }

    public void WriteData( string username, string data, BackendRes ber ) {

        state = States.Writing;
        timer = 0;
        lastTime = Time.time;

        if( Social.localUser==null || !Social.localUser.authenticated ) {
            state = States.None;
            if( ber!=null ) {
                ber( false, "Google Play Game Services not logged in..." );
            }
            Debug.Log( "[GPGSCloudDataStore] User not authenticated!" );
            return;
        }

        resCallback = ber;
        
        // save on GPGS
        PlayGameServices.setStateData( data, 0 );
        GPGManager.loadCloudDataForKeySucceededEvent += onUpdateCloudDataSuccess;
        GPGManager.loadCloudDataForKeyFailedEvent += onUpdateCloudDataFailed;
        // Kept so that a "State key not found" failure can still be reported as a successful
        // write.
        dataToSave = data;
        PlayGameServices.loadCloudDataForKey( 0, false );
    }

    private void onUpdateCloudDataSuccess( int arg1, string arg2 ) {
        state = States.None;
        GPGManager.loadCloudDataForKeySucceededEvent -= onUpdateCloudDataSuccess;
        GPGManager.loadCloudDataForKeyFailedEvent -= onUpdateCloudDataFailed;
        if( resCallback!=null ) {
            resCallback( true, arg2 );
        }
    }

    private void onUpdateCloudDataFailed( string obj ) {
        state = States.None;
        GPGManager.loadCloudDataForKeySucceededEvent -= onUpdateCloudDataSuccess;
        GPGManager.loadCloudDataForKeyFailedEvent -= onUpdateCloudDataFailed;
        // For example, writing "abc" when the key does not exist yet: the load fails with this
        // message and the callback receives (true, "abc").
        if( obj=="State key not found" ) {
            if( resCallback!=null ) {
                resCallback( true, dataToSave );
            }
        } else {
            if( resCallback!=null ) {
                resCallback( false, obj );
            }
        }
    }

    public void RemoveData( string username, BackendRes ber ) {

        state = States.Removing;
        timer = 0;
        lastTime = Time.time;

        if( Social.localUser==null || !Social.localUser.authenticated ) {
            state = States.None;
            if( ber!=null ) {
                ber( false, "Google Play Game Services not logged in..." );
            }
            return;
        }

        resCallback = ber;
        GPGManager.deleteCloudDataForKeySucceededEvent += onDeleteCloudDataSuccess;
        GPGManager.deleteCloudDataForKeyFailedEvent += onDeleteCloudDataFailed;
        PlayGameServices.deleteCloudDataForKey( 0, true );
    }

    /// <summary>
    /// Unlike the load handlers, the delete events pass a single string, which is forwarded to the
    /// callback unchanged.
    /// </summary>
    private void onDeleteCloudDataSuccess( string obj ) {
        state = States.None;
        GPGManager.deleteCloudDataForKeySucceededEvent -= onDeleteCloudDataSuccess;
        GPGManager.deleteCloudDataForKeyFailedEvent -= onDeleteCloudDataFailed;
        if( resCallback!=null ) {
            resCallback( true, obj );
        }
    }

    private void onDeleteCloudDataFailed( string obj ) {
        state = States.None;
        GPGManager.deleteCloudDataForKeySucceededEvent -= onDeleteCloudDataSuccess;
        GPGManager.deleteCloudDataForKeyFailedEvent -= onDeleteCloudDataFailed;
        if( resCallback!=null ) {
            resCallback( false, obj );
        }
    }
    
    /// <summary>
    /// Both availability checks ask PlayGameServices directly, while the three operations check
    /// Social.localUser.authenticated instead.
    /// </summary>
    public bool IsAvailable()
	{
        return PlayGameServices.isSignedIn();
	}
        
	public bool IsUserAuthenticated()
	{  
        return PlayGameServices.isSignedIn();
	}

    public void SetTestUserName( string un ) {
		// no-op
    }
}
