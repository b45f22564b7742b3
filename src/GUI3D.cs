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
