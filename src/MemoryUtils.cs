using System;

/// <summary>
/// Memory helpers: a full collection at quiet moments, and growing the heap once at start so the
/// game does not grow it piecemeal later.
/// </summary>
public class MemoryUtils
{
	public static void DoGC()
	{
		GC.Collect();
	}

	/// <summary>
	/// Allocates megabytes MB in 1 KB blocks and lets them go, leaving the heap that large.
	/// </summary>
	public static void Preallocate(int megabytes)
	{
		object[] blocks = new object[megabytes * 1024];
		for (int i = 0; i < blocks.Length; i++)
		{
			blocks[i] = new byte[1024];
		}
		blocks = null;
	}
}
