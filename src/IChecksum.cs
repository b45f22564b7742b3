/// <summary>
/// IChecksum a common interface for all checksum algorithms
/// </summary>
public interface IChecksum
{
	/// <summary>
	/// Returns the checksum value.
	/// </summary>
	long Value { get; }

	/// <summary>
	/// Resets the checksum to initial value.
	/// </summary>
	void Reset();

	/// <summary>
	/// Updates the checksum value.
	/// </summary>
	/// <param name="value">
	/// byte to use for updating checksum value.
	/// </param>
	void Update(int value);

	/// <summary>
	/// Updates checksum value using bytes from buffer.
	/// </summary>
	/// <param name="buffer">
	/// byte array to use when updating checksum.
	/// </param>
	void Update(byte[] buffer);

	/// <summary>
	/// Updates checksum using specified portion of the byte array.
	/// </summary>
	/// <param name="buffer">
	/// byte array to use when updating checksum.
	/// </param>
	/// <param name="offset">
	/// offset of first byte to use.
	/// </param>
	/// <param name="count">
	/// number of bytes to use.
	/// </param>
	void Update(byte[] buffer, int offset, int count);
}
