/*
 * Holds four letter GUI3DObjects assigned in the inspector; enabling it does nothing.
 */
using UnityEngine;

public class LettersCollectedPopup : MonoBehaviour
{
	public GUI3DObject LetterF;
	public GUI3DObject LetterR;
	public GUI3DObject LetterE;
	public GUI3DObject LetterD;
	
    void OnEnable()
    {
    }
}
