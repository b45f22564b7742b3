using UnityEngine;

/// <summary>
/// Setup and teardown hooks for interface-screen objects; each GUI3DInit is matched by a
/// GUI3DDestroy.
/// </summary>
public interface IGUI3DInit
{
	void GUI3DInit();
	void GUI3DDestroy();
}

/// <summary>
/// Input callbacks for clickable and draggable interface-screen elements.
/// </summary>
public interface IGUI3DInteractiveObject
{
	// Let objects disable event checking
	bool CheckEventsEnabled ();

	// Manage objects when dragging
	bool IsDraggeable();
	void OnMouseIn();
	void OnMouseOut();
	void OnClick(Vector3 position);
	void OnDrag(Vector3 relativePosition);
	/// <summary>
	/// Called when a drag ends without being completed.
	/// </summary>
	void OnCancelDrag();
	void OnPress(Vector3 position);
	void OnRelease();
	void OnSelected();
	void OnUnselected();
	/// <summary>
	/// Real position and size are what hit tests use.
	/// </summary>
	Vector3 RealPosition();
	Vector3 Size();
	/// <summary>
	/// CleanTextures releases textures and ShowTextures loads them back; call them as a pair.
	/// </summary>
	void CleanTextures();
	void ShowTextures();
	bool IsRolledOver();
	bool IsEnabled();
}

public interface IGUI3DObject
{
	/// <summary>
	/// Every object belongs to one panel.
	/// </summary>
	GUI3DPanel GetPanel();
	void SetPanel(GUI3DPanel panel);
	Vector3 RealPosition();
	Vector3 Size();
	Vector3 GetObjectSize();
	void CleanTextures();
	void ShowTextures();
	bool IsVisible ();
	void SetVisible (bool visible);
}

/// <summary>
/// Pointer events sent at panel level.
/// </summary>
public interface IGUI3DPanel
{
	void OnMouseIn(Vector3 position);
	void OnMouseRelease();
	void OnMouseReleaseOutside();
	void OnMouseOut();
}

/// <summary>
/// An interface screen (Hud, MainMenu, Shop, ...): a child of the GUI3DManager's object, shown and
/// hidden by the manager by its name. Its objects' IGUI3DInit hooks run once, when the manager
/// first meets it (even while hidden), and their GUI3DDestroy when the manager goes.
/// </summary>
public class GUI3D : MonoBehaviour
{
	public Camera mainCamera;
	public int referenceScreenWidth = 1280;
	public int referenceScreenHeight = 720;

	private bool initialized;

	public bool IsShowing
	{
		get { return gameObject.activeInHierarchy; }
	}

	/// <summary>
	/// The camera that shows this screen: the one set, else one under it, else the main camera.
	/// </summary>
	public Camera MainCamera
	{
		get
		{
			if (mainCamera == null)
			{
				mainCamera = GetComponentInChildren<Camera>();
			}
			return mainCamera != null ? mainCamera : Camera.main;
		}
	}

	public int ReferenceScreenWidth
	{
		get { return referenceScreenWidth; }
	}

	public int ReferenceScreenHeight
	{
		get { return referenceScreenHeight; }
	}

	internal void InitObjects()
	{
		if (initialized)
		{
			return;
		}
		initialized = true;
		foreach (MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour>(true))
		{
			IGUI3DInit init = behaviour as IGUI3DInit;
			if (init != null)
			{
				init.GUI3DInit();
			}
		}
	}

	internal void DestroyObjects()
	{
		if (!initialized)
		{
			return;
		}
		initialized = false;
		foreach (MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour>(true))
		{
			IGUI3DInit init = behaviour as IGUI3DInit;
			if (init != null)
			{
				init.GUI3DDestroy();
			}
		}
	}
}
