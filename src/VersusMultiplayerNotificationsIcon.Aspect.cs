using UnityEngine;

public partial class VersusMultiplayerNotificationsIcon
{
	/// <summary>
	/// Relayout of the badge after its look changes: the counter is kept centred over the icon,
	/// at its own depth so it stays in front.
	/// </summary>
	private void OnAspectChanged()
	{
		Vector3 iconPosition = icon.transform.position;
		counter.transform.position = new Vector3(iconPosition.x, iconPosition.y, counter.transform.position.z);
	}
}
