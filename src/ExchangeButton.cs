/*
 * Holds inspector-set exchange settings: the currency type (Star by default), an item id and a
 * price label.
 */
using UnityEngine;

public class ExchangeButton : MonoBehaviour 
{
	public ExchangeType exchangeType = ExchangeType.Star;
	public int itemID;

	public GUI3DText ExchangePrice;

	void Awake () 
	{
	}

	void Start ()
	{
	}

	void Update () 
	{
	
	}

	void OnDisable()
	{
	}

	void OnEnable()
	{
	}
}
