/*
 * Generic singleton base for game data. The most recently constructed instance is exposed through
 * Instance. Public base64 encode and decode calls forward to abstract hooks, and the encryption
 * hooks pass data through unchanged unless overridden.
 */
using UnityEngine;

public abstract class GameDataBase<T> where T : GameDataBase<T>
{
	private static T instance;
	
	public const string Magic = "DDL";
	
	public const string EncryptionMagic = "Telvenia";
	
	/// <summary>
	/// A second construction logs an error but still replaces the stored instance.
	/// </summary>
	public GameDataBase()
	{
		if (GameDataBase<T>.instance != null)
		{
			Debug.LogError("Creating another instance of GameData!");
		}
		GameDataBase<T>.instance = (T)((object)this);
	}
	
	public static T Instance
	{
		get
		{
			return GameDataBase<T>.instance;
		}
	}
	
	protected abstract string OnEncodeToBase64();
	
	protected abstract void OnDecodeFromBase64(string base64);

    public  string EncodeToBase64()
	{
		return this.OnEncodeToBase64();
	}

    public  void DecodeFromBase64(string base64)
	{
		this.OnDecodeFromBase64(base64);
	}
	
	protected virtual byte[] EncryptServer(byte[] data)
	{
		return data;
	}
	
	protected virtual byte[] DecryptServer(byte[] data)
	{
		return data;
	}
	
	protected virtual byte[] EncryptLocal(byte[] data)
	{
		return data;
	}
	
	protected virtual byte[] DecryptLocal(byte[] data)
	{
		return data;
	}
}
