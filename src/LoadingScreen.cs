/*
 * Picks one of three loading images at random when the object starts.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
    private GUI3DObject loading;

	// Use this for initialization
	void Start () 
    {
        if (loading == null)
            loading = GetComponent<GUI3DObject>();

        // Integer Random.Range excludes its maximum, so r is 0, 1 or 2, and every case is covered.
        int r = Random.Range(0, 3);

        switch (r)
        {
            case 0:
                loading.RefreshMaterial(GUI3DSkinType.Loading1);                
                break;
            case 1:
                loading.RefreshMaterial(GUI3DSkinType.Loading2);
                break;
            case 2:
                loading.RefreshMaterial(GUI3DSkinType.Loading3);
                break;
        }
        loading.RefreshUV();
	}
}
