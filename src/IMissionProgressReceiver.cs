/*
 * Receives a mission's completion, with a skip flag, and its progress reports.
 */
using UnityEngine;

public interface IMissionProgressReceiver
{
	void MissionCompleted(Mission mission, bool isSkip);
	void MissionProgress(Mission mission, bool reportProgress);
}
